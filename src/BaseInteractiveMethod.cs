/*
 * Default interactive method whose hooks all do nothing; Breathe forwards to the virtual
 * InteractiveMove, so a subclass's override runs on each Breathe call.
 */
using UnityEngine;

public class BaseInteractiveMethod : IInteractiveMove, IInteractivePanelMove {
	public BaseInteractiveMethod() {
	}

	public virtual void InteractiveMove() {
	}

	public virtual void OperationPanelMoveByVideoType(IInteractiveOperationPanelMove interactiveOperationPanelMove) {
	}

	public virtual void NoticePanelMoveByVideoType(IInteractiveNoticePanelMove interactiveNoticePanelMove) {
	}

	public void Set() {
	}

	public void Breathe() {
		InteractiveMove();
	}

	public void Change() {
	}
}
