/*
 * Volume button highlight states on the video infobar. Up and down swap the plain icon for its
 * selected one and start a named coroutine on LCCoroutineManager on entry, then restore the icon
 * and stop that coroutine on exit; the normal state only shows both plain icons and hides both
 * selected ones.
 */
using UnityEngine;

public class BaseVolumeChangeInfobarState : AbstractState {
	protected VideoInfobarPanel videoInfobarPanel;

	public BaseVolumeChangeInfobarState()
		: base()
	{
		
	}

	public override void OnStateEnter()
	{
	}

	public override void OnStateExit()
	{
	}

	public override void OnStateBreathe()
	{
	}

	public override void SetParam()
	{
		videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
	}
}




public class VolumeDownInfobarState : BaseVolumeChangeInfobarState {
	public VolumeDownInfobarState()
		: base()
	{
		
	}

	public override void OnStateEnter()
	{
		videoInfobarPanel.volumeDown.EMSetActive(false);
		videoInfobarPanel.volumeDownSelect.EMSetActive(true);

		// The string overload starts the manager's method of this name, which is what lets
		// OnStateExit stop it by the same name.
		SingletonManager<LCCoroutineManager>.Instance.StartCoroutine("VolumeDownCoroutine");
	}

	public override void OnStateExit()
	{
		videoInfobarPanel.volumeDown.EMSetActive(true);
		videoInfobarPanel.volumeDownSelect.EMSetActive(false);

        SingletonManager<LCCoroutineManager>.Instance.StopCoroutine("VolumeDownCoroutine");
	}

	public override void OnStateBreathe()
	{
	}

	public override void SetParam()
	{
		base.SetParam();
	}
}




public class VolumeNormalInfobarState : BaseVolumeChangeInfobarState {
	public VolumeNormalInfobarState()
		: base()
	{
		
	}

	/// <summary>
	/// Normal has an empty exit and inherits the base SetParam; entering it stops no coroutine,
	/// since only the up and down exits do that.
	/// </summary>
	public override void OnStateEnter()
	{
		videoInfobarPanel.volumeUp.EMSetActive(true);
		videoInfobarPanel.volumeDown.EMSetActive(true);

		videoInfobarPanel.volumeUpSelect.EMSetActive(false);
		videoInfobarPanel.volumeDownSelect.EMSetActive(false);
	}

	public override void OnStateExit()
	{
	}

	public override void OnStateBreathe()
	{
	}
}




public class VolumeUpInfobarState : BaseVolumeChangeInfobarState {
	public VolumeUpInfobarState()
		: base()
	{
		
	}

	public override void OnStateEnter()
	{
		videoInfobarPanel.volumeUp.EMSetActive(false);
		videoInfobarPanel.volumeUpSelect.EMSetActive(true);

		SingletonManager<LCCoroutineManager>.Instance.StartCoroutine("VolumeUpCoroutine");
	}

	public override void OnStateExit()
	{
		videoInfobarPanel.volumeUp.EMSetActive(true);
		videoInfobarPanel.volumeUpSelect.EMSetActive(false);

		SingletonManager<LCCoroutineManager>.Instance.StopCoroutine("VolumeUpCoroutine");
	}

	public override void OnStateBreathe()
	{
	}

	public override void SetParam()
	{
		base.SetParam();
	}
}
