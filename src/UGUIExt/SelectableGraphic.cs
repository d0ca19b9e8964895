/*
 * Shows a ButtonModel's current state on one Graphic, either by tinting its colour or by swapping
 * its sprite. A model attached through the state property repaints the graphic on each
 * onStateChanged, and callers can also pass any model straight to PaintImmediately. Each of the
 * eight states has its own colour and sprite. Missing sprites fall back, selected states to their
 * unselected twin and then to the normal sprite. The component also runs in edit mode and detaches
 * from its model when destroyed.
 */
using System;
using Libs.Core;
using UnityEngine;
using UnityEngine.UI;

namespace UGUIExt
{
	[DisallowMultipleComponent]
	[ExecuteInEditMode]
	[SelectionBase]
	public class SelectableGraphic : MonoBehaviour
	{
		public Graphic targetGraphic;
		public Transition transition;
		public ColorState colorState = ColorState.defaultColorState;
		public SpriteState spriteState;
		
		private ButtonModel _state;

		[Serializable]
		public struct ColorState
		{
			public Color normalColor;
			public Color rolloverColor;
			public Color pressedColor;
			public Color disableColor;
			public Color selectedColor;
			public Color selectedRolloverColor;
			public Color selectedPressedColor;
			public Color selectedDisabledColor;
			/// <summary>
			/// Compared only with zero: zero sets the colour at once, and any other value
			/// cross-fades over fadeDuration seconds.
			/// </summary>
			public float colorMultiplier;
			public float fadeDuration;

			/// <summary>
			/// Defaults are full white for normal, slightly darker for rollover and selected, and
			/// greyer for pressed. Both disabled states use half-transparent grey.
			/// </summary>
			public static ColorState defaultColorState
			{
				get
				{
					var state = new ColorState();
					state.normalColor = new Color32(255, 255, 255, 255);
					state.rolloverColor = new Color32(245, 245, 245, 255);
					state.pressedColor = new Color32(200, 200, 200, 255);
					state.disableColor = new Color32(200, 200, 200, 128);
					state.selectedColor = new Color32(245, 245, 245, 255);
					state.selectedRolloverColor = new Color32(245, 245, 245, 255);
					state.selectedPressedColor = new Color32(200, 200, 200, 255);
					state.selectedDisabledColor = new Color32(200, 200, 200, 128);
					state.colorMultiplier = 0;
					state.fadeDuration = 0.1f;

					return state;
				}
			}
		}

		[Serializable]
		public struct SpriteState
		{
			public Sprite normalSprite;
			public Sprite rolloverSprite;
			public Sprite pressedSprite;
			public Sprite disableSprite;
			public Sprite selectedSprite;
			public Sprite selectedRolloverSprite;
			public Sprite selectedPressedSprite;
			public Sprite selectedDisabledSprite;
		}

		public enum Transition
		{
			ColorTint,
			SpriteSwap,
		}

		public ButtonModel state
		{
			get { return _state; }
			set
			{
				// The old model is unsubscribed first so it cannot repaint this graphic after
				// being replaced. Assigning null just detaches, and assigning does not repaint.
				if (_state != null)
				{
					_state.onStateChanged -= __onStateChanged;
				}
			
				_state = value;
			
				if (_state != null)
				{
					_state.onStateChanged += __onStateChanged;
				}
			}
		}

		private void __onStateChanged (ButtonModel state)
		{
			PaintImmediately(_state);
		}

		public void PaintImmediately()
		{
			// Does nothing while no model is attached.
			if (_state != null)
			{
				PaintImmediately (_state);
			}
		}

