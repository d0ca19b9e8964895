using UnityEngine;
using UnityEngine.EventSystems;

namespace UGUIExt
{
	/// <summary>
	/// A toggle of a ToggleButtonContainer. A gaze click on it (its TriggerController) asks the
	/// container above it to select it; the container sets selected. Subclasses return their value
	/// as data.
	/// </summary>
	public class BaseToggleButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		public SelectableGraphic[] graphicGroup;

		/// <summary>
		/// Selected when the container first shows it for a new video; follows selected after.
		/// </summary>
		public bool isSelected = false;

		/// <summary>
		/// A plain button among the toggles: clicking it notifies without staying selected.
		/// </summary>
		public bool isButton = false;

		protected ButtonModel _state = new ButtonModel();

		public virtual object data
		{
			get { return null; }
		}

		public bool selected
		{
			get { return _state.selected; }
			set
			{
				_state.selected = value;
				isSelected = value;
				Paint();
			}
		}

		public bool rollover
		{
			get { return _state.rollover; }
			set
			{
				_state.rollover = value;
				Paint();
			}
		}

		private void Awake()
		{
			_state.selected = isSelected;
			TriggerController trigger = GetComponent<TriggerController>();
			if (trigger != null)
			{
				trigger.listener += __onClick;
			}
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			rollover = true;
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			rollover = false;
		}

		private void OnDisable()
		{
			// No exit event arrives while disabled, so the rollover is dropped here.
			_state.rollover = false;
		}

		private void __onClick()
		{
			ToggleButtonContainer container = GetComponentInParent<ToggleButtonContainer>();
			if (container != null)
			{
				container.SelectItem(this);
			}
		}

		private void Paint()
		{
			if (graphicGroup == null)
			{
				return;
			}
			foreach (SelectableGraphic graphic in graphicGroup)
			{
				if (graphic != null)
				{
					graphic.PaintImmediately(_state);
				}
			}
		}
	}
}
