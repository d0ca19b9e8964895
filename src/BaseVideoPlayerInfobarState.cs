/*
 * Playback infobar states for the video player, switching buttons, loading images and the reward
 * overlay across three panels. The base SetParam fetches the video, infobar and hand panels, and
 * each subclass calls it through base.SetParam, so it must run before any hook touches those
 * fields. The end, loading, not-ready, pause and playing states set their button combination on
 * entry; exit undoes only what the state itself changed, such as the overlay, loading images or
 * disabled controls.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BaseVideoPlayerInfobarState : AbstractState {
	protected VideoPanel videoPanel;
	protected VideoInfobarPanel videoInfobarPanel;
	protected HandPanel handPanel;

	public BaseVideoPlayerInfobarState()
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
		videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
		videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
		handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);
	}
}




public class EndInfobarState : BaseVideoPlayerInfobarState {
	public EndInfobarState()
		: base()
	{

	}

	/// <summary>
	/// Ended playback swaps play and pause for play-again on the infobar, while the hand panel
	/// shows its play button.
	/// </summary>
	public override void OnStateEnter()
	{
		videoInfobarPanel.playBtn.gameObject.EMSetActive(false);
		videoInfobarPanel.pauseBtn.gameObject.EMSetActive(false);
		videoInfobarPanel.playAgainBtn.gameObject.EMSetActive(true);
		videoInfobarPanel.lockPlayAgainBtn.gameObject.SetActive(true);

		handPanel.play.gameObject.EMSetActive(true);
		handPanel.pause.gameObject.EMSetActive(false);

		// Pausing running tweens on the reward overlay keeps an unfinished fade-out from exit from
		// fighting this fade toward alpha 1.
		handPanel.rewardPanel.DOPause();
		// Raycasts turn on only in OnComplete, so the overlay takes no clicks until the 0.25
		// second fade finishes.
		handPanel.rewardPanel.DOFade(1f, 0.25f).OnComplete(() => {
			handPanel.rewardPanel.blocksRaycasts = true;
		});
	}

	public override void OnStateExit()
	{
		// A paused fade-in never reaches OnComplete, so leaving mid-fade cannot switch raycasts
		// back on; they go off at once while the fade to 0 runs.
		handPanel.rewardPanel.DOPause();
		handPanel.rewardPanel.blocksRaycasts = false;
		handPanel.rewardPanel.DOFade(0f, 0.25f);
	}

	public override void OnStateBreathe()
	{
	}

	public override void SetParam()
	{
		base.SetParam();
	}
}




public class LoadingInfobarState : BaseVideoPlayerInfobarState {
	public LoadingInfobarState()
		: base()
	{

	}

	/// <summary>
	/// Shows all three loading images; OnStateBreathe may hide them again on later ticks.
	/// </summary>
	public override void OnStateEnter()
	{
		videoPanel.PanoLoadingImg.EMSetEnable(true);
		videoPanel.ThreeDLoadingImg.EMSetEnable(true);
		videoPanel.HandLoadingImg.EMSetEnable(true);
	}

	public override void OnStateExit()
	{
		videoPanel.PanoLoadingImg.EMSetEnable(false);
		videoPanel.ThreeDLoadingImg.EMSetEnable(false);
		videoPanel.HandLoadingImg.EMSetEnable(false);
	}

	public override void OnStateBreathe()
	{
		// True only when no notice panel exists, so an open notice hides the loading images until
		// the breathe after it closes.
		bool blockThreeDLoading = !SingletonManager<PanelManager>.Instance.CheckExist(PanelType.NoticePanel);
		videoPanel.PanoLoadingImg.EMSetEnable(blockThreeDLoading);
		videoPanel.ThreeDLoadingImg.EMSetEnable(blockThreeDLoading);
		videoPanel.HandLoadingImg.EMSetEnable(blockThreeDLoading);
	}

	public override void SetParam()
	{
		base.SetParam();
	}
}




public class NotReadyInfobarState : BaseVideoPlayerInfobarState {	
	public NotReadyInfobarState()
		: base()
	{

	}

	/// <summary>
	/// Before the video is ready the pause button shows but is disabled in both panels, loading
	/// images are up, ready markers hidden and seeking blocked.
	/// </summary>
	public override void OnStateEnter()
	{
		videoInfobarPanel.playBtn.gameObject.EMSetActive(false);
		videoInfobarPanel.pauseBtn.gameObject.EMSetActive(true);
		videoInfobarPanel.pauseBtn.GetComponent<ImmersionButton>().Enable = false;
		videoInfobarPanel.playAgainBtn.gameObject.EMSetActive(false);
		videoInfobarPanel.lockPlayAgainBtn.gameObject.SetActive(false);

		handPanel.play.gameObject.EMSetActive(false);
		handPanel.pause.gameObject.EMSetActive(true);
		handPanel.pause.interactable = false;

		videoPanel.PanoLoadingImg.EMSetEnable(true);
		videoPanel.ThreeDLoadingImg.EMSetEnable(true);
		videoPanel.HandLoadingImg.EMSetEnable(true);

		videoPanel.Is3DReady.gameObject.EMSetActive(false);
		videoPanel.IsPanoReady.gameObject.EMSetActive(false);

		// Turning off blocksRaycasts on both slider groups stops seek drags; OnStateExit turns
		// them back on.
		videoInfobarPanel.inputSlider.GetComponent<CanvasGroup>().blocksRaycasts = false;
		handPanel.inputSlider.GetComponent<CanvasGroup>().blocksRaycasts = false;

		// New builders reset current, total and seek texts to 00:00 and seek values to 0, so no
		// earlier time carries over.
		videoInfobarPanel.currentStringBuilder = new System.Text.StringBuilder().Append("00:00");
		videoInfobarPanel.totalStringBuilder = new System.Text.StringBuilder().Append("00:00");
		videoInfobarPanel.inputStringBuilder = new System.Text.StringBuilder().Append("00:00");
		videoInfobarPanel.seekValue = 0;

		handPanel.currentSb = new System.Text.StringBuilder().Append("00:00");
		handPanel.totalSb = new System.Text.StringBuilder().Append("00:00");
		handPanel.seekSb = new System.Text.StringBuilder().Append("00:00");
		handPanel.seekValue = 0;
	}

	/// <summary>
	/// Restores what entry disabled; button visibility chosen on entry is left for the next state
	/// to set.
	/// </summary>
	public override void OnStateExit()
	{	
		videoPanel.PanoLoadingImg.EMSetEnable(false);
		videoPanel.ThreeDLoadingImg.EMSetEnable(false);
		videoPanel.HandLoadingImg.EMSetEnable(false);

		videoInfobarPanel.pauseBtn.GetComponent<ImmersionButton>().Enable = true;
		handPanel.pause.interactable = true;

		videoPanel.Is3DReady.gameObject.EMSetActive(true);
		videoPanel.IsPanoReady.gameObject.EMSetActive(true);

		videoInfobarPanel.inputSlider.GetComponent<CanvasGroup>().blocksRaycasts = true;
		handPanel.inputSlider.GetComponent<CanvasGroup>().blocksRaycasts = true;
	}

	public override void OnStateBreathe()
	{
		// Images show only while no notice panel exists and the player ad object is inactive;
		// HandLoadingImg is not updated here and keeps its entry value.
		bool blockThreeDLoading = !SingletonManager<PanelManager>.Instance.CheckExist(PanelType.NoticePanel) && 
			!SingletonManager<ADManager>.Instance.PlayerAD.activeSelf;
		videoPanel.PanoLoadingImg.EMSetEnable(blockThreeDLoading);
		videoPanel.ThreeDLoadingImg.EMSetEnable(blockThreeDLoading);
	}

	public override void SetParam()
	{
		base.SetParam();
	}
}




public class PauseInfobarState : BaseVideoPlayerInfobarState {
	/// <summary>
	/// One cached WaitForSeconds is reused by every PauseDelay run.
	/// </summary>
	private WaitForSeconds waitOneSecond = new WaitForSeconds(1);

	public PauseInfobarState()
		: base()
	{
			
	}

	public override void OnStateEnter()
	{	
		videoInfobarPanel.playBtn.gameObject.EMSetActive(true);
		videoInfobarPanel.pauseBtn.gameObject.EMSetActive(false);
		videoInfobarPanel.playAgainBtn.gameObject.EMSetActive(false);
		videoInfobarPanel.lockPlayAgainBtn.gameObject.SetActive(false);

		handPanel.play.gameObject.EMSetActive(true);
		handPanel.pause.gameObject.EMSetActive(false);
		// Play and pause ignore clicks for one second after entering pause, and again after
		// OnStateExit starts the same delay.
		SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(PauseDelay());
	}

	public override void OnStateExit()
	{
		SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(PauseDelay());
	}

	public override void OnStateBreathe()
	{
	}

	public override void SetParam()
	{
		base.SetParam();	
	}

	/// <summary>
	/// Runs on LCCoroutineManager; overlapping runs each re-enable after their own second, so
	/// entering at 0 s and leaving at 0.4 s makes the buttons clickable again at 1.0 s.
	/// </summary>
	private IEnumerator PauseDelay()
	{
		videoInfobarPanel.playBtn.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
		videoInfobarPanel.pauseBtn.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;

		yield return waitOneSecond;

		videoInfobarPanel.playBtn.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
		videoInfobarPanel.pauseBtn.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
	}
}




public class PlayingInfobarState : BaseVideoPlayerInfobarState {
	public PlayingInfobarState()
		: base()
	{
			
	}

	/// <summary>
	/// Playing shows pause in both panels, hides play and play-again and clears all three loading
	/// images.
	/// </summary>
	public override void OnStateEnter()
	{
		videoInfobarPanel.playBtn.gameObject.EMSetActive(false);
		videoInfobarPanel.pauseBtn.gameObject.EMSetActive(true);
		videoInfobarPanel.playAgainBtn.gameObject.EMSetActive(false);
		videoInfobarPanel.lockPlayAgainBtn.gameObject.SetActive(false);

		handPanel.play.gameObject.EMSetActive(false);
		handPanel.pause.gameObject.EMSetActive(true);

		videoPanel.PanoLoadingImg.EMSetEnable(false);
		videoPanel.ThreeDLoadingImg.EMSetEnable(false);
		videoPanel.HandLoadingImg.EMSetEnable(false);
	}

	public override void OnStateExit()
	{
	}

	public override void OnStateBreathe()
	{
	}

	public override void SetParam()
	{
		base.SetParam();
	}
}
