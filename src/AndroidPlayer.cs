/*
 * Wraps a MediaPlayerCtrl component behind the AbstractPlayer interface for on-demand video.
 * InitPlayer registers this wrapper as the video manager's current player, takes the manager's
 * shared control and activates its object. It also forwards the control's first-frame and end
 * events to OnPrepare and OnEnd. Breathe pushes position and time to listeners whenever a caller
 * invokes it. The coroutine started in OnEnable polls the seek position every 0.1 s, keeping
 * current and last positions in the video manager, to tell playing from buffering; OnDisable stops
 * it.
 */
using UnityEngine;
using System.Collections;
using System;

public class AndroidPlayer : AbstractPlayer
{

    /// <summary>
    /// 安卓播放器
    /// </summary>
    protected MediaPlayerCtrl Player;

    private int bufferCount = 0;
    private WaitForSeconds waitHundredMilliseconds = new WaitForSeconds(0.1f);
    private IEnumerator timerRoutine;

    public AndroidPlayer()
    {
        InitPlayer();
    }

    /// <summary>
    /// Leaves Player unassigned so a subclass can run its own InitPlayer; every member that reads
    /// Player needs it assigned first.
    /// </summary>
    public AndroidPlayer(bool donotInit)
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
        get { return Player.GetSeekBarValue(); }
        set { Player.SetSeekBarValue(value); }
    }

    /// <summary>
    /// 视频最小单位时间
    /// </summary>
    public override long Time
    {
        get { return Player.GetSeekPosition(); }
    }

    /// <summary>
    /// 视频总时长
    /// </summary>
    public override long Length
    {
        get { return Player.GetDuration(); }
    }

    /// <summary>
    /// 视频宽度
    /// </summary>
    public override int Width
    {
        get { return Player.GetVideoWidth(); }
    }

    /// <summary>
    /// 视频高度
    /// </summary>
    public override int Height
    {
        get { return Player.GetVideoHeight(); }
    }

    public override float Volume
    {
        // Volume is not supported here: the getter always reports -1 and the setter ignores the
        // value.
        get { return -1; }
        set { }
    }

    public override void InitPlayer()
    {
        SingletonManager<VideoManager>.Instance.currentPlayer = this;
        Player = SingletonManager<VideoManager>.Instance.androidPlayer;

        Player.gameObject.EMSetActive(true);

        // Handlers are added with += to a control owned by the manager, so each InitPlayer call
        // adds another subscription.
        Player.OnVideoFirstFrameReady += _onVideoFirstframeReady;
        Player.OnEnd += _onEnd;
    }

    public override void Breathe()
    {
        if (OnPositionChange != null)
            OnPositionChange(Position);
        if (OnTimeChange != null)
            OnTimeChange(Player.GetSeekPosition());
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
            // Polling runs only while the manager says the video is ready and playing; otherwise
            // the counter resets, so a fresh check waits the full three ticks.
            if (SingletonManager<VideoManager>.Instance.isVideoReady && SingletonManager<VideoManager>.Instance.isPlaying)
            {
                bufferCount++;
                SingletonManager<VideoManager>.Instance.currentbufferPosition = Player.GetSeekPosition();
                // After three ticks the position is compared with the last stored one: for
                // example, 5200 followed by 5200 fires OnBuffering, while 5200 followed by 5500
                // fires OnPlaying and stores 5500.
                if (bufferCount > 2)
                {
                    bufferCount = 0;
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
        // The pause-time progress is stored in the manager only when it lies strictly between 0
        // and 1, so pausing at the very start or at the finish leaves the stored value alone.
        float progress = Position;
        if (progress < 1 && progress != 0)
            SingletonManager<VideoManager>.Instance.lastVideoTime = progress;
    }

    public override void Stop()
    {
        Player.Stop();
        // Clears the control's file name after stopping it.
        Player.m_strFileName = string.Empty;
    }

    public override void Seek(float value)
    {
        Position = value;
    }

    public override void SetOption(int category, string name, long value)
    {
        Player.SetOption(category, name, value);
    }

    public override void SetOption(int category, string name, string value)
    {
        Player.SetOption(category, name, value);
    }

    protected void _onVideoFirstframeReady()
    {
        if (OnPrepare != null)
            OnPrepare();
    }

    protected void _onPause()
    {
        if (OnPause != null)
            OnPause();
    }

    protected void _onEnd()
    {
        // An end event is dropped while progress is above 0 and below 0.95; for example, 0.5
        // returns early, while 0.97 or exactly 0 reaches OnEnd.
        if (Position < 0.95f && Position > 0)
            return;
        if (OnEnd != null)
            OnEnd();
    }
}
