/*
 * Singleton around an AbstractPlayer. It forwards Unity's Update, OnEnable and OnDisable to the
 * player and exposes the player's Length, Position and Time. AddPlayerEvent must be called to
 * route the player's callbacks into the __on handlers. Those handlers track a replay resume point
 * and raise OnPrepare, OnBuffer and OnPlaying. Play(url) stores the URL and plays it if the
 * network check passes. Play() restarts currentUrl only while the landscape panel is active.
 * Pausing the app unloads the player and resuming plays again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LCLiveManager : SingletonManager<LCLiveManager>
{
	public AbstractPlayer player;
	public long Length { get { return player.Length; } }
	public float Position { get { return player.Position; } set { player.Position = value; } }
	public MediaPlayerCtrl androidPlayer;
	public BoBoiOSPlayer newiOSPlayer;

	[HideInInspector]
	public string currentUrl;
	[HideInInspector]
	public long seekPosition;
	/// <summary>
	/// Converts the player's millisecond time to seconds; -1 reads as 0.
	/// </summary>
	public float Time
	{
		get{
			if(player.Time != -1)
				return player.Time / 1000f;
			return 0;
		}
	}

    #region OnPlayerStatus
    public Action OnPrepare;
    public Action OnBuffer;
    public Action OnPlaying;

    [HideInInspector]
    public bool isOnPrepareComplete = false;
    #endregion

	private bool checkPause = true;

	void Update()
	{
		player.Breathe();
	}

	void OnEnable()
	{
		player.OnEnable();
	}

	void OnDisable()
	{
		player.OnDisable();
	}

	public void AddPlayerEvent()
	{
		player.OnPrepare = __onPrepare;
		player.OnBuffering = __onBuffering;
		player.OnPlaying = __onPlaying;
		player.OnEnd = __onEnd;
	}

    public void __onPrepare()
	{
        isOnPrepareComplete = true;
        // Resumes a non-live http replay at its stored second. Position is used as a fraction of
        // Length: a seekPosition of 30 with a Length of 120000 gives 0.25.
        if (currentUrl.StartsWith("http") && seekPosition != 0
			 && !SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).isLive)
		{

			float pos = (float)seekPosition * 1000 / Length;

			Debug.Log ("===== Replay Seek Position : " + pos.ToString() + "=====");
			Position = pos;
		}

        if (OnPrepare != null)
            OnPrepare();
	}

	public void __onBuffering()
	{
        if (OnBuffer != null)
            OnBuffer();
    }

	public void __onPlaying()
	{
		// Records whole seconds played, but only after prepare, so that a later prepare can seek
		// back to this point.
		if(isOnPrepareComplete)
			seekPosition = Mathf.FloorToInt(Time);

        if (OnPlaying != null)
            OnPlaying();
    }

	public void __onEnd()
	{
		// End events with Position strictly between 0 and 0.95 are ignored. Otherwise the seek
		// point is cleared, and a non-live http stream starts again from the beginning.
		if (Position < 0.95f && Position > 0)
			return;
		UnloadAndClearSeekPosition();
		if(currentUrl.StartsWith("http") && !SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).isLive)
			Play();
	}

	public void Play(string url)
	{
		Debug.Log("直播流 ： " + url);
		currentUrl = url;
		// If the check fails, the URL is still kept, so a later Play() can use it.
		if (SingletonManager<VELTATIAManager>.Instance.CheckNetWork())
		{
			Play();
		}
	}

	public void Play()
	{
		if (string.IsNullOrEmpty(currentUrl) == false
			&& SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).gameObject.activeSelf)
		{
			player.Stop();
			Debug.Log ("Play Live");
			player.Play(currentUrl);
		}
	}

	public void Unload()
	{
		player.Stop();
		isOnPrepareComplete = false;
	}

	public void UnloadAndClearSeekPosition()
	{
		player.Stop();
		isOnPrepareComplete = false;
		Debug.Log("SeekPositionToZero");
		seekPosition = 0;
	}

	/// <summary>
	/// checkPause makes a pause unload only once until the next resume. Unload keeps seekPosition,
	/// so a resumed replay seeks back to where it was.
	/// </summary>
	public void OnApplicationPause(bool isPause){
		if (!SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).gameObject.activeSelf) {
			return;
		}
		if (!isPause) {
			checkPause = true;
			Play ();
		} else {
			if(checkPause){
				checkPause = false;
				Unload();
			}
		}
	}
}
