/*
 * Toggle button whose data is the videoPanelType value set on it.
 */
using UGUIExt;
using UnityEngine;
using UnityEngine.EventSystems;

public class VideoPanelTypeToggleButton : BaseToggleButton
{
	public VideoTypeEnum videoPanelType;

	public override object data
	{
		get
		{
			return videoPanelType;
		}
	}
}
