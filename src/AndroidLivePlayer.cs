/*
 * Adapts the Android media control for live streams. It registers itself in the live manager's
 * player slot and takes that manager's control instead of the on-demand one. It also replaces the
 * base progress timer with a loop that reports playing or buffering depending on whether the
 * stream position moves. OnEnable starts that loop through the coroutine manager, and OnDisable
 * stops the same iterator, so the two calls belong together.
 */
using UnityEngine;
using System.Collections;

public class AndroidLivePlayer : AndroidPlayer
{
    private int bufferCount = 0;
    private int currentbufferPosition = 0;
    private int lastbufferPosition = 0;
    private WaitForSeconds waitHundredMilliseconds = new WaitForSeconds(0.1f);
    private IEnumerator liveTimer;

    /// <summary>
    /// Passing false selects the base constructor that skips the on-demand InitPlayer, so only the
    /// live wiring below runs.
    /// </summary>
    public AndroidLivePlayer() : base(false)
    {
        InitPlayer();
    }

    public override void InitPlayer()
    {
        SingletonManager<LCLiveManager>.Instance.player = this;
        Player = SingletonManager<LCLiveManager>.Instance.androidPlayer;

        Player.gameObject.EMSetActive(true);

        Player.OnVideoFirstFrameReady += _onVideoFirstframeReady;
        Player.OnEnd += _onEnd;
    }

    public override void OnEnable()
    {
        liveTimer = LiveTimer();
        SingletonManager<LCCoroutineManager>.Instance.LCStartCoroutine(liveTimer);
    }

    public override void OnDisable()
    {
        // Stops the same iterator instance that was started in OnEnable.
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
                currentbufferPosition = Player.GetSeekPosition();
                // Every third 0.1 s tick (about 0.3 s) the position is compared with the last
                // stored one; a change fires OnPlaying and stores the new value, while an
                // unchanged position fires OnBuffering.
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
                // Until the live manager reports preparation complete, buffering is signalled on
                // every tick and the counter restarts.
                if (OnBuffering != null)
                    OnBuffering();
                bufferCount = 0;
            }
            yield return waitHundredMilliseconds;
        }
    }

    public override void Stop()
    {
        Player.Stop();
    }
}
