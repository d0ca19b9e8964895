/*
 * Controller input: routes operation and notice panel moves to the argument's controller variants;
 * InteractiveMove does nothing, so Breathe has no effect.
 */
using UnityEngine;

public class ControllerInteractiveMethod : BaseInteractiveMethod, IInteractiveMove, IInteractivePanelMove {
	public ControllerInteractiveMethod() {
	}

	public override void InteractiveMove() {
	}

	public override void OperationPanelMoveByVideoType(IInteractiveOperationPanelMove interactiveOperationPanelMove) {
		interactiveOperationPanelMove.ControllerOperationPanelMove();
	}

	public override void NoticePanelMoveByVideoType(IInteractiveNoticePanelMove interactiveNoticePanelMove) {
		interactiveNoticePanelMove.ControllerNoticePanelMove();
	}
}
