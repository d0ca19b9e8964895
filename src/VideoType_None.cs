/*
 * Video type with no player placement: PlayerCanvasMove hides both loading objects and both extra
 * buttons and restores the pano button's enter and exit handlers; the other hooks come from
 * BaseVideoType.
 */
using Libs.Utils;
using UnityEngine;

public class VideoType_None : BaseVideoType, ICursorTriggerChange, IInteractiveNoticePanelMove, IInteractiveOperationPanelMove, IPlayerCanvasMove, IScaleDownButtonMove
{
	public override void PlayerCanvasMove()
	{
		videoPanel.PanoLoadingObj.EMSetActive(state: false);
		videoPanel.ThreeDLoadingObj.EMSetActive(state: false);
		EventTriggerListener.Get(videoInfobarPanel.panoBtnTrigger).onEnter = videoInfobarPanel.__onPanoTriggerEnter;
		EventTriggerListener.Get(videoInfobarPanel.panoBtnTrigger).onExit = videoInfobarPanel.__onPanoTriggerExit;
		videoInfobarPanel.threeDBtnTrigger.EMSetActive(state: false);
		videoInfobarPanel.unlockBtnTrigger.EMSetActive(state: false);
	}
}
