/*
 * On entering, hides the infobar's hand VR back control and shows the panorama loading object
 * instead of the hand loading object.
 */
using UnityEngine;

public class HandNoneState: BaseHandVRState {
	public override void OnStateEnter () {
		videoInfobarPanel.ShowHandVRBack = false;

		videoPanel.HandLoadingObj.gameObject.EMSetActive (false);
		videoPanel.PanoHandLoadingObj.gameObject.EMSetActive (true);
	}

	public override void OnStateBreathe () {
		
	}

	public override void OnStateExit () {

	}
}
