using System;

namespace UGUIExt
{
	/// <summary>
	/// The state of a gaze button: enabled, selected and rolled over, read together as one
	/// StateEnum. A change of any of them raises onStateChanged; setting the same value again
	/// does not.
	/// </summary>
	public class ButtonModel
	{
		public enum StateEnum
		{
			Normal,
			Rollover,
			Pressed,
			Disable,
			Selected,
			SelectedRollover,
			SelectedPressed,
			SelectedDisbale
		}

		public event Action<ButtonModel> onStateChanged;

		private bool _rollover = false;
		private bool _enabled = true;
		private bool _selected = false;

		public bool rollover
		{
			get { return _rollover; }
			set
			{
				if (_rollover != value)
				{
					_rollover = value;
					changed();
				}
			}
		}

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled != value)
				{
					_enabled = value;
					changed();
				}
			}
		}

		public bool selected
		{
			get { return _selected; }
			set
			{
				if (_selected != value)
				{
					_selected = value;
					changed();
				}
			}
		}

		/// <summary>
		/// Disabled wins over rollover, and each has a selected variant.
		/// </summary>
		public StateEnum currentState
		{
			get
			{
				if (!_enabled)
				{
					return _selected ? StateEnum.SelectedDisbale : StateEnum.Disable;
				}
				if (_rollover)
				{
					return _selected ? StateEnum.SelectedRollover : StateEnum.Rollover;
				}
				return _selected ? StateEnum.Selected : StateEnum.Normal;
			}
		}

		/// <summary>
		/// Back to enabled, not selected, not rolled over.
		/// </summary>
		public void Reset()
		{
			bool isChanged = _rollover || !_enabled || _selected;
			_rollover = false;
			_enabled = true;
			_selected = false;
			if (isChanged)
			{
				changed();
			}
		}

		private void changed()
		{
			if (onStateChanged != null)
			{
				onStateChanged(this);
			}
		}
	}
}
