/*
 * Base for the barrage input states; SetParam caches the hand panel and the video infobar panel
 * from PanelManager, and these fields stay null until it runs.
 */
using UnityEngine;

public class BaseHandWriteBarrageState: AbstractState {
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
