/*
 * Tracks one selected toggle among its buttons and reports changes through onSelectionChanged.
 * Buttons flagged isButton act as plain buttons: they clear the current selection and are reported
 * without becoming selected.
 */
using System;
using Libs.Core;
using UGUIExt;
using UnityEngine;

public class ToggleButtonContainer : AbstractUI
{
	public BaseToggleButton [] toggleButtons;
	public event Listener <BaseToggleButton> onSelectionChanged;

	private BaseToggleButton currentSelectButton;

	[HideInInspector]
	public bool isNewVideo = true;
	/// <summary>
	/// Restores buttons already marked selected only while isNewVideo is true. If several are
	/// marked, the last one in the array ends up selected.
	/// </summary>
	protected virtual void OnEnable()
	{
		if(!isNewVideo)
		{
			return;
		}
		foreach (var toggleButton in toggleButtons)
		{
			if (toggleButton.isSelected)
			{
				this.SelectItem(toggleButton);
			}
		}
		isNewVideo = false;
	}


	public void SelectItem(BaseToggleButton selectButton)
	{
		if (selectButton.isButton)
		{
			CancelSelectItem();
			if (onSelectionChanged != null)
			{
				selectButton.rollover = false;
				onSelectionChanged(selectButton);
			}
			return;
		}
		// Picking the button that is already selected changes nothing and raises no event.
		if (currentSelectButton != selectButton)
		{
			if (currentSelectButton != null)
			{
				currentSelectButton.selected = false;
			}
			currentSelectButton = selectButton;
			currentSelectButton.selected = true;
			if (onSelectionChanged != null)
			{
				onSelectionChanged (currentSelectButton);
			}
		}
	}
	
	public void CancelSelectItem ()
	{
		if (currentSelectButton != null) {
			currentSelectButton.selected = false;
			currentSelectButton = null;
		}
	}

	protected override void OnDestroy()
	{
		if (onSelectionChanged != null)
			Delegate.RemoveAll (onSelectionChanged, onSelectionChanged);

		onSelectionChanged = null;
	}
}
