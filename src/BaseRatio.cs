/*
 * Ratio strategy base: Set fetches the video and infobar panels from the PanelManager singleton,
 * and Change runs the ChangeOperationSprite hook that subclasses fill in; Breathe does nothing.
 */
using UnityEngine;

public class BaseRatio : IRatio
{
	protected VideoPanel videoPanel;
	protected VideoInfobarPanel videoInfobarPanel;
	/// <summary>
	/// Always zero here; subclasses hide it with new and re-list IRatio, so reads through IRatio
	/// get their own size.
	/// </summary>
	public Vector2 Ratio { get { return new Vector2 (0, 0); } }

	public virtual void SetPanelParam()
	{
		videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
		videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
	}


	public virtual void ChangeOperationSprite()
	{

	}
  
	public void Set()
	{
		SetPanelParam ();
	}

	public void Change()
	{
		ChangeOperationSprite ();
	}

	public void Breathe()
	{
	}

}
