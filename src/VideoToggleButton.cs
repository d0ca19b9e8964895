/*
 * Toggle button whose data is the videoModeType value set on it.
 */
using UGUIExt;
using UnityEngine;
using UnityEngine.EventSystems;

public class VideoToggleButton : BaseToggleButton
{
	public VideoPlayModeEnum videoModeType;

	public override object data
	{
		get 
		{ 
			return videoModeType; 
		}
	}
}
