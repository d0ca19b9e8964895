/*
 * Toggle button type that adds nothing to BaseToggleButton.
 */
using UGUIExt;
using UnityEngine;
using UnityEngine.EventSystems;

public class SettingToggleButton : BaseToggleButton
{
	
}
