/*
 * Scale strategy base: Set(IScaleDownButtonMove) keeps the video-type object that moves the down
 * button and fetches the infobar panel, then Change runs DownButtonChange followed by
 * ChangeOperationSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseScale : IDownButtonChange,IScale
{
	protected VideoInfobarPanel videoInfobarPanel;
	protected IScaleDownButtonMove currentScaleDownButtonMove;
	/// <summary>
	/// Always zero here; subclasses hide it with new and re-list IScale, so reads through IScale
	/// get their own factor.
	/// </summary>
	public float Scale { get {return 0;} }

	public virtual void SetScaleDownButtonMoveParam(IScaleDownButtonMove scaleDownButtonMove)
	{
		currentScaleDownButtonMove = scaleDownButtonMove;
	}
	public virtual void SetPanelParam()
	{
		videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel> (PanelType.VideoInfobarPanel);
	}

	/// <summary>
	/// Needs the one-argument Set first; after the empty Set() the strategy field is still null and
	/// this call throws.
	/// </summary>
	public virtual void DownButtonChange()
	{
		currentScaleDownButtonMove.DownButtonMoveByScale (this);
	}


    public virtual void ThreeDDownButtonChange()
    {
    }

    public virtual void PanoDownButtonChange()
    {

    }

	public virtual void ChangeOperationSprite()
	{

	}

	public void Set(IScaleDownButtonMove scaleDownButtonMove)
	{
		SetScaleDownButtonMoveParam (scaleDownButtonMove);
		SetPanelParam ();
	}

	public void Change()
	{
		DownButtonChange ();
		ChangeOperationSprite ();
	}
	public void Set(){}
	public void Breathe(){}
}
