/*
 * Gear input: routes operation and notice panel moves to the same gaze variants the gaze method
 * uses; InteractiveMove does nothing.
 */
using UnityEngine;

public class GearInteractiveMethod : BaseInteractiveMethod, IInteractiveMove, IInteractivePanelMove {
	public GearInteractiveMethod() {
	}

	public override void InteractiveMove() {
	}

	public override void OperationPanelMoveByVideoType(IInteractiveOperationPanelMove interactiveOperationPanelMove) {
		interactiveOperationPanelMove.GazeOperationPanelMove();
	}

	public override void NoticePanelMoveByVideoType(IInteractiveNoticePanelMove interactiveNoticePanelMove) {
		interactiveNoticePanelMove.GazeNoticePanelMove();
	}
}
