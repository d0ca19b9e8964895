/*
 * Quality strategy base: Set fetches the video, infobar and hand panels from PanelManager, and
 * Change runs the ChangeQuality hook, which is empty here so each subclass picks the stream.
 */
using UnityEngine;


public class BaseVideoQuality:IChangeQuality
{
	protected VideoPanel videoPanel;
	protected VideoInfobarPanel videoInfobarPanel;
	protected HandPanel handPanel;

	public virtual void ChangeQuality()
	{

	}
		
	public virtual void SetPanelParam()
	{
		videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
		videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
		handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);
	}
 
	public void Set()
	{
		SetPanelParam ();
	}

	public void Change()
	{
		ChangeQuality ();
	}

	public void Breathe()
	{
	}

}
