/*
 * Barrage writing mode: entering notifies the data environment, fades out and disables the panel
 * controls and the infobar, shows the input box with placeholder text sized to fit, subscribes to
 * keyboard events, freezes head tracking and pauses the video unless the infobar is already
 * paused. Exiting undoes these steps, then folds the rotation change between enter and exit into
 * handPanel.headOffset, which HandState applies each tick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HandWriteBarrageState: BaseHandWriteBarrageState {
	private Quaternion enterHeadRot;
	private Quaternion exitHeadRot;

	public override void OnStateEnter () {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UnityWriteBarrage();

		handPanel.back.GetComponent<CanvasGroup> ().DOFade (0f, 0.25f);
		handPanel.back.GetComponent<CanvasGroup> ().blocksRaycasts = false;

		handPanel.quality.GetComponent<CanvasGroup> ().DOFade (0f, 0.25f);
		handPanel.quality.GetComponent<CanvasGroup> ().blocksRaycasts = false;

		handPanel.Recenter.GetComponent<CanvasGroup> ().DOFade (0f, 0.25f);
		handPanel.Recenter.GetComponent<CanvasGroup> ().blocksRaycasts = false;

		handPanel.moreVideoContainerCanvasGroup.DOFade (0f, 0.25f);
		handPanel.moreVideoContainerCanvasGroup.blocksRaycasts = false;

		handPanel.infoBarCanvasGroup.DOPause ();
		handPanel.infoBarCanvasGroup.blocksRaycasts = false;
		handPanel.infoBarCanvasGroup.DOFade (0f, 0.25f);

		handPanel.writeBarrageHideKeyboardBtn.EMSetActive (true);
		handPanel.barrageInputBG.gameObject.EMSetActive (true);

		handPanel.barrageInputBG.anchoredPosition = new Vector2 (390f, 910);

		handPanel.barrageInputBG.sizeDelta = new Vector2 (350f, 100f);
		handPanel.barrageInputText.text = string.Empty;
		handPanel.barrageInputText.text = "点击这里随便说几句吧~";
		// The layout is rebuilt immediately so the text's RectTransform height is current; the box
		// is then made 60 units taller than the text.
		LayoutRebuilder.ForceRebuildLayoutImmediate (handPanel.barrageInputText.GetComponent<RectTransform> ());
		handPanel.barrageInputBG.sizeDelta = new Vector2 (handPanel.barrageInputBG.sizeDelta.x, handPanel.barrageInputText.GetComponent<RectTransform> ().sizeDelta.y + 60);

		// Each subscription here is matched by a removal in OnStateExit; without it, every later
		// enter would add a second handler.
		SingletonManager<VELTATIAManager>.Instance.OnKeyboardValueChange += __onKeyboardValueChange; 
		SingletonManager<VELTATIAManager>.Instance.OnKeyboardConfirm += handPanel.__onKeyboardConfirm;
		SingletonManager<VELTATIAManager>.Instance.OnKeyboardCancel += handPanel.__onKeyboardCancel;

		handPanel.gvrHead.trackRotation = false;
		// The head rotation at the moment tracking stops; OnStateExit compares it with the
		// rotation after tracking resumes.
		enterHeadRot = handPanel.gvrHead.centerEye.rotation;

		// The video pauses only if the infobar is not in its Pause state; OnStateExit checks the
		// same condition before Play, so a video the infobar already shows as paused stays paused.
		if (VideoPlayerInfobarLayer.Instance.GetState () != VideoPlayerInfobarEnum.Pause) {
			SingletonManager<VideoManager>.Instance.Pause ();
		}
	}

	public override void OnStateExit () {
		handPanel.back.GetComponent<CanvasGroup> ().DOFade (1, 0.25f);
		handPanel.back.GetComponent<CanvasGroup> ().blocksRaycasts = true;

		handPanel.quality.GetComponent<CanvasGroup> ().DOFade (1, 0.25f);
		handPanel.quality.GetComponent<CanvasGroup> ().blocksRaycasts = true;

		handPanel.Recenter.GetComponent<CanvasGroup> ().DOFade (1, 0.25f);
		handPanel.Recenter.GetComponent<CanvasGroup> ().blocksRaycasts = true;

		handPanel.moreVideoContainerCanvasGroup.DOFade (1, 0.25f);
		handPanel.moreVideoContainerCanvasGroup.blocksRaycasts = true;

		handPanel.infoBarCanvasGroup.DOPause ();
		handPanel.infoBarCanvasGroup.blocksRaycasts = true;
		handPanel.infoBarCanvasGroup.DOFade (1f, 0.25f);

		handPanel.writeBarrageHideKeyboardBtn.EMSetActive (false);
		handPanel.barrageInputBG.gameObject.EMSetActive (false);

		SingletonManager<VELTATIAManager>.Instance.OnKeyboardValueChange -= __onKeyboardValueChange; 
		SingletonManager<VELTATIAManager>.Instance.OnKeyboardConfirm -= handPanel.__onKeyboardConfirm;
		SingletonManager<VELTATIAManager>.Instance.OnKeyboardCancel -= handPanel.__onKeyboardCancel;

		handPanel.gvrHead.trackRotation = true;
		exitHeadRot = handPanel.gvrHead.centerEye.rotation;

        // 计算弹幕唤起与退出时，头部矫正角度
        if (handPanel.headOffset.eulerAngles == new Vector3(0f, 0f, 0f)) {
            // With no prior offset, the new offset is the turn from enter to exit; the else branch
            // puts that turn to the left of the old offset, so offsets from repeated sessions
            // accumulate.
            handPanel.headOffset = exitHeadRot * Quaternion.Inverse(enterHeadRot);
        } else {
            handPanel.headOffset = exitHeadRot * Quaternion.Inverse(enterHeadRot) * handPanel.headOffset;
        }

        if (VideoPlayerInfobarLayer.Instance.GetState () != VideoPlayerInfobarEnum.Pause) {
			SingletonManager<VideoManager>.Instance.Play ();
		}
	}

	private void __onKeyboardValueChange (string text) {
		// \p{Cs} matches UTF-16 surrogate code units, so characters outside the Basic Multilingual
		// Plane, such as most emoji, are removed before display.
		handPanel.barrageInputText.text = System.Text.RegularExpressions.Regex.Replace (text, @"\p{Cs}", string.Empty);
		LayoutRebuilder.ForceRebuildLayoutImmediate (handPanel.barrageInputText.GetComponent<RectTransform> ());
		handPanel.barrageInputBG.sizeDelta = new Vector2 (handPanel.barrageInputBG.sizeDelta.x, handPanel.barrageInputText.GetComponent<RectTransform> ().sizeDelta.y + 60);
	}
}
