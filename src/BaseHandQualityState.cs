/*
 * Base for the quality picker states; SetParam fetches the hand panel from PanelManager, and the
 * lifecycle hooks do nothing until a subclass overrides them.
 */
using UnityEngine;

public class BaseHandQualityState: AbstractState {
	protected HandPanel handPanel;

	public override void SetParam () {
		handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel> (PanelType.HandPanel);
	}

	public override void OnStateEnter () {}

	public override void OnStateBreathe () {}

	public override void OnStateExit () {}
}
