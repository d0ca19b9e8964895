/*
 * Closed quality picker: on enter it shows the quality button and hides the hide-quality button
 * and the quality list.
 */
using UnityEngine;

public class HandQualitySelectedState: BaseHandQualityState {
	public override void OnStateEnter () {
		handPanel.quality.gameObject.EMSetActive (true);
        handPanel.hideQuality.gameObject.EMSetActive(false);

		handPanel.qualityContainer.EMSetActive (false);
	}

	public override void OnStateBreathe () {

	}

	public override void OnStateExit () {
		
	}
}
