/*
 * Gaze input: routes operation and notice panel moves to the argument's gaze variants;
 * InteractiveMove does nothing, so Breathe has no effect.
 */
using UnityEngine;

public class GazeInteractiveMethod : BaseInteractiveMethod, IInteractiveMove, IInteractivePanelMove {

	public GazeInteractiveMethod() {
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
