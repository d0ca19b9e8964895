/*
 * Adapts the iOS BoBoiOSPlayer component to AbstractPlayer for on-demand video, in step with the
 * Android wrapper. InitPlayer registers this wrapper with the video manager, takes the manager's
 * iOS control and subscribes to its prepare, pause and end events. Those events are static and
 * fire for every registered id, so each handler ignores ids other than the control's PlayerId.
 * Progress is millisecond time over duration. The coroutine started in OnEnable compares
 * successive times through the video manager to report playing or buffering.
 */
using UnityEngine;
using System.Collections;
using System;

public class NewiOSPlayer : AbstractPlayer
{

    /// <summary>
    /// 新IOS播放器
    /// </summary>
    protected BoBoiOSPlayer Player;

    private int bufferCount = 0;
    private WaitForSeconds waitHundredMilliseconds = new WaitForSeconds(0.1f);
    private IEnumerator timerRoutine;

    public NewiOSPlayer()
    {
        InitPlayer();
    }

    public NewiOSPlayer(bool donotInit)
    {
    }

    public override Action OnPrepare { get; set; }
    public override Action OnPlaying { get; set; }
    public override Action<float> OnPositionChange { get; set; }
    public override Action<long> OnTimeChange { get; set; }
    public override Action OnPause { get; set; }
    public override Action OnBuffering { get; set; }
    public override Action OnEnd { get; set; }

    /// <summary>
    /// 视频进度（0~1）
    /// </summary>
    public override float Position
    {
        get
        {
            // Before the duration is known, 0/0 gives NaN, which is reported as 0; with time 30000
            // and duration 120000 the result is 0.25.
            float position = (float) Player.Time/(float) Player.Duration;
            return  float.IsNaN(position) ? 0 : position;
        }
        // Seeking takes the same 0–1 fraction, which BoBoiOSPlayer converts to seconds.
        set { Player.Seek(value); }
    }

    /// <summary>
    /// 视频最小单位时间
    /// </summary>
    public override long Time
    {
        get { return Player.Time; }
    }

    /// <summary>
    /// 视频总时长
    /// </summary>
    public override long Length
    {
        get { return Player.Duration; }
    }

    /// <summary>
    /// 视频宽度
    /// </summary>
    public override int Width
    {
        get { return Player.Width; }
    }

    /// <summary>
    /// 视频高度
    /// </summary>
    public override int Height
    {
        get { return Player.Height; }
    }

    public override float Volume
    {
        // Volume is not supported: the getter always returns -1 and the setter ignores the value.
        get { return -1; }
        set { }
    }

    public override void InitPlayer()
    {
        Debug.Log("NewiOSPlayerInit");
        SingletonManager<VideoManager>.Instance.currentPlayer = this;
        Player = SingletonManager<VideoManager>.Instance.newiOSPlayer;

        Player.gameObject.EMSetActive(true);

        Player.AddPrepareEvent(_onVideoFirstframeReady);
        Player.AddPauseEvent(_onPause);
        Player.AddEndEvent(_onEnd);
    }

    public override void Breathe()
    {
        // Listeners are not notified until the control's shared prepared flag is set.
        if (!Player.IsReady)
            return;

        if (OnPositionChange != null)
            OnPositionChange(Position);
        if (OnTimeChange != null)
            OnTimeChange(Player.Time);
    }

    public override void OnEnable()
    {
        timerRoutine = Timer();
        SingletonManager<LCCoroutineManager>.Instance.LCStartCoroutine(timerRoutine);
    }

    public override void OnDisable()
    {
        if (timerRoutine != null)
            SingletonManager<LCCoroutineManager>.Instance.LCStopCoroutine(timerRoutine);
        timerRoutine = null;
        
    }

    public override IEnumerator Timer()
    {
        while (true)
        {
            // Polling runs only while the manager reports the video ready and playing; otherwise
            // the counter resets.
            if (SingletonManager<VideoManager>.Instance.isVideoReady && SingletonManager<VideoManager>.Instance.isPlaying)
            {
                bufferCount++;
                // The current time, in milliseconds and narrowed to int, is written to the manager
                // every tick.
                SingletonManager<VideoManager>.Instance.currentbufferPosition = (int)Player.Time;
                if (bufferCount > 2)
                {
                    bufferCount = 0;
                    // Checked every third tick: a changed time fires OnPlaying and becomes the
                    // last position, while an unchanged one fires OnBuffering.
                    if (SingletonManager<VideoManager>.Instance.currentbufferPosition != SingletonManager<VideoManager>.Instance.lastbufferPosition)
                    {
                        if (OnPlaying != null)
                            OnPlaying();
                        SingletonManager<VideoManager>.Instance.lastbufferPosition = SingletonManager<VideoManager>.Instance.currentbufferPosition;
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
                bufferCount = 0;
            }
            yield return waitHundredMilliseconds;
        }
    }

    public override void Play(string PlayUrl)
    {
        Player.Load(PlayUrl);
    }

    public override void Play()
    {
        Player.Play();
    }

    public override void Pause()
    {
        Player.Pause();
        float progress = Position;
        // The progress is stored only when strictly between 0 and 1, so a pause at the start or at
        // the end keeps the previous value.
        if (progress < 1 && progress != 0)
            SingletonManager<VideoManager>.Instance.lastVideoTime = progress;
    }

    public override void Stop()
    {
        Player.Stop();
    }

    public override void Seek(float value)
    {
        Position = value;
    }

    /// <summary>
    /// Options are accepted and ignored on this platform.
    /// </summary>
    public override void SetOption(int category, string name, long value)
    {
    }

    public override void SetOption(int category, string name, string value)
    {
    }

    protected void _onVideoFirstframeReady(int playerid)
    {
        // The static event fires once for each registered id, so callbacks for other ids are
        // dropped here.
        if (Player.PlayerId != playerid)
            return;
        if (OnPrepare != null)
            OnPrepare();
    }

    protected void _onPause(int playerid)
    {
        if (Player.PlayerId != playerid)
            return;
        if (OnPause != null)
            OnPause();
    }

    protected void _onEnd(int playerid)
    {
        if (Player.PlayerId != playerid)
            return;
        // An end event is ignored while progress is above 0 and below 0.95; for example, 0.5
        // returns early and 0.97 fires OnEnd.
        if (Position < 0.95f && Position > 0)
            return;
        if (OnEnd != null)
            OnEnd();
    }
}
