/*
 * Base for the hand panel states: SetParam looks up the hand panel and the video infobar panel
 * through PanelManager for subclasses to use, and both fields stay null until it runs.
 */
using UnityEngine;

public class BaseHandPanelState: AbstractState {
	protected HandPanel handPanel;
	protected VideoInfobarPanel videoInfobarPanel;

	public override void SetParam () {
		handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel> (PanelType.HandPanel);
		videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel> (PanelType.VideoInfobarPanel);
	}

	public override void OnStateEnter () {}

	public override void OnStateBreathe () {}

	public override void OnStateExit () {}
}
