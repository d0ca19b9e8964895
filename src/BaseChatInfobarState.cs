/*
 * Base for chat infobar states: SetParam looks up the landscape livecast panel and keeps it in
 * livePanel, which the show state reads when entered and exited.
 */
using UnityEngine;

public class BaseChatInfobarState : BaseLiveState {
	protected LCLandscapePanel livePanel;

	public BaseChatInfobarState()
		: base()
	{
		
	}

	public override void SetParam()
	{
		livePanel = SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel);
	}

	public override void OnStateEnter()
	{
		
	}

	public override void OnStateBreathe()
	{
		
	}

	public override void OnStateExit()
	{
		
	}
}
