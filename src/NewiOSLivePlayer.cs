/*
 * Live-stream variant of the iOS wrapper. It binds to the live manager's player slot and iOS
 * control, and reports playing or buffering depending on whether the native playback time changes.
 * OnEnable and OnDisable start and stop the same polling iterator through the coroutine manager.
 */
using UnityEngine;
using System.Collections;

public class NewiOSLivePlayer : NewiOSPlayer
{
    private int bufferCount = 0;
    private int currentbufferPosition = 0;
    private int lastbufferPosition = 0;
    private WaitForSeconds waitHundredMilliseconds = new WaitForSeconds(0.1f);
    private IEnumerator liveTimer;

    /// <summary>
    /// base(false) skips the on-demand wiring so only the live manager registration below runs.
    /// </summary>
    public NewiOSLivePlayer() : base(false)
    {
        InitPlayer();
    }

    public override void InitPlayer()
    {
        Debug.Log("NewiOSLivePlayerInit");
        SingletonManager<LCLiveManager>.Instance.player = this;
        Player = SingletonManager<LCLiveManager>.Instance.newiOSPlayer;
        Player.gameObject.EMSetActive(true);

        // These handlers join the control's static events; the inherited handlers drop callbacks
        // for ids other than the control's PlayerId.
        Player.AddPrepareEvent(_onVideoFirstframeReady);
        Player.AddPauseEvent(_onPause);
        Player.AddEndEvent(_onEnd);
    }

    public override void OnEnable()
    {
        liveTimer = LiveTimer();
        SingletonManager<LCCoroutineManager>.Instance.LCStartCoroutine(liveTimer);
    }

    public override void OnDisable()
    {
        // Stops the iterator instance started in OnEnable.
        if (liveTimer != null)
            SingletonManager<LCCoroutineManager>.Instance.LCStopCoroutine(liveTimer);
        liveTimer = null;
    }

    private IEnumerator LiveTimer()
    {
        while (true)
        {
            if (SingletonManager<LCLiveManager>.Instance.isOnPrepareComplete)
            {
                bufferCount++;
                // The millisecond time is narrowed to int for the comparison with the last stored
                // value.
                currentbufferPosition = (int)Player.Time;
                // Every third 0.1 s tick an unchanged time fires OnBuffering, and a changed one
                // fires OnPlaying and is stored.
                if (bufferCount > 2)
                {
                    bufferCount = 0;
                    if (currentbufferPosition != lastbufferPosition)
                    {
                        if (OnPlaying != null)
                            OnPlaying();
                        lastbufferPosition = currentbufferPosition;
                    }
                    else
                    {
                        if (OnBuffering != null)
                            OnBuffering();
                    }
                }
            }
            else
            { 
                // Before the live manager reports preparation complete, every tick signals
                // buffering and the counter restarts.
                if (OnBuffering != null)
                    OnBuffering();
                bufferCount = 0;
            }
            yield return waitHundredMilliseconds;
        }
    }
}
