/*
 * 3D video type: sets the ThreeD infobar state, places threeDPlayer under playerContainer, shows
 * the 3D loading object and the 3D button, gives the pano button stop and start timer handlers,
 * and keeps the operation panel fixed on mainCanvas. VideoType_LockThreeD derives from it.
 */
using Libs.Utils;
using UnityEngine;

public class VideoType_ThreeD : BaseVideoType, ICursorTriggerChange, IInteractiveNoticePanelMove, IInteractiveOperationPanelMove, IPlayerCanvasMove, IScaleDownButtonMove
{
	public override void SetPanelParam()
	{
		base.SetPanelParam();
		videoInfobarPanel.currentVideoTypeInfobarState = VideoTypeInfobarLayer.Instance.ChangeState(VideoTypeInfobarEnum.ThreeD);
	}

	public override void CursorTriggerChange()
	{
	}

	public override void PlayerCanvasMove()
	{
		videoPanel.threeDPlayer.transform.SetParent(videoPanel.playerContainer.transform);
		videoPanel.threeDPlayer.transform.SetAsFirstSibling();
		videoPanel.threeDPlayer.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		// Rotation is reset, and the player sits 80 units along playerContainer's local z axis.
		videoPanel.threeDPlayer.transform.localPosition = new Vector3(0f, 0f, 80f);
		videoPanel.PanoLoadingObj.EMSetActive(state: false);
		videoPanel.ThreeDLoadingObj.EMSetActive(state: true);
		EventTriggerListener.Get(videoInfobarPanel.panoBtnTrigger).onEnter = videoInfobarPanel.__onPanoTriggerStopTimer;
		EventTriggerListener.Get(videoInfobarPanel.panoBtnTrigger).onExit = videoInfobarPanel.__onPanoTriggerStartTimer;
		videoInfobarPanel.threeDBtnTrigger.EMSetActive(state: true);
		videoInfobarPanel.unlockBtnTrigger.EMSetActive(state: false);
	}

	public override void GazeNoticePanelMove()
	{
	}

	public override void ControllerNoticePanelMove()
	{
	}

	/// <summary>
	/// Unlike the pano type, this ignores head pitch: every call puts the panel at sibling index 2
	/// on mainCanvas at local z -0.2.
	/// </summary>
	public override void GazeOperationPanelMove()
	{
		videoPanel.transform.SetParent(videoPanel.mainCanvas);
		videoPanel.transform.SetSiblingIndex(2);
		videoPanel.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		videoPanel.transform.localPosition = new Vector3(0f, 0f, -0.2f);
	}

	public override void ControllerOperationPanelMove()
	{
	}

	public override void DownButtonMoveByScale(IDownButtonChange downButtonChange)
	{
		downButtonChange.ThreeDDownButtonChange();
	}

	public override void OperationPositionChange()
	{
	}
}
