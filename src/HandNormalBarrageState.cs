/*
 * On entering, hides the barrage input background, which leaves barrage writing mode.
 */
using UnityEngine;

public class HandNormalBarrageState: BaseHandWriteBarrageState {
	public override void OnStateEnter () {
		handPanel.barrageInputBG.gameObject.EMSetActive (false);
	}

	public override void OnStateExit () {
		
	}
}
