/*
 * Pano video type: sets the pano infobar state, shows the pano loading object, restores the pano
 * button's enter and exit handlers, and moves the operation panel by head pitch.
 * GazeOperationPanelMove keeps videoPanel.isBow in step with the sign of the pitch and fires
 * onHeadRise or onHeadBow only when that sign flips.
 */
using Libs.Utils;
using UnityEngine;

public class VideoType_Pano : BaseVideoType, ICursorTriggerChange, IInteractiveNoticePanelMove, IInteractiveOperationPanelMove, IPlayerCanvasMove, IScaleDownButtonMove
{
	protected Vector3 headDir = default(Vector3);

	protected Vector3 headHoriDir = default(Vector3);

	public override void SetPanelParam()
	{
		base.SetPanelParam();
		videoInfobarPanel.currentVideoTypeInfobarState = VideoTypeInfobarLayer.Instance.ChangeState(VideoTypeInfobarEnum.Pano);
	}

	public override void CursorTriggerChange()
	{
	}

	public override void PlayerCanvasMove()
	{
		videoPanel.PanoLoadingObj.EMSetActive(state: true);
		videoPanel.ThreeDLoadingObj.EMSetActive(state: false);
		// Assignment replaces any timer handlers that a 3D type set on the same trigger.
		EventTriggerListener.Get(videoInfobarPanel.panoBtnTrigger).onEnter = videoInfobarPanel.__onPanoTriggerEnter;
		EventTriggerListener.Get(videoInfobarPanel.panoBtnTrigger).onExit = videoInfobarPanel.__onPanoTriggerExit;
		videoInfobarPanel.threeDBtnTrigger.EMSetActive(state: false);
		videoInfobarPanel.unlockBtnTrigger.EMSetActive(state: false);
	}

	public override void GazeNoticePanelMove()
	{
	}

	public override void ControllerNoticePanelMove()
	{
	}

	public override void GazeOperationPanelMove()
	{
		// Lerp clamps its factor: pitch 0 or above gives y = -250, so the head-canvas height below
		// is -0.75; pitch -45 gives y = 120, a height of 0.36.
		float y = Mathf.Lerp(-250f, 120f, GvrHead.pitchAngle / -45f);
		if (GvrHead.pitchAngle > 0f)
		{
			// The isBow guard makes onHeadRise fire once per change to positive pitch, not on
			// every call.
			if (videoPanel.isBow)
			{
				if (videoPanel.onHeadRise != null)
				{
					videoPanel.onHeadRise();
				}
				videoPanel.isBow = false;
			}
			// With no display infobar, the panel stays where it is and only its x rotation is
			// forced to 45 degrees, keeping y and z.
			if (DisplayInfobarLayer.Instance.GetState() == DisplayEnum.None)
			{
				Quaternion localRotation = videoPanel.transform.localRotation;
				videoPanel.transform.localRotation = Quaternion.Euler(45f, localRotation.eulerAngles.y, localRotation.eulerAngles.z);
				return;
			}
			videoPanel.transform.SetParent(videoPanel.headCanvas);
			videoPanel.transform.localPosition = new Vector3(0f, y * 0.003f, 0.7f);
			videoPanel.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
		else
		{
			if (!videoPanel.isBow)
			{
				if (videoPanel.onHeadBow != null)
				{
					videoPanel.onHeadBow();
				}
				videoPanel.isBow = true;
			}
			// Any of these states docks the panel on mainCanvas at sibling index 2 instead of
			// following the head canvas.
			if (DisplayInfobarLayer.Instance.GetState() == DisplayEnum.None || SelectInfobarLayer.Instance.GetState() == SelectEnum.Mode || VideoPlayerInfobarLayer.Instance.GetState() == VideoPlayerInfobarEnum.End)
			{
				videoPanel.transform.SetParent(videoPanel.mainCanvas);
				videoPanel.transform.SetSiblingIndex(2);
			}
			else
			{
				videoPanel.transform.SetParent(videoPanel.headCanvas);
				videoPanel.transform.localPosition = new Vector3(0f, y * 0.003f, 0.7f);
				videoPanel.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			}
		}
	}

	public override void ControllerOperationPanelMove()
	{
	}

	public override void DownButtonMoveByScale(IDownButtonChange downButtonChange)
	{
		downButtonChange.PanoDownButtonChange();
	}

	public override void OperationPositionChange()
	{
	}
}
