/*
 * Base for gift infobar states: SetParam keeps the landscape livecast panel in livePanel, while
 * the enter, breathe and exit hooks do nothing by default.
 */
using UnityEngine;

public class BaseGiftInfobarState : BaseLiveState {
	protected LCLandscapePanel livePanel;

	public BaseGiftInfobarState()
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
