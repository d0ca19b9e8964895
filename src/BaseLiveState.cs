/*
 * Four-hook lifecycle for live states: the abstract class declares SetParam, enter, breathe and
 * exit, and BaseLiveState gives empty defaults so subclasses override only what they need.
 */
using UnityEngine;

public abstract class AbstractLiveState
{
	public abstract void SetParam();

	public abstract void OnStateEnter();

	public abstract void OnStateBreathe();

	public abstract void OnStateExit();
}




public class BaseLiveState : AbstractLiveState {
	public BaseLiveState() 
		: base()
	{
		
	}

	public override void SetParam()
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
