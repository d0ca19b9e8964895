/*
 * Hides the hand panel's controls while this state is active: entering fades the back, quality,
 * recenter and more-video groups to transparent over 0.25 s, stops them taking raycasts and shows
 * the button that brings the UI back; exiting reverses each step.
 */
using UnityEngine;
using DG.Tweening;

public class HandHideVideoState: BaseHandPanelState {
	public override void OnStateEnter () {
		handPanel.back.GetComponent<CanvasGroup> ().DOFade (0f, 0.25f);
		// Raycast blocking switches off at once rather than after the fade, so a control that is
		// still fading out already ignores taps.
		handPanel.back.GetComponent<CanvasGroup> ().blocksRaycasts = false;

		handPanel.quality.GetComponent<CanvasGroup> ().DOFade (0f, 0.25f);
		handPanel.quality.GetComponent<CanvasGroup> ().blocksRaycasts = false;

		handPanel.Recenter.GetComponent<CanvasGroup> ().DOFade (0f, 0.25f);
		handPanel.Recenter.GetComponent<CanvasGroup> ().blocksRaycasts = false;

		handPanel.moreVideoContainerCanvasGroup.DOFade (0f, 0.25f);
		handPanel.moreVideoContainerCanvasGroup.blocksRaycasts = false;

		handPanel.showUIBtn.EMSetActive (true);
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

		handPanel.showUIBtn.EMSetActive (false);
	}
}
