using UnityEngine;

/// <summary>
/// VR mode shows the hand VR back control and the panorama loading indicator.
/// </summary>
public class HandVRState: BaseHandVRState {
	public override void OnStateEnter () {
		videoInfobarPanel.ShowHandVRBack = true;

		videoPanel.HandLoadingObj.gameObject.EMSetActive (false);
		videoPanel.PanoHandLoadingObj.gameObject.EMSetActive (true);
	}

	public override void OnStateBreathe () {

	}

	public override void OnStateExit () {
		
	}
}
