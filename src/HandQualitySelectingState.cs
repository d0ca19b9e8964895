/*
 * Open quality picker: on enter it hides the quality button and shows the hide-quality button and
 * the quality list.
 */
using UnityEngine;

public class HandQualitySelectingState: BaseHandQualityState {
	public override void OnStateEnter () {
		handPanel.quality.gameObject.EMSetActive (false);
        handPanel.hideQuality.gameObject.EMSetActive(true);

		handPanel.qualityContainer.EMSetActive (true);
	}

	public override void OnStateBreathe () {
		
	}

	public override void OnStateExit () {
		
	}
}