		public void PaintImmediately (ButtonModel state)
		{
			ButtonModel.StateEnum currState = state.currentState;
		
			// Normal values are the starting point, so a state not listed below paints as Normal.
			Color targetColor = colorState.normalColor;		
			Sprite targetSprite = spriteState.normalSprite;
		
			switch (currState)
			{
				case ButtonModel.StateEnum.Normal:
					targetColor = colorState.normalColor;
					targetSprite = spriteState.normalSprite;
					break;
				case ButtonModel.StateEnum.Rollover:
					targetColor = colorState.rolloverColor;
					targetSprite = spriteState.rolloverSprite == null ? spriteState.normalSprite : spriteState.rolloverSprite;
					break;
				case ButtonModel.StateEnum.Pressed:
					targetColor = colorState.pressedColor;
					targetSprite = spriteState.pressedSprite == null ? spriteState.normalSprite : spriteState.pressedSprite;
					break;
				case ButtonModel.StateEnum.Disable:
					targetColor = colorState.disableColor;
					targetSprite = spriteState.disableSprite == null ? spriteState.normalSprite : spriteState.disableSprite;
					break;
				case ButtonModel.StateEnum.Selected:
					targetColor = colorState.selectedColor;
					// Selected falls straight back to the normal sprite, not to another state's
					// sprite.
					targetSprite = spriteState.selectedSprite == null ? spriteState.normalSprite : spriteState.selectedSprite;
					break;
				case ButtonModel.StateEnum.SelectedRollover:
					targetColor = colorState.selectedRolloverColor;
					// Example: with no selectedRolloverSprite but a rolloverSprite, the rollover
					// sprite is used; with neither, the normal sprite is used.
					targetSprite = spriteState.selectedRolloverSprite == null ? ( spriteState.rolloverSprite == null ? spriteState.normalSprite : spriteState.rolloverSprite) : spriteState.selectedRolloverSprite;
					break;
				case ButtonModel.StateEnum.SelectedPressed:
					targetColor = colorState.selectedPressedColor;
					targetSprite = spriteState.selectedPressedSprite == null ? ( spriteState.pressedSprite == null ? spriteState.normalSprite : spriteState.pressedSprite) : spriteState.selectedPressedSprite;
					break;
				case ButtonModel.StateEnum.SelectedDisbale:
					targetColor = colorState.selectedDisabledColor;
					targetSprite = spriteState.selectedDisabledSprite == null  ? ( spriteState.disableSprite == null ? spriteState.normalSprite : spriteState.disableSprite) : spriteState.selectedDisabledSprite;
					break;
				default:
					break;
			}

			// Only the chosen transition is applied; the other target value is ignored.
			switch (transition)
			{
				case Transition.ColorTint:
					startColorTween(targetColor);
					break;
				case Transition.SpriteSwap:

					startSpriteSwap(targetSprite);
					break;
			}
		}

		private void startColorTween(Color targetColor)
		{
			if (targetGraphic == null)
			{
				return;
			}
			
			
			if (colorState.colorMultiplier == 0)
			{
				targetGraphic.color = targetColor;
			}
			else
			{
				// Fades over fadeDuration, ignoring time scale and including alpha.
				targetGraphic.CrossFadeColor(targetColor, colorState.fadeDuration, true, true);
			}
			
		}

		private void startSpriteSwap(Sprite targetSprite)
		{
			// Image targets get overrideSprite, leaving their assigned sprite untouched.
			var img = targetGraphic as Image;
			if(img!=null)
			{
				// A null sprite hides the whole GameObject. Later sprite states show it again.
				if (targetSprite == null) {
					img.gameObject.SetActive(false);
				}
				else{
					img.gameObject.SetActive(true);
					img.overrideSprite = targetSprite;
				}
			}else{
				// Anything that is not an Image is assumed to be a SolvodexUIImage. Other graphics
				// types throw here.
				var solvodexImg = targetGraphic as solvodex.SolvodexUIImage;
				if (targetSprite == null) {
					solvodexImg.gameObject.SetActive(false);
				}
				else{
					solvodexImg.gameObject.SetActive(true);
					solvodexImg.RawImage = targetSprite;
				}
			}
		}

		private void OnDestroy()
		{
			// Unsubscribing keeps a live model from calling into a destroyed component.
			if (_state != null)
			{
				_state.onStateChanged -= __onStateChanged;
			}
		
			_state = null;
		}
	
	}
}
