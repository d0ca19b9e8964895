/*
 * While this state is active, the infobar fades in over 0.25 s, takes raycasts and shows the
 * hide-UI button; exiting fades the infobar out and hides the button.
 */
using UnityEngine;
using DG.Tweening;

public class HandPlayVideoState: BaseHandPanelState {
	public override void OnStateEnter() {
		handPanel.infoBarCanvasGroup.DOPause ();
		handPanel.infoBarCanvasGroup.blocksRaycasts = true;
		handPanel.infoBarCanvasGroup.DOFade (1f, 0.25f);

		handPanel.hideUIBtn.EMSetActive (true);
	}

	public override void OnStateExit() {
		handPanel.infoBarCanvasGroup.DOPause ();
		handPanel.infoBarCanvasGroup.blocksRaycasts = false;
		handPanel.infoBarCanvasGroup.DOFade (0f, 0.25f);

		handPanel.hideUIBtn.EMSetActive (false);
	}
}
