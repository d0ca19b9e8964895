/*
 * Drives one AbstractPlayer through a video's life. RequestPlay or HandRequestPlay resets state,
 * prepares the panels and barrage, and then either plays a local file or asks the server for a
 * stream URL, which Play(string) checks against panel and network state before handing it to the
 * player. Player events feed back into the flags here: prepare restores volume and seeks to the
 * saved point, playing and pause record the position, and end zeroes history. The resume point
 * lives in lastVideoTime as a 0–1 fraction of the length and in splastVideoTime in milliseconds.
 * Stop, ChangeURL and OnApplicationPause keep lastVideoTime current so a later reload can seek
 * back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using weltaRex;

public class VideoManager : SingletonManager<VideoManager>
{
    #region VARIABLE

    private WaitForSeconds waitHundredMilliseconds = new WaitForSeconds(0.1f);

    private WaitForSeconds waitADTwoSeconds = new WaitForSeconds(2);

    /// <summary>
    /// Cached and reused by WaitADCoroutine as the fixed time the front ad stays shown.
    /// </summary>
    private WaitForSeconds waitThreeSeconds = new WaitForSeconds(3);

    [HideInInspector]
    // 影片快取時間
    public const int BUFFER_DELAY = 2;

    // Default Player
    public MediaPlayerCtrl androidPlayer;
    
    public BoBoiOSPlayer newiOSPlayer;

    /// <summary>
    /// Every method here talks to this player without a null check, so it must be assigned before
    /// Update, OnEnable or any playback call runs.
    /// </summary>
    public AbstractPlayer currentPlayer;

    // 目前播放影片的影片資料
    public VideoVo videoVO;

    [HideInInspector]
    public string currentVideoUrl;

    // 上次離開影片播放時間
    [HideInInspector]
    public float lastVideoTime = 0;

    /// <summary>
    /// Resume position in milliseconds, from local storage or server history; __onPrepare divides
    /// it by Length to get a seek fraction and only uses it when lastVideoTime is 0.
    /// </summary>
    [HideInInspector]
    public int splastVideoTime = 0;
             
    /// <summary>
    /// Set by __onPrepare and cleared by Stop, end and each reload; SetSeekBarValue only seeks, and
    /// ChangeURL only rebuilds the barrage, while it is true.
    /// </summary>
    [HideInInspector]
    // 影片是否已經準備好
    public bool isVideoReady;

    /// <summary>
    /// Play and ChangeURL set this, and Pause and the end event clear it; OnApplicationPause reads
    /// it to decide what to restore.
    /// </summary>
    [HideInInspector]
    // 影片是否正在播放
    public bool isPlaying;

    /// <summary>
    /// Starts true so the first Play() loads the URL instead of resuming; Play() clears it.
    /// </summary>
    [HideInInspector]
    // 是否進入影片頁面
    public bool isEnterAgain = true;

    /// <summary>
    /// While true, returning from background does not auto-play and going to background does not
    /// stop; Play() and ChangeURL clear it.
    /// </summary>
    [HideInInspector]
    // 影片結束了沒
    public bool isEnd;

    /// <summary>
    /// Set on going to background so the next Play() reloads the stream; __onPrepare clears it.
    /// </summary>
    [HideInInspector]
    // 若APP退回背景 是否要暫停
    public bool isApplicationPause;

    /// <summary>
    /// True between a buffering event and the next playing event.
    /// </summary>
    [HideInInspector]
    public bool isInBuffer;

    /// <summary>
    /// True once a reported position has reached lastVideoTime; Stop saves the position only while
    /// this holds, so an earlier position cannot overwrite a pending seek target.
    /// </summary>
    [HideInInspector]
    public bool isSetSeekValueSuccess;

    /// <summary>
    /// Read by __onPrepare to pause the reloaded video again after half a second.
    /// </summary>
    [HideInInspector]
    // 若APP退回背景時處於Pause
    public bool isAppPausePaused;

    /// <summary>
    /// Set by each request so Play() loads the URL rather than resuming; Play() clears it.
    /// </summary>
    [HideInInspector]
    // 是否需要重新走背景清理流程
    public bool isNewVideo;

    /// <summary>
    /// RequestPlay sets it to !isImmediate, and HandRequestPlay always sets it true; when true,
    /// Play(string) and ChangeURL play only if CheckNetWork succeeds.
    /// </summary>
    [HideInInspector]
    public bool isNeedToCheckNetwork;

    [HideInInspector]
    public int currentbufferPosition;

    [HideInInspector]
    public int lastbufferPosition;

    /// <summary>
    /// Set from outside before ChangeURL. While true, ChangeURL keeps the current position and
    /// skips the network check, then clears it.
    /// </summary>
    public bool isChangeVideoUrl;
  
    #endregion
    

    #region GET / SET

    public float VideoReady { get; set; }

    public float VideoEnd { get; set; }

    public float VideoPlaying { get; set; }

    public float HistoryVideoTime { get; set; }

    public int SPVideoTime { get; set; }

    #endregion

    #region PLAYER EVENT

    /// <summary>
    /// Subscribes the handlers below to currentPlayer. Adding twice without removing makes each
    /// handler run twice per event.
    /// </summary>
    public void AddPlayerEvent()
    {
        currentPlayer.OnPrepare += __onPrepare;

        currentPlayer.OnPositionChange += __onPositionChanged;

        currentPlayer.OnPlaying += __onPlaying;

        currentPlayer.OnBuffering += __onBuffering;

        currentPlayer.OnPause += __onPause;

        currentPlayer.OnEnd += __onEndReach;
    }

    /// <summary>
    /// Detaches exactly what AddPlayerEvent attached, so it must run while currentPlayer still
    /// refers to the player they were added to.
    /// </summary>
    public void RemovePlayerEvent()
    {
        currentPlayer.OnPrepare -= __onPrepare;

        currentPlayer.OnPositionChange -= __onPositionChanged;

        currentPlayer.OnPlaying -= __onPlaying;

        currentPlayer.OnBuffering -= __onBuffering;

        currentPlayer.OnPause -= __onPause;

        currentPlayer.OnEnd -= __onEndReach;
    }

    void __onPrepare()
    {
        Debug.Log("***** Prepare");

        isVideoReady = true;

        // Stop mutes the player, so each prepare restores full volume.
        currentPlayer.Volume = 100;

        // A fractional lastVideoTime takes priority over the millisecond splastVideoTime; either
        // path goes through SetSeekBarValue, which also rebuilds the barrage.
        if (this.lastVideoTime != 0)
        {
            Debug.Log("lastVideoTime : " + this.lastVideoTime);
            SetSeekBarValue(this.lastVideoTime);
        }
        else if (this.splastVideoTime != 0)
        {
            Debug.Log("splastVideoTime ：" + splastVideoTime + " " + currentPlayer.Length);
            // Converts milliseconds to a fraction: splastVideoTime 30000 with Length 120000 gives
            // 0.25.
            float currentTime = (float)splastVideoTime / (float)currentPlayer.Length;
            SetSeekBarValue(currentTime);
        }
        else
        {
            // With no resume point, the barrage is rebuilt from time 0.
            CaculateBarrageQueue(0);
        }

        // If a notice is open, or the app went to background while paused, the video is paused
        // again 0.5 s after prepare and the infobar shows paused.
        if (SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).notice.activeSelf)
        {
            StartCoroutine(DelayPause());
        }


        if (isAppPausePaused)
        {
            StartCoroutine(DelayPause());
        }

        isApplicationPause = false;
    }

    private IEnumerator DelayPause()
    {
        yield return new WaitForSeconds(0.5f);
        // Pause() does nothing without an active play panel, but the infobar state is set either
        // way.
        Pause();
        SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel).setPlayerInfobarState(VideoPlayerInfobarEnum.Pause);

    }

    void __onPositionChanged(float position)
    {
        // Compares fractions so that Stop knows whether a requested seek has been reached.
        if (position >= lastVideoTime)
        {
            isSetSeekValueSuccess = true;
        }
        else
        {
            isSetSeekValueSuccess = false;
        }
    }

    void __onPlaying()
    {
        isInBuffer = false;
        // Each playing event records the current fractional position as the resume point.
        this.lastVideoTime = currentPlayer.Position;
    }

    void __onBuffering()
    {
        Debug.Log("***** Buffering");
        isInBuffer = true;
    }

    void __onPause()
    {
        float currentSeekValue = currentPlayer.Position;

        // A value of 1 or more, exactly 0, or -1 is not saved, so end, start and unknown readings
        // never replace a good resume point.
        if (currentSeekValue >= 1f || currentSeekValue == 0f || currentSeekValue == -1f) return;

        this.lastVideoTime = currentSeekValue;
    }

    void __onEndReach()
    {
        Debug.Log("__onEndReach");
        // Clears the flags so the next Play() reloads, drops any pending background pause, and
        // writes a zero resume point.
        isPlaying = false;
        isVideoReady = false;
        lastVideoTime = 0;
        isEnd = true;
        isAppPausePaused = false;

        UploadHistoryToZero();
    }

    #endregion

    #region SYSTEM FUNCTION

    private void Update()
    {
        // The player is driven once per frame from here.
        currentPlayer.Breathe();
    }

    private void OnEnable()
    {
        // Forwards the component lifecycle to the player.
        currentPlayer.OnEnable();
    }

    private void OnDisable()
    {
        currentPlayer.OnDisable();
    }

    #endregion

    #region VIDEO FUNCTION

    /// <summary>
    /// 退出VideoPanel並結束播放 上傳離開時間
    /// </summary>
    public void ExitPlayerAndUpload()
    {
        Debug.Log("清除弹幕 删除历史");
        SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel).ClearAllVideoBarrage();

        SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel).ClearAllVideoBarrage();

        // Ids other than the local and cache markers are server videos, saved both remotely and
        // via saveMoviePositionNet; HandRequestPlay maps these same markers to
        // HandIslocalEnum.Local.
        if (this.videoVO != null && this.videoVO.id != "本地" && this.videoVO.id != "缓存")
        {
            // A Length of -1 skips saving entirely.
            if (currentPlayer.Length != -1)
            {
                // Less than 5000 ms left counts as finished and is saved as 0. Length 600000 with
                // Time 597000 leaves 3000, so 0 is saved. Time 300000 uploads 600 and 300 seconds
                // and stores 300000 ms.
                if (currentPlayer.Length - currentPlayer.Time > 5000)
                {
                        SingletonManager<NetworkManager>.Instance.uploadHistory(videoVO.id,
                            (currentPlayer.Length / 1000).ToString(),
                            (currentPlayer.Time / 1000).ToString(),
                            null,
                            () =>
                            {
                                Debug.LogError("上传历史记录失败");
                            });
                        Debug.Log("SavePlayerTime : " + (int)currentPlayer.Time);
                        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.saveMoviePositionNet((int)currentPlayer.Time, this.videoVO);

                }
                else
                {
                    SingletonManager<NetworkManager>.Instance.uploadHistory(videoVO.id,
                        (currentPlayer.Length / 1000).ToString(),
                        0.ToString(),
                        null,
                        () =>
                        {
                            Debug.LogError("上传历史记录失败");
                        });
                    Debug.Log("SavePlayerTime : 0");

                    SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.saveMoviePositionNet(0, this.videoVO);
                }
            }
        }
        else if (this.videoVO != null && currentPlayer.Length != -1)
        {
            if (currentPlayer.Length - currentPlayer.Time > 5000)
            {
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.saveMoviePositionLoc((int)currentPlayer.Time, this.videoVO);

            }
            else
            {
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.saveMoviePositionLoc(0, this.videoVO);
            }
        }

        // Stop runs in every case, even with a null videoVO, so the player halts and a valid
        // position is kept in lastVideoTime.
        Stop();

    }

    /// <summary>
    /// 影片播放結束時將歷史紀錄歸零
    /// </summary>
    public void UploadHistoryToZero()
    {
            // Uses the same split as ExitPlayerAndUpload: server videos upload 0 and clear the
            // network-side position, local ones clear only the local one, and a null videoVO does
            // nothing.
            if (this.videoVO != null && this.videoVO.id != "本地" && this.videoVO.id != "缓存")
            {
                SingletonManager<NetworkManager>.Instance.uploadHistory(videoVO.id,
                    (currentPlayer.Length / 1000).ToString(),
                    0.ToString(),
                    null,
                    () => {
                        Debug.LogError("上传历史记录失败");
                    });
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.saveMoviePositionNet(0, this.videoVO);

            }
            else if (this.videoVO != null)
            {
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.saveMoviePositionLoc(0, this.videoVO);

            }
    }

    /// <summary>
    /// 請求播影片
    /// </summary>
    /// <param name="_vo"></param>
    /// <param name="isImmediate"></param>
    public void RequestPlay(VideoVo _vo, bool isImmediate)
    {
       
        // Immediate requests skip the network check later in Play(string).
        isNeedToCheckNetwork = !isImmediate;

        if (!isImmediate)
        {
            SingletonManager<PanelManager>.Instance.ShowPanel(PanelType.VideoPanel, false);
        }
        else
        {
            SingletonManager<PanelManager>.Instance.ShowPanelImmediate(PanelType.VideoPanel, false);
        }

        VideoPanel videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
        videoPanel.setMode(_vo);
        videoPanel.setUI(_vo);
        videoPanel.setQualityAble(QualityEnablelEnum.Disable);

        Debug.Log("加载新影片 清除已有弹幕");

        // Both panels and the queue are cleared so comments from the previous video do not carry
        // over.
        SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel).ClearAllVideoBarrage();
        SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel).ClearAllVideoBarrage();
        BarrageController.Instance.ClearBarrageQueue();

        videoPanel.currentBarrageEnum = VideoBarrageEnum.Show;
        videoPanel.setBarrage(videoPanel.currentBarrageEnum, true);

        // Stop must run before the resets below: it may write the old video's position into
        // lastVideoTime, which is then cleared.
        Stop();
        isVideoReady = false;
        splastVideoTime = 0;
        lastVideoTime = 0;
        isAppPausePaused = false;
        currentVideoUrl = string.Empty;
        isNewVideo = true;
        videoVO = _vo;

        if (videoVO != null)
        {
            // Local and cached files play straight from videoVO.url with their locally saved
            // millisecond position; without a url they fall through to the server request.
            if (videoVO.id == "本地" || videoVO.id == "缓存")
            {
                if (!string.IsNullOrEmpty(videoVO.url))
                {
                    Play(videoVO.url);
                    // Assigned after Play(url); __onPrepare is where it is read.
                    splastVideoTime = SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getMoviePositionLoc(videoVO);
                    return;
                }
            }
        }

        if (videoVO != null)
        {
            // Server history with a nonzero total wins. If either string is empty, the saved
            // network position is used. A total of 0 leaves playback starting at 0. float.Parse
            // throws on text that is not a number.
            if (!string.IsNullOrEmpty(videoVO.currentTime) && !string.IsNullOrEmpty(videoVO.totalTime))
            {
                if (float.Parse(videoVO.totalTime) != 0) //库里的总长度不为0时
                {
                    // The server's current time is in seconds (uploaded as Time / 1000); it is
                    // rounded up and stored in ms, as __onPrepare divides it by Length in ms.
                    splastVideoTime = Mathf.CeilToInt(float.Parse(videoVO.currentTime)) * 1000;
                    Debug.Log("==================== Continue Play" + lastVideoTime.ToString() + "====================");
                }
            }
            else
            {
                splastVideoTime = SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getMoviePositionNet(videoVO);
            }

            Debug.Log("==================== Call startPlayMovie === id : " + this.videoVO.id + " is3D : " + this.videoVO.is3D + " isOver :" + this.videoVO.isOver + " type : " + this.videoVO.type + " videoName : " + this.videoVO.videoName + "====================");

                SingletonManager<VELTATIAManager>.Instance.currentMovieId = this.videoVO.id;

                // Started by name so that StopCoroutine with the same name can cancel a request
                // still waiting on the ad.
                StopCoroutine("PlayMovieCoroutine");
                StartCoroutine("PlayMovieCoroutine");

                // The play count is uploaded independently of the URL request.
                SingletonManager<NetworkManager>.Instance.uploadPlayCount(this.videoVO.id, (s, d) =>
                {
                    Debug.Log("上传次数id : " + d);
                }, () =>
                {
                    Debug.Log("上传次数失败");
                });

                // The movie name is reported only for non-immediate requests.
                if (!isImmediate)
                {
                    SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengMovieName(this.videoVO.videoName);
                }
        }
    }

    /// <summary>
    /// 等待手持廣告Loading完成
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitADCoroutine()
    {
        // The ad stays up for a fixed three seconds whatever the load event reports; then it is
        // hidden and the handler added here is removed.
        isADLoaded = false;
        SingletonManager<ADManager>.Instance.AD_PlayerFront3D.GetComponent<weltaRex.ExpandADController>().ADLoaded += ADLoadComplete;
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentADEnvironment.showPlayerFrontAD();
        yield return waitThreeSeconds;
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentADEnvironment.hidePlayerFrontAD();
        SingletonManager<ADManager>.Instance.AD_PlayerFront3D.GetComponent<weltaRex.ExpandADController>().ADLoaded -= ADLoadComplete;

    }

    private bool isADLoaded = false;
    /// <summary>
    /// Handler attached to the ad controller during WaitADCoroutine; it records that the ad
    /// reported loading.
    /// </summary>
    private void ADLoadComplete()
    {
        Debug.Log("PlayerFront3D AD load");
        isADLoaded = true;
    }

    /// <summary>
    /// 请求播放影片
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayMovieCoroutine()
    {
        // Unfinished videos (isOver not "1") show the front ad first when either ad setting equals
        // 7. Either way the URL result goes to videoPanel.SendPlayerURL.
        VideoPanel videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);

        if (this.videoVO.isOver != "1")
        {
            if (SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getViveAD("videoChipPic") == 7
                || SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getViveAD("videoChipMode") == 7)
            {
                yield return WaitADCoroutine();
                SingletonManager<NetworkManager>.Instance.startPlayMovie(this.videoVO.id, this.videoVO.is3D, "0", this.videoVO.isOver, this.videoVO.pptvId, this.videoVO.type, this.videoVO.videoName, videoPanel.SendPlayerURL,
                () =>
                {
                    Debug.Log("请求播放影片出错");
                });

                // Prevents the request from being sent a second time below.
                yield break;

            }

        }

        SingletonManager<NetworkManager>.Instance.startPlayMovie(this.videoVO.id, this.videoVO.is3D, "0", this.videoVO.isOver, this.videoVO.pptvId, this.videoVO.type, this.videoVO.videoName, videoPanel.SendPlayerURL,
            () =>
            {
                Debug.Log("请求播放影片出错");
            });

    }

    /// <summary>
    /// Hand-mode counterpart of RequestPlay. It shows HandPanel, always checks the network before
    /// playing, sets the local or network layer state, and sends the URL request at once, with no
    /// ad coroutine and no name report.
    /// </summary>
    public void HandRequestPlay(VideoVo _vo)
    {
        
        isNeedToCheckNetwork = true;

        SingletonManager<PanelManager>.Instance.ShowPanelImmediate(PanelType.HandPanel, false);
        VideoPanel videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
        videoPanel.setMode(_vo);
        videoPanel.setUI(_vo);
        HandIslocalLayer.Instance.ChangeState(_vo.id == "本地" || _vo.id == "缓存" ? HandIslocalEnum.Local : HandIslocalEnum.Network);
        videoPanel.setQualityAble(QualityEnablelEnum.Disable);

        Debug.Log("加载新影片 清除已有弹幕");

        SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel).ClearAllVideoBarrage();
        SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel).ClearAllVideoBarrage();
        BarrageController.Instance.ClearBarrageQueue();

        videoPanel.currentBarrageEnum = VideoBarrageEnum.Show;
        videoPanel.setBarrage(videoPanel.currentBarrageEnum, true);

        Debug.Log("__onHandRequestPlay");

        // As in RequestPlay, Stop runs before the resets so any old position it saves is cleared.
        Stop();
        isVideoReady = false;
        splastVideoTime = 0;
        lastVideoTime = 0;
        currentVideoUrl = string.Empty;
        isAppPausePaused = false;
        isNewVideo = true;
        videoVO = _vo;

        if (videoVO != null)
        {
            if (videoVO.id == "本地" || videoVO.id == "缓存")
            {
                if (!string.IsNullOrEmpty(videoVO.url))
                {
                    Play(videoVO.url);
                    splastVideoTime = SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getMoviePositionLoc(videoVO);
                    return;
                }
            }
        }

        if (videoVO != null)
        {
            if (!string.IsNullOrEmpty(videoVO.currentTime) && !string.IsNullOrEmpty(videoVO.totalTime))
            {
                if (float.Parse(videoVO.totalTime) != 0) //库里的总长度不为0时
                {
                    // Unlike RequestPlay, the server resume point is stored as a fraction:
                    // currentTime 30 and totalTime 120 give 0.25, which __onPrepare seeks to
                    // directly.
                    lastVideoTime = float.Parse(videoVO.currentTime) / float.Parse(videoVO.totalTime);
                    Debug.Log("==================== Continue Play" + lastVideoTime.ToString() + "====================");
                }
            }
            else
            {
                splastVideoTime = SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getMoviePositionNet(videoVO);
            }

            Debug.Log("==================== Call startPlayMovie === id : " + this.videoVO.id + " is3D : " + this.videoVO.is3D + " isOver :" + this.videoVO.isOver + " type : " + this.videoVO.type + " videoName : " + this.videoVO.videoName + "====================");

            SingletonManager<VELTATIAManager>.Instance.currentMovieId = this.videoVO.id;

            SingletonManager<NetworkManager>.Instance.startPlayMovie(this.videoVO.id, this.videoVO.is3D, "0", this.videoVO.isOver, this.videoVO.pptvId, this.videoVO.type, this.videoVO.videoName, videoPanel.SendPlayerURL,
                () =>
                {
                    Debug.LogError("请求播放影片出错");
                });

            SingletonManager<NetworkManager>.Instance.uploadPlayCount(this.videoVO.id, (s, d) =>
            {
                Debug.Log("手持上传次数id : " + d);
            }, () =>
            {
                Debug.Log("上传次数失败");
            });
        }
    }


    /// <summary>
    /// 請求播影片
    /// </summary>
    /// <param name="url"></param>
    public void Play(string url)
    {
        Debug.Log("PlayUrl : " + url);

        // An empty url or the "error" text is dropped without changing currentVideoUrl.
        if (string.IsNullOrEmpty(url) || url == "error") return;

        currentVideoUrl = url;

        // Local and cached files skip the network check; Play() still checks the panels.
        if (this.videoVO.id == "本地" || this.videoVO.id == "缓存")
        {
            Play();
            return;
        }

        

        if (!CheckPlayPanelActive()) return;

        

        Debug.Log("isNeedToCheckNetwork : " + isNeedToCheckNetwork);
        if (isNeedToCheckNetwork)
        {
            if (SingletonManager<VELTATIAManager>.Instance.CheckNetWork())
            {
                Play();
            }
        }
        else
        {
            Play();
        }
    }

    /// <summary>
    /// Starts or resumes currentVideoUrl. With no usable URL, it falls back to a fresh request in
    /// hand or VR mode, which resets state and asks for the URL again.
    /// </summary>
    public void Play()
    {
        if (!CheckPlayPanelActive()) return;

        if (string.IsNullOrEmpty(currentVideoUrl) || currentVideoUrl == "error")
        {
            if (HandVRLayer.Instance.GetState() == HandVREnum.Hand)
            {
                HandRequestPlay(this.videoVO);
            }
            else
            {
                RequestPlay(this.videoVO, false);
            }

            return;
        }


        if (!isPlaying)
        {
            isPlaying = true;
        }


        // Server videos are stopped when newWifiType is 0 or less, and isPlaying stays true.
        if (this.videoVO.id != "本地" && this.videoVO.id != "缓存" && SingletonManager<VELTATIAManager>.Instance.newWifiType <= 0)
        {
            currentPlayer.Stop();
            return;
        }

        Debug.Log("********** isEnterAgain : " + isEnterAgain.ToString() + " lastVideoTime : " + lastVideoTime.ToString() + " isApplicationPause : " + isApplicationPause.ToString());

        // Any of these conditions means the URL is loaded again, so __onPrepare runs and seeks to
        // the saved point; otherwise the paused stream resumes in place.
        if (isEnterAgain || lastVideoTime == 0 || isApplicationPause || isNewVideo)
        {
            isEnterAgain = false;
            isVideoReady = false;
            isEnd = false;
            isNewVideo = false;
            if (isNewVideo)
            {
                lastVideoTime = 0;
            }
            currentPlayer.Play(currentVideoUrl);
        }
        else
        {
            Debug.Log("********** play **********");
            currentPlayer.Play();
        }



    }

    /// <summary>
    /// Swaps the stream URL mid-playback, keeping the position and rebuilding the barrage.
    /// </summary>
    public void ChangeURL(string url)
    {
        currentVideoUrl = url;

        if (!CheckPlayPanelActive()) return;

        if (!isPlaying)
        {
            isPlaying = true;
        }
        float currentSeekValue = currentPlayer.Position;

        // Only a change flagged by isChangeVideoUrl saves the position, with the same 1, 0 and -1
        // filter as __onPause.
        if (currentSeekValue < 1f && currentSeekValue != 0f && currentSeekValue != -1f && isChangeVideoUrl)
        {
            this.lastVideoTime = currentSeekValue;
        }

        if (this.videoVO.id != "本地" && this.videoVO.id != "缓存" && SingletonManager<VELTATIAManager>.Instance.newWifiType <= 0)
        {
            currentPlayer.Stop();
            return;
        }

        // The barrage is rebuilt at the current time in milliseconds, but only while the old
        // stream is ready.
        if (isVideoReady)
        {
            Debug.Log("重装弹幕");
            CaculateBarrageQueue(currentPlayer.Time);
        }

        isVideoReady = false;
        isEnd = false;

        // A flagged URL change reloads without the network check.
        if (isNeedToCheckNetwork && !isChangeVideoUrl)
        {
            if (SingletonManager<VELTATIAManager>.Instance.CheckNetWork())
            {
                currentPlayer.Play(currentVideoUrl);
            }
        }
        else
        {
            currentPlayer.Play(currentVideoUrl);
        }
        isChangeVideoUrl = false;
    }

    /// <summary>
    /// 暫停影片
    /// </summary>
    public void Pause()
    {
        // Without an active play panel, isPlaying is left unchanged.
        if (!CheckPlayPanelActive()) return;

            isPlaying = false;

        currentPlayer.Pause();


    }

    /// <summary>
    /// 停止影片
    /// </summary>
    public void Stop()
    {
        isVideoReady = false;

        // The position is kept only once a requested seek has been reached, so stopping mid-seek
        // does not replace the target.
        float currentSeekValue = currentPlayer.Position;

        if (currentSeekValue < 1f && currentSeekValue != 0f && currentSeekValue != -1f && isSetSeekValueSuccess)
        {
            this.lastVideoTime = currentSeekValue;
        }

        currentPlayer.Stop();

        // Stays muted until the next prepare restores volume 100.
        currentPlayer.Volume = 0;
    }

    /// <summary>
    /// 快轉到指定時間
    /// </summary>
    /// <param name="value"></param>
    public void SetSeekBarValue(float value)
    {
        // Play() may reload the URL first. The value is stored regardless, so a seek arriving
        // before prepare is applied by __onPrepare.
        if (!isPlaying) Play();

        this.lastVideoTime = value;
        if (isVideoReady)
        {

            Debug.Log("快进 ： " + value);
            currentPlayer.Seek(value);
            // value is a fraction: Length 120000 ms with value 0.25 clips the barrage at 30000 ms.
            CaculateBarrageQueue((long)(currentPlayer.Length * value));
        }
    }

    public bool CheckPlayPanelActive()
    {
        // Play, ChangeURL, Pause and OnApplicationPause return early when this is false.
        return SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel).gameObject.activeSelf || SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel).gameObject.activeSelf;
    }

    #endregion

    #region LOGIC FUNCTION

    /// <summary>
    /// Formats milliseconds as HH:MM:SS, or MM:SS when under an hour: 3725000 gives 01:02:05, and
    /// 125000 gives 02:05.
    /// </summary>
    public StringBuilder CaclulateTimeStr(long value)
    {
        StringBuilder stringBuilder;

        if ((int)value / 3600000 > 0)
        {
            stringBuilder = new StringBuilder(((int)value / 3600000).ToString("00"));
            stringBuilder.Append(":");
            stringBuilder.Append(((int)value % 3600000 / 60000).ToString("00"));
        }
        else
        {
            stringBuilder = new StringBuilder(((int)value / 60000).ToString("00"));
        }

        stringBuilder.Append(":");
        stringBuilder.Append(((int)value % 60000 / 1000).ToString("00"));


        return stringBuilder;
    }

    private void CaculateBarrageQueue(long time)
    {
        // Reloads the full barrage list, then drops entries before time in milliseconds.
        BarrageController.Instance.ReloadQueue();

        BarrageController.Instance.ClipQueue(time);
    }

    /// <summary>
    /// Lets only the first background callback act until a return to foreground resets it.
    /// </summary>
    private bool checkPause = true;
    /// <summary>
    /// Unity calls this with true when the app goes to background and false when it returns.
    /// </summary>
    public void OnApplicationPause(bool isPause)
    {
        if (!CheckPlayPanelActive()) return;

        if (!isPause)
        {
            this.checkPause = true;

            // On return, playback restarts unless the video ended or a notice panel exists.
            if (!isEnd && !SingletonManager<PanelManager>.Instance.CheckExist(PanelType.NoticePanel))
            {
                Play();
            }
        }
        else
        {
            if (!this.checkPause) return;
            this.checkPause = false;

            isApplicationPause = true;

            if (!isEnd)
            {
                // A paused, ready video is paused again after reload; a playing, ready one saves
                // its position.
                if (!isPlaying && isVideoReady)
                {
                    isAppPausePaused = true;
                }
                else if (isPlaying && isVideoReady)
                {
                    isAppPausePaused = false;
                    float currentSeekValue = currentPlayer.Position;
                    Debug.Log("***** PausedCurrentSeekValue : " + currentSeekValue);

                    if (currentSeekValue < 1f && currentSeekValue != 0f && currentSeekValue != -1f)
                    {
                        this.lastVideoTime = currentSeekValue;

                    }
                  
                }

                // The player is stopped on each background while unfinished; the next Play()
                // reloads because isApplicationPause is set.
                Stop();
            }
        }
    }

    #endregion
}
