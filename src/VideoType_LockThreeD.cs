/*
 * Variant of the 3D video type that pins the 3D player to the head transform and uses the pano
 * loading object; SetPanelParam and DownButtonMoveByScale come unchanged from VideoType_ThreeD.
 */
using Libs.Utils;
using UnityEngine;

public class VideoType_LockThreeD : VideoType_ThreeD, ICursorTriggerChange, IInteractiveNoticePanelMove, IInteractiveOperationPanelMove, IPlayerCanvasMove, IScaleDownButtonMove
{
	protected Vector3 headDir = default(Vector3);

	protected Vector3 headHoriDir = default(Vector3);

	public override void CursorTriggerChange()
	{
	}

	/// <summary>
	/// Parenting to videoPanel.head makes the player move with that transform; the pano button gets
	/// the stop and start timer handlers, and only the unlock button is shown.
	/// </summary>
	public override void PlayerCanvasMove()
	{
		videoPanel.threeDPlayer.transform.SetParent(videoPanel.head);
		videoPanel.threeDPlayer.transform.SetAsFirstSibling();
		videoPanel.threeDPlayer.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		videoPanel.threeDPlayer.transform.localPosition = new Vector3(0f, 40f, 0f);
		videoPanel.PanoLoadingObj.EMSetActive(state: true);
		videoPanel.ThreeDLoadingObj.EMSetActive(state: false);
		EventTriggerListener.Get(videoInfobarPanel.panoBtnTrigger).onEnter = videoInfobarPanel.__onPanoTriggerStopTimer;
		EventTriggerListener.Get(videoInfobarPanel.panoBtnTrigger).onExit = videoInfobarPanel.__onPanoTriggerStartTimer;
		videoInfobarPanel.threeDBtnTrigger.EMSetActive(state: false);
		videoInfobarPanel.unlockBtnTrigger.EMSetActive(state: true);
	}

	public override void GazeNoticePanelMove()
	{
	}

	public override void ControllerNoticePanelMove()
	{
	}

	/// <summary>
	/// Mathf.Lerp clamps its factor to 0..1: pitch 0 gives y = -250, a local height of -0.75; pitch
	/// -45 or lower gives y = 120, a height of 0.36.
	/// </summary>
	public override void GazeOperationPanelMove()
	{
		float y = Mathf.Lerp(-250f, 120f, GvrHead.pitchAngle / -45f);
		videoPanel.transform.SetParent(videoPanel.headCanvas);
		videoPanel.transform.localPosition = new Vector3(0f, y * 0.003f, 0.7f);
		videoPanel.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
	}

	public override void ControllerOperationPanelMove()
	{
	}
}
