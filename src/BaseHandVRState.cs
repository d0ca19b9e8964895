/*
 * Base for the hand and VR view states: SetParam caches the hand, video and video infobar panels
 * from PanelManager, and subclasses read these in their hooks; the base hooks and OnGUI do
 * nothing.
 */
using UnityEngine;

public class BaseHandVRState: AbstractState {
	protected HandPanel handPanel;
	protected VideoPanel videoPanel;
	protected VideoInfobarPanel videoInfobarPanel;

	public override void SetParam () {
		handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel> (PanelType.HandPanel);
		videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel> (PanelType.VideoPanel);
		videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel> (PanelType.VideoInfobarPanel);
	}

	public override void OnStateEnter () {}

	public override void OnStateBreathe () {}

	public override void OnStateExit () {}

	public void OnGUI () {
	}
}
