/*
 * A pointer-driven button that switches among four image layers and one text label drawn by its
 * slate base. InitStates runs once, on the first SetState. It fills the layer list and registers
 * one display delegate per State value, in the same order as the enum. From then on, pointer
 * handlers, SetInteractible and SetLock all go through SetState, which passes the enum's integer
 * value to ChangeState and records _state. The locked flag and raycastTarget decide which input is
 * ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;


namespace solvodex
{
	/// <summary>
	/// 简单的带有图片和文字的按钮控件
	/// </summary>
	[RequireComponent(typeof(CanvasRenderer))]
	[DisallowMultipleComponent]
	public class SolvodexUISimpleButton : SolvodexUIStatefulSlate, IPointerDownHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
	{
		#region public variables
		/// <summary>
		/// The declaration order matters: each value's integer is the index handed to ChangeState,
		/// and InitStates registers its delegates in this same order.
		/// </summary>
		public enum State
		{
			state_normal,
			state_hightlight,
			state_pressed,
			state_disabled,
		};
		
		/// <summary>
		/// 按钮当前的状态
		/// </summary>
		private State _state = State.state_normal;
		
		/// <summary>
		/// 是否需要改变文字颜色
		/// </summary>
		public bool ChangeTextColor = false;
		
		/// <summary>
		/// 是否需要改变文字
		/// </summary>
		public bool ChangeText = false;
		
		public delegate void OnClickDelegate();
		public OnClickDelegate OnClick;
		
		public delegate void OnEnterDelegate();
		public OnEnterDelegate OnEnter;
		
		public delegate void OnExitDelegate();
		public OnExitDelegate OnExit;
		
		#endregion
		
		#region private variables
		/// <summary>
		/// Each image layer starts with a null texture, which TextureLayer.Draw replaces with the
		/// white texture. An unset state image therefore draws as a plain white rectangle tinted by
		/// the layer colour.
		/// </summary>
		[SerializeField]
		private SolvodexUISlate.TextureLayer _normalImage = new SolvodexUISlate.TextureLayer(null, new Rect(0.0f, 0.0f, 1.0f, 1.0f),
		                                                                           Color.white);

		[SerializeField]
		private SolvodexUISlate.TextureLayer _highlightImage = new SolvodexUISlate.TextureLayer(null, new Rect(0.0f, 0.0f, 1.0f, 1.0f),
		                                                                              Color.white);

		[SerializeField]
		private SolvodexUISlate.TextureLayer _pressedImage = new SolvodexUISlate.TextureLayer(null, new Rect(0.0f, 0.0f, 1.0f, 1.0f),
		                                                                            Color.white);

		[SerializeField]
		private SolvodexUISlate.TextureLayer _disabledImage = new SolvodexUISlate.TextureLayer(null, new Rect(0.0f, 0.0f, 1.0f, 1.0f),
		                                                                             Color.white);

		[SerializeField]
		private SolvodexUISlate.TextLayer _label = new SolvodexUISlate.TextLayer();

		/// <summary>
		/// 是否初始化过状态
		/// </summary>
		private bool _initialized = false;
		/// <summary>
		/// 要设置的按钮文字颜色
		/// </summary>
		public UnityEngine.Color DestTextColor = Color.white;
		/// <summary>
		/// 初始状态时的文字颜色
		/// </summary>
		public UnityEngine.Color OriginTextColor = Color.white;
		/// <summary>
		/// 锁住时文字颜色
		/// </summary>
		public UnityEngine.Color DisableTextColor = Color.white;

		/// <summary>
		/// 要设置的按钮文字
		/// </summary>
		[SerializeField]
		private string DestText = string.Empty;
		/// <summary>
		/// 初始状态时的按钮文字
		/// </summary>
		private string OriginText = string.Empty;

		#endregion


		#region public properities

		/// <summary>
		/// 设置只有一个状态时直接显示的图片
		/// </summary>
		public Texture NormalImage
		{
			// Each image setter below calls MarkContentDirty, so the slate redraws on its next
			// update; assigning directly to the layer's texture field would not trigger a redraw.
			get{ return _normalImage.texture;}
			set{
				_normalImage.texture = value;
				MarkContentDirty();
			}
		}

		/// <summary>
		/// 设置高亮状态显示的图片
		/// </summary>
		public Texture HighlightImage
		{
			get{ return _highlightImage.texture; }
			set{
				_highlightImage.texture = value;
				MarkContentDirty();	
			}
		}
		
		/// <summary>
		/// 设置按钮被按下后状态显示的图片
		/// </summary>
		public Texture PressedImage
		{
			get{ return _pressedImage.texture; }
			set{
				_pressedImage.texture = value;
				MarkContentDirty();	
			}
		}
		
		/// <summary>
		/// 设置按钮呗锁住时显示的图片
		/// </summary>
		public Texture DisableImage
		{
			get{ return _disabledImage.texture; }
			set{
				_disabledImage.texture = value;
				MarkContentDirty();	
			}
		}
		
		/// <summary>
		/// 按钮的文字
		/// </summary>
		public SolvodexUISlate.TextLayer label
		{ get{ return _label; } }

		/// <summary>
		/// 得到当前状态
		/// </summary>
		public State ButtonState
		{
			get{ return _state; }
		}

		/// <summary>
		/// 控件文字题设置和读取
		/// </summary>
		public string LabelText
		{
			get{ return _label.Text; }
			set{	_label.Text = value; MarkContentDirty();}
		}

		/// <summary>
		/// 控件文字颜色设置和读取
		/// </summary>
		public UnityEngine.Color LabelFontColor
		{
			get{ return _label.FontColor; }
			set{ _label.FontColor = value; MarkContentDirty(); }
		}
		#endregion

		#region public methods
		#endregion

		#region protected
		/// <summary>
		/// 初始化控件状态
		/// </summary>
		private void InitStates()
		{
			// Runs only once, so the layer list and state delegates are built a single time.
			// RemoveAllLayers drops any layers added to the slate before this point.
			if (_initialized) return;
			
			//设置每种状态对应的控件属性
			RemoveAllLayers();
			// The label is added after the four images, so DrawContent reaches it last; only the
			// image whose Enabled flag the active state sets is drawn.
			AddLayer(_normalImage);
			AddLayer(_highlightImage);
			AddLayer(_pressedImage);
			AddLayer(_disabledImage);
			AddLayer(_label);

			// Captures the label text present at first initialisation. The normal and disabled
			// states restore this value when ChangeText is set, so later LabelText changes are
			// replaced on the next state switch.
			OriginText = LabelText;
			MarkContentDirty();
			
			ClearStates();

			AddState(delegate()
			         {
						_normalImage.Enabled = true;
						_highlightImage.Enabled = false;
						_pressedImage.Enabled = false;
						_disabledImage.Enabled = false;

						if (ChangeTextColor)	LabelFontColor = OriginTextColor;
						if (ChangeText)		LabelText = OriginText;
					});
			
			// Highlight and pressed both apply DestTextColor and DestText; normal restores the
			// original text and colour, and disabled uses DisableTextColor with the original text.
			AddState(delegate()
			         {
						_normalImage.Enabled = false;
						_highlightImage.Enabled = true;
						_pressedImage.Enabled = false;
						_disabledImage.Enabled = false;

						if (ChangeTextColor)	LabelFontColor = DestTextColor;
						if (ChangeText)		LabelText = DestText;
			});
			
			AddState(delegate()
			         {
						_normalImage.Enabled = false;
						_highlightImage.Enabled = false;
						_pressedImage.Enabled = true;
						_disabledImage.Enabled = false;

						if (ChangeTextColor)	LabelFontColor = DestTextColor;
						if (ChangeText)		LabelText = DestText;
			});
			
			AddState(delegate()
			         {
						//改变按钮锁定状态显示

						_normalImage.Enabled = false;
						_highlightImage.Enabled = false;
						_pressedImage.Enabled = false;
						_disabledImage.Enabled = true;

						if (ChangeTextColor)	LabelFontColor = DisableTextColor;
						if (ChangeText)		LabelText = OriginText;
			});
			
			_initialized = true;
			
			MarkContentDirty();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			
			// Re-applies the remembered state on each enable; on the first enable this also
			// triggers InitStates.
			SetState(_state);
		}

		private void SetState(State state)
		{
			//保证控件状态被初始化
			if (!_initialized)
				InitStates();
			
			// The cast relies on the State order; for example state_pressed becomes 2 and selects
			// the third registered delegate.
			ChangeState((int)(state));
			_state = state;
		}
		#endregion
		
		#region EventSystem	Handle
		/// <summary>
		/// 响应鼠标点击事件
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			// While locked, clicks neither change state nor reach OnClick; the pressed state is
			// set before the callback runs.
			if (locked) return;
			
			SetState(State.state_pressed);

			if (OnClick != null)
				OnClick();
		}

		public void Test() {
			SetState(State.state_pressed);
		}
		/// <summary>
		/// 响应鼠标进入事件
		/// </summary>
		public void OnPointerEnter(PointerEventData eventData)
		{
			// Enter and exit are ignored both when locked and after SetInteractible(false) has
			// cleared raycastTarget.
			if (locked || !raycastTarget) return;

			SetState(State.state_hightlight);
			
			if (OnEnter != null)
				OnEnter();
		}
		
		/// <summary>
		/// 响应鼠标划出事件
		/// </summary>
		public void OnPointerExit(PointerEventData eventData)
		{
			if (locked || !raycastTarget) return;
			
			SetState(State.state_normal);

			if (OnExit != null)
				OnExit();
		}


		/// <summary>
		/// Unlike the other handlers, it checks neither locked nor raycastTarget.
		/// </summary>
		public void OnPointerDown(PointerEventData eventData)
		{
			SetState(State.state_pressed);
		}
		
		protected override void OnDisable()
		{
			base.OnDisable();
			
			// Resets to normal on disable only for an unlocked, interactive button, so locked and
			// disabled looks survive a disable/enable cycle through OnEnable.
			if (!locked && raycastTarget)
				SetState(State.state_normal);
		}
		
		public void SetInteractible(bool Interactible)
		{
			if (Interactible)// == true
			{	
				// Re-enabling keeps the locked look: a locked button returns to pressed rather
				// than normal.
				SetState( locked ? State.state_pressed : State.state_normal   );
				raycastTarget = true;
			}
			else // == false
			{
				SetState(State.state_disabled);
				raycastTarget = false;
			}
		}

		#endregion

		public bool locked { get; private set; }
		public void SetLock(bool _lockIt)
		{
			// No effect while non-interactive or when the flag is unchanged. A locked button shows
			// the pressed state and ignores clicks, enter and exit.
			if (!raycastTarget || _lockIt == locked)
				return;
			
			locked = _lockIt;
			SetState( locked ? State.state_pressed : State.state_normal   );
		}
	}
}
