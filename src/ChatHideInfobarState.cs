/*
 * Hidden chat state: enter, breathe and exit are empty, so only the inherited SetParam does
 * anything.
 */
using UnityEngine;

public class ChatHideInfobarState : BaseChatInfobarState {
	public ChatHideInfobarState()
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
