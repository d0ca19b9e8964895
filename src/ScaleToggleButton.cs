/*
 * Toggle button whose data is its videoScale value.
 */
using UGUIExt;
using UnityEngine;
using UnityEngine.EventSystems;

public class ScaleToggleButton : BaseToggleButton
{
	public VideoScaleEnum videoScale;

	public override object data
	{
		get 
		{ 
			return videoScale; 
		}
	}
}
