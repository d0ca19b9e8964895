/*
 * Placeholder for an unset interactive method: each override logs an error and never uses its
 * argument, so each Breathe call logs one error.
 */
using UnityEngine;

class NoneInteractiveMethod : BaseInteractiveMethod, IInteractiveMove, IInteractivePanelMove {
	public NoneInteractiveMethod() {
	}

	public override void InteractiveMove() {
		Debug.LogError("Please Set Interactive Method");
	}

	public override void OperationPanelMoveByVideoType(IInteractiveOperationPanelMove interactiveOperationPanelMove) {
		Debug.LogError("Please Set Interactive Method");
	}

	public override void NoticePanelMoveByVideoType(IInteractiveNoticePanelMove interactiveNoticePanelMove) {
		Debug.LogError("Please Set Interactive Method");
	}
}
