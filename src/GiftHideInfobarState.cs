/*
 * Hidden gift state: enter, breathe and exit are empty, so only the inherited SetParam does
 * anything.
 */
using UnityEngine;

public class GiftHideInfobarState : BaseGiftInfobarState {
	public GiftHideInfobarState()
		: base()
	{
		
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
