/*
 * Toggle button whose data is the videoRatio value set on it.
 */
using UGUIExt;
using UnityEngine;
using UnityEngine.EventSystems;

public class RatioToggleButton : BaseToggleButton
{
	public VideoRatioEnum videoRatio;

	public override object data
	{
		get
		{
			return videoRatio;
		}
	}
}
