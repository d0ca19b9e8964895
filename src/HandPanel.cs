/*
 * Runs the video playback screen shown with VR mode off. On entry it turns off stereo rendering,
 * switches to portrait, swaps input modules and subscribes UI and player events. On exit it
 * reverses those settings, unsubscribes and sends the watch time. Player callbacks store progress
 * in fields, and Update copies them into the slider and labels each frame, showing the drag value
 * while the seek slider is held. Menu behaviour lives in several state layers whose current states
 * are replaced through ChangeState and ticked in Update. Button handlers make reporting calls
 * through CurrentDataEnvironment, then change state or drive VideoManager.
 */
using DG.Tweening;
using Libs.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;


public class HandPanel : BasePanel
{
    public VideoPanel videoPanel;
    public VideoInfobarPanel videoInfobarPanel;
    public RectTransform downInfobarContainer;
    public CanvasGroup handCanvasGroup;
    public RectTransform rewardBtnLayout;
    public GvrHead gvrHead;

    //大菜单
    public GameObject hideUIBtn;
    public GameObject showUIBtn;
    public GameObject writeBarrageHideKeyboardBtn;
    /// <summary>
    /// Cached and reused by SliderUpDelay, so a release of the seek slider does not allocate a new
    /// wait object each time.
    /// </summary>
    private WaitForSeconds waitHalfSecond = new WaitForSeconds(0.5f);

    //大菜单状态机
    public BaseHandQualityState currentQualityState;
    /// <summary>
    /// These fields hold the state objects returned by the latest ChangeState call on each layer.
    /// Update calls OnStateBreathe on the quality, panel, write-barrage and VR states, so Reset
    /// must set them before the first frame. The follow state is not ticked.
    /// </summary>
    public BaseHandPanelState currentHandPanelState;
    public BaseHandWriteBarrageState currentHandWriteBarrageState;
    public BaseHandVRState currentHandVRState;
    public BaseHandFollowState currentHandFollowState;

    public StandaloneInputModule standAloneInputModule;
    public GvrPointerInputModule gvrPointerInputModule;
    public Transform handCanvas;
    [HideInInspector]
    public Quaternion headOffset = Quaternion.Euler(0, 0, 0);
    public Transform head;
    public Transform cameraMain;
    public Transform panoDeviation;

    //视频状态
    public AbstractPlayer currentPlayer;

    public Slider timeSlider;
    public Slider inputSlider;
    public Text currentTime;
    public Text totalTime;
    /// <summary>
    /// While true, Update shows the seek slider's own value and the time under it instead of
    /// playback progress. It is set on press and cleared half a second after release.
    /// </summary>
    [HideInInspector]
    public bool isEnterInputSlider = false;
    public Button hideMoreVideo;
    public Button moreVideo;
    public RectTransform moreVideoContainerRect;
    public CanvasGroup moreVideoContainerCanvasGroup;
    public MoreVideonContainer moreVideoContainer;
    public CanvasGroup rewardPanel;
    public Button replay;
    public Button reward;
    public RawImage headImg;
    public Button followBtn;
    public RectTransform followRect;
    public HandFollowContainer handFollowContainer;
    public Text rewardText;
    public CanvasGroup infoBarCanvasGroup;
    public Button back;
    public Button showBarrage;
    public Button hideBarrage;
    public Transform BarrageContainer;
    public CanvasGroup BarrageContainerCanvasGroup;
    public Button writeBarrage;
    public MyDrag inputField;
    public RectTransform barrageInputBG;
    public Text barrageInputText;
    public Transform headOffsetTrans;
    public Button pause;
    public Button play;
    public Button VRbtn;
    public Button share;
    public Button Recenter;
    public bool isRecenterDelay = false;
    public Button quality;
    public Text highQualityText;
    public Text originalQualityText;
    public Button hideQuality;
    public Text hideHighQualityText;
    public Text hideOriginalQualityText;
    public GameObject qualityContainer;
    public Button highQulity;
    public Button originalQuality;
    public Button writeBarrageGuid;
    public CanvasGroup handNoticeContainer;
    // fields
    private int watchSeconds;

    /// <summary>
    /// The current and total strings are written by __onTimeChange and seekSb by Update. Update
    /// then copies them into the time labels.
    /// </summary>
    public StringBuilder currentSb = new StringBuilder();
    public StringBuilder totalSb = new StringBuilder();
    public StringBuilder seekSb = new StringBuilder();
    /// <summary>
    /// Playback position clamped to 0..1. Update applies it to timeSlider only while the seek
    /// slider is not being dragged.
    /// </summary>
    public float seekValue;
    /// <summary>
    /// Last state seen by __onNetworkChange. NoNetworkDelay reads it after its wait to decide
    /// whether the drop still holds.
    /// </summary>
    VELTATIAManager.NetworkState cacheNetworkState = VELTATIAManager.NetworkState.None;
    /// <summary>
    /// 弹幕终点
    /// </summary>
    private Vector3 end = Vector3.zero;

    /// <summary>
    /// Prepares the panel for playback with VR mode off. Setup is split into guide, camera,
    /// orientation, input, event and timer steps.
    /// </summary>
    public override void OnEnter()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key. The write-barrage guide therefore shows
        // only on the first entry ever, and the key is then set to 1.
        if (PlayerPrefs.GetInt("WriteBarrageGuid") == 0)
        {
            PlayerPrefs.SetInt("WriteBarrageGuid", 1);
            writeBarrageGuid.gameObject.EMSetActive(true);
        }
        else
        {
            writeBarrageGuid.gameObject.EMSetActive(false);
        }

        SingletonManager<UIManager>.Instance.isShowCursor = false;


        //关闭插件
        GvrViewer.Instance.StereoScreenScale = 0;
        // StereoScreenScale is set to 0 and then pushed to the stereo controller before the field
        // of view changes. OnExit restores 1.6 and 60 the same way.
        Camera.main.GetComponent<StereoController>().UpdateStereoValues();
        Camera.main.fieldOfView = 100;

        GvrViewer.Instance.VRModeEnabled = false;

        // 横竖屏
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(SingletonManager<LCCoroutineManager>.Instance.ChangeOri(ScreenOrientation.Portrait));
        // XOR flips bit 8 of the mask: a mask with that bit set loses it, and one without gains
        // it. OnExit flips it again, so entry and exit must stay paired for the mask to return to
        // its earlier value.
        Camera.main.cullingMask = Camera.main.cullingMask ^ (1 << 8);
        this.gameObject.EMSetActive(true);

        // 显示菜单相关
        standAloneInputModule.EMSetEnable(true);
        // The standalone module handles input on this screen while the pointer module is off.
        // OnExit swaps them back.
        gvrPointerInputModule.EMSetEnable(false);

        // Home skybox exposure drops to 0 here and returns to 1 in OnExit.
        SingletonManager<VeltaTiaResourceManager>.Instance.skyboxHome.SetFloat("_Exposure", 0);

        // 手机信息面板
        SingletonManager<PanelManager>.Instance.GetPanel<PhoneInfoPanel>(PanelType.PhoneInfoPanel).gameObject.EMSetActive(false);

        // These subscribe to currentPlayer, so SetDefault must already have cached a player.
        // OnExit removes the same handlers through RemovePlayerEvent.
        SingletonManager<VideoManager>.Instance.AddPlayerEvent();
        AddEvent();
        AddPlayerEvent();

        // Reset puts every menu layer back at its start state. RecenterDelay then enters the Hand
        // VR state again after half a second.
        Reset();

        StartCoroutine(RecenterDelay());

        //通知界面切换
        HandPanel handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);
        VideoPanel videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
        videoPanel.vrNoticeContainer.alpha = 0;
        videoPanel.vrNoticeContainer.blocksRaycasts = false;
        handPanel.handNoticeContainer.alpha = 1;
        handPanel.handNoticeContainer.blocksRaycasts = true;

        // The timer reports elapsed seconds to OnTimeTick, which keeps the latest count for OnExit
        // to send.
        TimerUtil.InitTimer(1000);
        TimerUtil.StartTimer();
        watchSeconds = 0;
        TimerUtil.timeTick += OnTimeTick;
    }

    void OnTimeTick(int seconds)
    {
        // The count is assigned, not added, so watchSeconds holds the timer's latest total.
        watchSeconds = seconds;
    }

    //待机一段时间后再切，防止过渡问题
    IEnumerator RecenterDelay()
    {
        yield return new WaitForSeconds(0.5f);
        // OnEnter has already run Reset before this, so the Hand state is entered a second time
        // once the wait ends.
        currentHandVRState = HandVRLayer.Instance.ChangeState(HandVREnum.Hand);
    }

    public override void OnEnterImmediate()
    {
        OnEnter();
    }

    /// <summary>
    /// Reverses OnEnter in the same groups: camera and stereo settings, layer 8, input modules,
    /// skybox exposure, phone info panel and event subscriptions.
    /// </summary>
    public override void OnExit()
    {
        // 关闭插件
        GvrViewer.Instance.StereoScreenScale = 1.6f;
        Camera.main.GetComponent<StereoController>().UpdateStereoValues();
        Camera.main.fieldOfView = 60;
        Camera.main.cullingMask = Camera.main.cullingMask ^ (1 << 8);
        this.gameObject.EMSetActive(false);

        // __onVRBtnClick clears needStopVideo during its panel switch. If this runs then, the
        // player is left running instead of being exited and uploaded.
        if (videoInfobarPanel.needStopVideo)
        {
            SingletonManager<VideoManager>.Instance.ExitPlayerAndUpload();
        }

        // 关闭菜单显示
        standAloneInputModule.EMSetEnable(false);
        gvrPointerInputModule.EMSetEnable(true);

        SingletonManager<VeltaTiaResourceManager>.Instance.skyboxHome.SetFloat("_Exposure", 1f);

        // 手机信息面板
        SingletonManager<PanelManager>.Instance.GetPanel<PhoneInfoPanel>(PanelType.PhoneInfoPanel).gameObject.EMSetActive(true);

        SingletonManager<VideoManager>.Instance.RemovePlayerEvent();
        RemoveEvent();
        RemovePlayerEvent();

        Reset();

        // Watch time is sent before the timer is stopped and destroyed, using the last value
        // OnTimeTick stored.
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UnitySendWatchDuration(watchSeconds);
        TimerUtil.StopTimer();
        TimerUtil.DestroyTimer();
    }

    public override void OnExitImmediate()
    {
        OnExit();
    }

    /// <summary>
    /// Starts the panel hidden and caches VideoManager's current player. AddPlayerEvent,
    /// RemovePlayerEvent, __onTimeChange and Update all read currentPlayer, so this must run before
    /// them.
    /// </summary>
    public override void SetDefault()
    {
        gameObject.EMSetActive(false);
        hideMoreVideo.gameObject.EMSetActive(false);
        //检测视频播放器
        currentPlayer = SingletonManager<VideoManager>.Instance.currentPlayer;
    }


    /// <summary>
    /// Called from OnEnter, OnExit and replay. It reinitialises the video panel with no play mode
    /// and moves each menu layer to its start state, keeping the returned state objects. The
    /// infobar goes to Notready only when needStopVideo is set.
    /// </summary>
    public void Reset()
    {
        //视频状态
        videoPanel.Init();
        videoPanel.setVideoMode(VideoPlayModeEnum.None);
        //大菜单状态
        currentQualityState = HandQualityLayer.Instance.ChangeState(HandQualityEnum.Selected);
        currentHandPanelState = HandPanelLayer.Instance.ChangeState(HandPanelStateEnum.PlayVideo);
        currentHandWriteBarrageState = HandWriteBarrageLayer.Instance.ChangeState(HandWriteBarrageEnum.Normal);
        currentHandVRState = HandVRLayer.Instance.ChangeState(HandVREnum.Hand);
        isEnterInputSlider = false;
        if (videoInfobarPanel.needStopVideo)
        {
            videoInfobarPanel.currentVideoPlayerInfobarState = VideoPlayerInfobarLayer.Instance.ChangeState(VideoPlayerInfobarEnum.Notready);
        }
    }

    //播放器事件
    private void AddPlayerEvent()
    {
        // Each handler added here is removed in RemovePlayerEvent. The pairing keeps repeated
        // entries from stacking duplicate subscriptions on the same player.
        currentPlayer.OnPrepare += __onPrepare;
        currentPlayer.OnPlaying += __onPlaying;
        currentPlayer.OnBuffering += __onBuffering;
        currentPlayer.OnEnd += __onEnd;
        currentPlayer.OnTimeChange += __onTimeChange;
    }

    private void RemovePlayerEvent()
    {
        currentPlayer.OnPrepare -= __onPrepare;
        currentPlayer.OnPlaying -= __onPlaying;
        currentPlayer.OnBuffering -= __onBuffering;
        currentPlayer.OnEnd -= __onEnd;
        currentPlayer.OnTimeChange -= __onTimeChange;
    }

    //大菜单按钮事件
    private void AddEvent()
    {
        // Every listener here has a matching removal in RemoveEvent. That includes the notice
        // panel buttons and the network event, which belong to other objects and would keep firing
        // after exit if left attached.
        back.onClick.AddListener(__onBackBtnClick);

        quality.onClick.AddListener(__onQualityBtnClick);
        highQulity.onClick.AddListener(__onHighQualityBtnClick);
        originalQuality.onClick.AddListener(__onOriginalQualityBtnClick);
        hideQuality.onClick.AddListener(__onHideQualityBtnClick);

        Recenter.onClick.AddListener(__onRecenterBtnClick);
        showBarrage.onClick.AddListener(__onShowBarrageBtnClick);
        hideBarrage.onClick.AddListener(__onHideBarrageBtnClick);
        writeBarrage.onClick.AddListener(__onWriteBarrageBtnClick);
        pause.onClick.AddListener(__onPauseBtnClick);
        play.onClick.AddListener(__onPlayBtnClick);

        inputSlider.onValueChanged.AddListener(__onTimeSliderValueChange);
        // Press and release on the seek slider arrive through EventTriggerListener, separate from
        // onValueChanged. The release handler is what actually seeks.
        EventTriggerListener.Get(inputSlider.gameObject).onDown += __onDownInputSlider;
        EventTriggerListener.Get(inputSlider.gameObject).onUp += __onUpInputSlider;
        VRbtn.onClick.AddListener(__onVRBtnClick);
        share.onClick.AddListener(__onShareBtnClick);

        showUIBtn.GetComponent<TapTest>().onTap += __onShowUIBtnTap;
        hideUIBtn.GetComponent<TapTest>().onTap += __onHideUIBtnTap;

        inputField.onTap += __onBarrageTap;
        writeBarrageHideKeyboardBtn.GetComponent<TapTest>().onTap += __onWriteBarrageHideKeyboardBtnClick;

        moreVideo.onClick.AddListener(__onMoreVideoBtnClick);
        hideMoreVideo.onClick.AddListener(__onHideMoreVideoClick);

        replay.onClick.AddListener(__onPlayAgainBtnClick);
        reward.onClick.AddListener(__onRewardBtnClick);

        followBtn.onClick.AddListener(__onFollowBtnClick);
        headImg.GetComponent<Button>().onClick.AddListener(__onHeadImgClick);
        SingletonManager<VELTATIAManager>.Instance.OnNetworkChange += __onNetworkChange;

        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).twoDGoon.onClick.AddListener(__onNoticeGoonBtnClick);
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).twoDBack.onClick.AddListener(__onNoticeBackBtnClick);

        writeBarrageGuid.onClick.AddListener(__onWriteBarrageGuidBtnClick);
    }

    private void RemoveEvent()
    {
        back.onClick.RemoveListener(__onBackBtnClick);
        quality.onClick.RemoveListener(__onQualityBtnClick);
        highQulity.onClick.RemoveListener(__onHighQualityBtnClick);
        originalQuality.onClick.RemoveListener(__onOriginalQualityBtnClick);
        hideQuality.onClick.RemoveListener(__onHideQualityBtnClick);
        Recenter.onClick.RemoveListener(__onRecenterBtnClick);
        showBarrage.onClick.RemoveListener(__onShowBarrageBtnClick);
        hideBarrage.onClick.RemoveListener(__onHideBarrageBtnClick);
        writeBarrage.onClick.RemoveListener(__onWriteBarrageBtnClick);
        pause.onClick.RemoveListener(__onPauseBtnClick);
        play.onClick.RemoveListener(__onPlayBtnClick);
        inputSlider.onValueChanged.RemoveListener(__onTimeSliderValueChange);
        EventTriggerListener.Get(inputSlider.gameObject).onDown -= __onDownInputSlider;
        EventTriggerListener.Get(inputSlider.gameObject).onUp -= __onUpInputSlider;
        VRbtn.onClick.RemoveListener(__onVRBtnClick);
        share.onClick.RemoveListener(__onShareBtnClick);
        hideUIBtn.GetComponent<TapTest>().onTap -= __onHideUIBtnTap;
        showUIBtn.GetComponent<TapTest>().onTap -= __onShowUIBtnTap;
        inputField.onTap -= __onBarrageTap;
        writeBarrageHideKeyboardBtn.GetComponent<TapTest>().onTap -= __onWriteBarrageHideKeyboardBtnClick;
        moreVideo.onClick.RemoveListener(__onMoreVideoBtnClick);
        hideMoreVideo.onClick.RemoveListener(__onHideMoreVideoClick);
        replay.onClick.RemoveListener(__onPlayAgainBtnClick);
        reward.onClick.RemoveListener(__onRewardBtnClick);
        followBtn.onClick.RemoveListener(__onFollowBtnClick);
        headImg.GetComponent<Button>().onClick.RemoveListener(__onHeadImgClick);
        SingletonManager<VELTATIAManager>.Instance.OnNetworkChange -= __onNetworkChange;

        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).twoDGoon.onClick.RemoveListener(__onNoticeGoonBtnClick);
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).twoDBack.onClick.RemoveListener(__onNoticeBackBtnClick);

        writeBarrageGuid.onClick.RemoveListener(__onWriteBarrageGuidBtnClick);
    }


    //以下为事件响应========================
    private void __onPrepare()
    {
        // Once the player is prepared, the video panel's current mode is applied again.
        videoPanel.setVideoMode(videoPanel.currentVideoMode);
    }

    private void __onPlaying()
    {
        videoPanel.setPlayerInfobarState(VideoPlayerInfobarEnum.Playing);
    }

    private void __onBuffering()
    {
        videoPanel.setPlayerInfobarState(VideoPlayerInfobarEnum.Loading);
    }

    /// <summary>
    /// Drops any barrage being written and hides the keyboard. It opens the more-video list unless
    /// the current video's id is one of the two literal ids checked below. The infobar then shows
    /// End in every case.
    /// </summary>
    private void __onEnd()
    {
        currentHandWriteBarrageState = HandWriteBarrageLayer.Instance.ChangeState(HandWriteBarrageEnum.Normal);
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UnityHideKeyboard(true);

        if(videoInfobarPanel.currentVideo.id != "本地" && videoInfobarPanel.currentVideo.id != "缓存")
        {
            currentHandPanelState = HandPanelLayer.Instance.ChangeState(HandPanelStateEnum.MoreVideo);
        }

        videoPanel.setPlayerInfobarState(VideoPlayerInfobarEnum.End);
    }

    /// <summary>
    /// Public, so Escape in Update and __onNoticeBackBtnClick (through back.onClick) reach the same
    /// path. It reports back, picking the online or cache variant from HandIslocalLayer, then asks
    /// MainManager to quit.
    /// </summary>
    public void __onBackBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaBack();

        if (HandIslocalLayer.Instance.GetState() == HandIslocalEnum.Network)
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandOnlineBack();
        else
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandCacheBack();

        SingletonManager<MainManager>.Instance.Quit(true, true);
    }

    private void __onQualityBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaQuality();
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandQuality();
        // Opening the picker only moves the quality layer to Selecting. The video itself is
        // untouched until High or Original is chosen.
        currentQualityState = HandQualityLayer.Instance.ChangeState(HandQualityEnum.Selecting);
    }

    private void __onHighQualityBtnClick()
    {
        // Choosing a quality sets isChangeVideoUrl before applying it, then closes the picker by
        // returning to Selected.
        SingletonManager<VideoManager>.Instance.isChangeVideoUrl = true;
        videoPanel.setQuality(VideoQualityEnum.High);
        currentQualityState = HandQualityLayer.Instance.ChangeState(HandQualityEnum.Selected);
    }

    private void __onOriginalQualityBtnClick()
    {
        SingletonManager<VideoManager>.Instance.isChangeVideoUrl = true;
        videoPanel.setQuality(VideoQualityEnum.Original);
        currentQualityState = HandQualityLayer.Instance.ChangeState(HandQualityEnum.Selected);
    }

    private void __onHideQualityBtnClick()
    {
        currentQualityState = HandQualityLayer.Instance.ChangeState(HandQualityEnum.Selected);
    }

    private void __onRecenterBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaRecenter();
        if (HandIslocalLayer.Instance.GetState() == HandIslocalEnum.Network)
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandOnlineRecenter();
        else
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandCacheRecenter();

        // Recentering re-enters the Hand VR state, the same state Reset and RecenterDelay use.
        currentHandVRState = HandVRLayer.Instance.ChangeState(HandVREnum.Hand);
    }

    //点击拖拽事件
    void __onTimeSliderValueChange(float value)
    {
    }

    //快进条点击下事件
    void __onDownInputSlider(GameObject go)
    {
        // Stopping by name cancels a pending SliderUpDelay from an earlier release, so a quick
        // second press is not cleared mid-drag. This works only because the coroutine is also
        // started by name.
        StopCoroutine("SliderUpDelay");
        isEnterInputSlider = true;
    }

    //快进条拿起事件
    void __onUpInputSlider(GameObject go)
    {
        // The flag stays true for half a second after release, so for that time Update keeps
        // showing the dragged value rather than seekValue.
        StartCoroutine("SliderUpDelay");
        float value = inputSlider.value;
        // A drag to the very end is sent as 0.99, so the seek never targets the exact end. For
        // example, 1.0 becomes 0.99 while 0.5 passes through unchanged.
        if (value == 1.0f)
        {
            value = 0.99f;
        }

        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaSeek();
        if (HandIslocalLayer.Instance.GetState() == HandIslocalEnum.Network)
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandOnlineSeek();
        else
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandCacheSeek();

        SingletonManager<VideoManager>.Instance.SetSeekBarValue(value);
    }

    IEnumerator SliderUpDelay()
    {
        yield return waitHalfSecond;
        isEnterInputSlider = false;
    }

    private void __onShowBarrageBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaShowBarrage();
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandShowBarrage();
        videoPanel.setBarrage(VideoBarrageEnum.Show, true);
    }

    private void __onHideBarrageBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaHideBarrage();
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandHideBarrage();
        videoPanel.setBarrage(VideoBarrageEnum.Hide, true);
    }

    private void __onWriteBarrageBtnClick()
    {
        Debug.Log(VideoPlayerInfobarLayer.Instance.GetState());

        // Ignored while the infobar is Notready. Otherwise the guide is hidden and GET_LOGIN_INFO
        // is dispatched. The branch then reads UserGlobal.USER_LOGIN as it stands after that
        // dispatch returns: Write state if true, login view if not.
        if(VideoPlayerInfobarLayer.Instance.GetState() != VideoPlayerInfobarEnum.Notready)
        {
            writeBarrageGuid.gameObject.EMSetActive(false);
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaWriteBarrage();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandSendBarrage();
            SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.USER, "GET_LOGIN_INFO", null);
            Debug.Log("弹幕UserID : " + UserGlobal.USER_USERID);
            if (UserGlobal.USER_LOGIN)
            {
                currentHandWriteBarrageState = HandWriteBarrageLayer.Instance.ChangeState(HandWriteBarrageEnum.Write);
            }
            else
            {
                Debug.Log("弹幕未登录");
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.ShowLoginView();
            }
        }
    }

    private void __onPauseBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaPause();
        if (HandIslocalLayer.Instance.GetState() == HandIslocalEnum.Network)
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandOnlinePause();
        else
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandCachePause();
        // The infobar is set to Pause here directly, since the player callbacks in this class only
        // ever report Playing, Loading or End.
        videoPanel.setPlayerInfobarState(VideoPlayerInfobarEnum.Pause);
        SingletonManager<VideoManager>.Instance.Pause();
    }

    private void __onPlayBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaPlay();
        if (HandIslocalLayer.Instance.GetState() == HandIslocalEnum.Network)
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandOnlinePlay();
        else
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandCachePlay();
        // Likewise Playing is set before VideoManager.Play is called, without waiting for
        // __onPlaying.
        videoPanel.setPlayerInfobarState(VideoPlayerInfobarEnum.Playing);
        SingletonManager<VideoManager>.Instance.Play();
    }

    /// <summary>
    /// 点击切换眼镜
    /// </summary>
    private void __onVRBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaHandVR();
        if (HandIslocalLayer.Instance.GetState() == HandIslocalEnum.Network)
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandOnlineVR();
        else
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandCacheVR();
        // needStopVideo is false only across HidePanel and ShowPanel, so an exit run during that
        // switch keeps the player alive. It is set back before the video panel is rebuilt.
        videoInfobarPanel.needStopVideo = false;
        SingletonManager<PanelManager>.Instance.HidePanel(false);
        SingletonManager<PanelManager>.Instance.ShowPanel(PanelType.VideoPanel, false);
        videoInfobarPanel.needStopVideo = true;
        currentHandVRState = HandVRLayer.Instance.ChangeState(HandVREnum.VR);
        // The video panel is rebuilt from the current video and its own stored mode, barrage and
        // infobar states. The recenter button's listener is then invoked directly.
        videoPanel.setMode(videoInfobarPanel.currentVideo);
        videoPanel.setUI(videoInfobarPanel.currentVideo);
        videoPanel.setVideoMode(videoPanel.currentVideoMode);
        videoPanel.setBarrage(videoPanel.currentBarrageEnum, true);
        videoPanel.setPlayerInfobarState(videoPanel.currentPlayerInfobarEnum);
        videoInfobarPanel.recenterBtn.listener.Invoke();
    }

    private void __onShareBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaShare();
        
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandShare();

        // Sharing passes videoInfobarPanel.recommandVO, the same object reward, follow and the
        // head image read.
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.ShareVideo(videoInfobarPanel.recommandVO);
    }

    private void __onHideUIBtnTap()
    {
        // Checks run in order. An open quality picker is closed first. While a barrage is being
        // written the tap is ignored. Otherwise UI hides only from PlayVideo, so a tap in
        // MoreVideo or HideUI changes nothing.
        if(HandQualityLayer.Instance.GetState() == HandQualityEnum.Selecting)
        {
            currentQualityState = HandQualityLayer.Instance.ChangeState(HandQualityEnum.Selected);

        }else if(HandWriteBarrageLayer.Instance.GetState() == HandWriteBarrageEnum.Write)
        {
            return;
        }
        else if (HandPanelLayer.Instance.GetState() == HandPanelStateEnum.PlayVideo)
        {
            currentHandPanelState = HandPanelLayer.Instance.ChangeState(HandPanelStateEnum.HideUI);
        }
    }

    private void __onShowUIBtnTap()
    {
        // Any tap here returns to PlayVideo, whatever the current panel state.
        currentHandPanelState = HandPanelLayer.Instance.ChangeState(HandPanelStateEnum.PlayVideo);
    }

    private void __onWriteBarrageHideKeyboardBtnClick()
    {
        // Only in Write state does this hide the keyboard, passing false where __onEnd and Escape
        // pass true.
        if(HandWriteBarrageLayer.Instance.GetState() == HandWriteBarrageEnum.Write)
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UnityHideKeyboard(false);
        }
        else
        {
            return;
        }
    }

    public void __onKeyboardConfirm()
    {
        // Input equal to the placeholder text counts as empty and just leaves Write state without
        // sending anything.
        if (barrageInputText.text == "点击这里随便说几句吧~")
        {
            currentHandWriteBarrageState = HandWriteBarrageLayer.Instance.ChangeState(HandWriteBarrageEnum.Normal);
            return;
        }

        BarrageVO barrageVO = new BarrageVO();
        // \p{Cs} matches UTF-16 surrogate code units, so characters outside the Basic Multilingual
        // Plane, such as most emoji, are removed from the content.
        barrageVO.barrageContent =  Regex.Replace(barrageInputText.text, @"\p{Cs}", string.Empty);
        // The input box's anchored x and y, each multiplied by handCanvas.localScale.x, are taken
        // as a screen point 1500 units in front of the camera. The resulting world point is then
        // stored in the local space of centerOverRender.
        Vector3 point = Camera.main.ScreenToWorldPoint(new Vector3(
            barrageInputBG.anchoredPosition.x * handCanvas.localScale.x, barrageInputBG.anchoredPosition.y * handCanvas.localScale.x, 1500));
        Debug.Log("弹幕世界坐标：" + point);
        end = point;
        barrageVO.barragePosition = videoPanel.centerOverRender.transform.InverseTransformPoint(point);
        Debug.Log("弹幕局部坐标：" + barrageVO.barragePosition);
        // The barrage is stamped with the player's current Time. It is then shown on this panel
        // and through the video infobar panel, and sent to BarrageController with position,
        // content and time as strings.
        barrageVO.barrageTime = SingletonManager<VideoManager>.Instance.currentPlayer.Time;
        barrageVO.userid = UserGlobal.USER_USERID;
        SingletonManager<LCCoroutineManager>.Instance.LCStartCoroutine(ShowHandBarrage(barrageVO));
        SingletonManager<LCCoroutineManager>.Instance.LCStartCoroutine(videoInfobarPanel.ShowVideoBarrageCoroutine(barrageVO));
        BarrageController.Instance.SetBarrage(videoInfobarPanel.currentVideo.id, barrageVO.barragePosition.x.ToString(), barrageVO.barragePosition.y.ToString(), barrageVO.barragePosition.z.ToString(), barrageVO.barrageContent, barrageVO.barrageTime.ToString(), UserGlobal.USER_USERID, UserGlobal.USER_SESSID);
        currentHandWriteBarrageState = HandWriteBarrageLayer.Instance.ChangeState(HandWriteBarrageEnum.Normal);
    }

    public void __onKeyboardCancel()
    {
        currentHandWriteBarrageState = HandWriteBarrageLayer.Instance.ChangeState(HandWriteBarrageEnum.Normal);
    }

    private void __onBarrageTap()
    {
        //触发写弹幕
        Debug.Log("呼出软键盘");       
        // Tapping the input field opens the soft keyboard through CurrentDataEnvironment.
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UnityShowSoftKeyboard();
    }

    private void __onMoreVideoBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaMoreVideo();
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandMoreVideo();
        currentHandPanelState = HandPanelLayer.Instance.ChangeState(HandPanelStateEnum.MoreVideo);
    }

    private void __onHideMoreVideoClick()
    {
        // Closing the list always returns to PlayVideo.
        currentHandPanelState = HandPanelLayer.Instance.ChangeState(HandPanelStateEnum.PlayVideo);
    }

    private void __onPlayAgainBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaReplay();
        if (HandIslocalLayer.Instance.GetState() == HandIslocalEnum.Network)
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandOnlineReplay();
        else
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengHandCacheReplay();
        // Menus are reset first. The current video is then requested again and the infobar marked
        // Notready, until __onPlaying or __onBuffering change it.
        Reset();
        SingletonManager<VideoManager>.Instance.HandRequestPlay(videoInfobarPanel.currentVideo);
        videoPanel.setPlayerInfobarState(VideoPlayerInfobarEnum.Notready);
    }

    private void __onRewardBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaReward();

        // Same login pattern as writing a barrage: GET_LOGIN_INFO is dispatched, then the reward
        // runs if logged in, otherwise the login view opens.
        SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.USER, "GET_LOGIN_INFO", null);        
        if (UserGlobal.USER_LOGIN == true)
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.Reward(videoInfobarPanel.recommandVO);
        }
        else
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.ShowLoginView();           
        }
    }

    private void __onFollowBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaFollow();
        Debug.Log("关注播、主");

        SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.USER, "GET_LOGIN_INFO", null);
        if (UserGlobal.USER_LOGIN == true)
        {
            // The request reports its outcome only through notices, -3 in the success callback and
            // -4 in the failure one. The follow layer switches to Followed right away, whatever
            // the request later returns.
            SingletonManager<NetworkManager>.Instance.FollowAnchor(UserGlobal.USER_USERID, videoInfobarPanel.recommandVO.anchorid, (jsonTxt, id) =>
            {
                Debug.Log("关注结果 ： " + jsonTxt);
                Debug.Log("关注播、主成功");
                SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(-3);
            }, () =>
            { SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(-4); });
            
            currentHandFollowState = HandFollowLayer.Instance.ChangeState(HandFollowEnum.Followed);
            
        }
        else
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.ShowLoginView();
        }
    }

    private void __onHeadImgClick()
    {
        // The head image opens the uploader view for the same recommandVO used by share and
        // reward.
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaUpmaster();
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UnityNavToUpmaster(videoInfobarPanel.recommandVO);
    }

    private void __onNetworkChange(VELTATIAManager.NetworkState networkState)
    {
        // Unknown and the notice on Wifi apply to every video. The NoNetwork check, the Data pause
        // and the Wifi restart apply only when IsLocalInfobarLayer reports Network.
        cacheNetworkState = networkState;
        switch (networkState)
        {
            case VELTATIAManager.NetworkState.Unknown:
                SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(-1);
                break;
            case VELTATIAManager.NetworkState.NoNetwork:
                if (IsLocalInfobarLayer.Instance.GetState() == IsLocalEnum.Network)
                {
                    // Started on LCCoroutineManager, so the delayed check runs on that object
                    // rather than on this panel's GameObject.
                    SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(NoNetworkDelay());
                }
                break;
            case VELTATIAManager.NetworkState.Data:
                if (IsLocalInfobarLayer.Instance.GetState() == IsLocalEnum.Network)
                {
                    SingletonManager<VideoManager>.Instance.Pause();
                    SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(3);
                }
                break;
            case VELTATIAManager.NetworkState.Wifi:
                SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(2);
                if (IsLocalInfobarLayer.Instance.GetState() == IsLocalEnum.Network && VideoPlayerInfobarLayer.Instance.GetState() != VideoPlayerInfobarEnum.End)
                {
                    // Wifi restart: VideoManager's flags are set, then the player is stopped and
                    // played again rather than just resumed. A video already at End is left alone.
                    SingletonManager<VideoManager>.Instance.isAppPausePaused = false;
                    SingletonManager<VideoManager>.Instance.isEnterAgain = true;
                    SingletonManager<VideoManager>.Instance.Stop();
                    SingletonManager<VideoManager>.Instance.Play();
                }
                break;
        }
    }

    IEnumerator NoNetworkDelay()
    {
        yield return new WaitForSeconds(1f);
        // Shows the notice only if no later change replaced NoNetwork in cacheNetworkState during
        // the one-second wait, so a drop that recovers within it produces none.
        if (cacheNetworkState == VELTATIAManager.NetworkState.NoNetwork)
        {
            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(-1);
        }
    }

    private void __onNoticeGoonBtnClick()
    {
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(2);
        // Continue clears the notice and resumes play only for Network videos whose infobar is not
        // at End.
        if (IsLocalInfobarLayer.Instance.GetState() == IsLocalEnum.Network && VideoPlayerInfobarLayer.Instance.GetState() != VideoPlayerInfobarEnum.End)
        {
            SingletonManager<VideoManager>.Instance.isAppPausePaused = false;
            SingletonManager<VideoManager>.Instance.Play();
        }
    }

    private void __onNoticeBackBtnClick()
    {
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(2);
        // Invoking back.onClick runs the same __onBackBtnClick listener as a tap on the back
        // button.
        back.onClick.Invoke();
    }

    private void __onWriteBarrageGuidBtnClick()
    {
        writeBarrageGuid.gameObject.EMSetActive(false);
    }

    /// <summary>
    /// Only stores values, and Update applies them to the UI. Position is clamped, so -0.2 becomes
    /// 0 and 1.3 becomes 1. The same clamped value and time strings are handed to videoInfobarPanel
    /// as well.
    /// </summary>
    private void __onTimeChange(long time)
    {
        long currentTime = time;
        long totalTime = currentPlayer.Length;
        //慎重计算，进度条可能超过取值范围，长度为-1为未初始化
        seekValue = Mathf.Clamp01(currentPlayer.Position);
        currentSb = SingletonManager<VideoManager>.Instance.CaclulateTimeStr(currentTime);
        totalSb = SingletonManager<VideoManager>.Instance.CaclulateTimeStr(totalTime);

        videoInfobarPanel.seekValue = Mathf.Clamp01(currentPlayer.Position);
        videoInfobarPanel.currentStringBuilder = SingletonManager<VideoManager>.Instance.CaclulateTimeStr(currentTime);
        videoInfobarPanel.totalStringBuilder = SingletonManager<VideoManager>.Instance.CaclulateTimeStr(totalTime);
    }

    void Update()
    {
        // Each frame ticks four menu states, the infobar state and the video panel's barrage, then
        // refreshes the time labels.
        currentQualityState.OnStateBreathe();
        currentHandPanelState.OnStateBreathe();
        currentHandWriteBarrageState.OnStateBreathe();
        currentHandVRState.OnStateBreathe();
        videoInfobarPanel.currentVideoPlayerInfobarState.OnStateBreathe();
        videoPanel.currentBarrage.Breathe();
        long totalTime = currentPlayer.Length;

        //计算seek条下的当前时间
        if (totalTime > 0)
        {
            // The time under the slider is the total scaled by the slider value, truncated by the
            // cast. For example, a total of 200000 and a value of 0.25 give 50000.
            seekSb = SingletonManager<VideoManager>.Instance.CaclulateTimeStr((long)(totalTime * inputSlider.value));
        }

        this.totalTime.text = totalSb.ToString();
        if (!isEnterInputSlider)
        {
            this.timeSlider.value = seekValue;
            this.currentTime.text = currentSb.ToString();
        }
        else
        {
            this.timeSlider.value = this.inputSlider.value;
            this.currentTime.text = seekSb.ToString();
        }

        //exit
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape first leaves barrage writing if active and hides the keyboard. Only outside
            // Write does it act as the back button.
            if(HandWriteBarrageLayer.Instance.GetState() == HandWriteBarrageEnum.Write)
            {
                __onKeyboardCancel();
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UnityHideKeyboard(true);
            }
            else
            {
                __onBackBtnClick();
            }
        }
    }

    /// <summary>
    /// Takes a barrage item from the pool, parents it under BarrageContainer with unit scale and no
    /// rotation, and fades it in over one second. It stays for 3 seconds plus 0.2 per character, so
    /// 10 characters give 5 seconds. It then waits out any pause frame by frame, fades out over one
    /// second and returns to the pool.
    /// </summary>
    public IEnumerator ShowHandBarrage(BarrageVO barrageVO)
    {
        var barrageObj = SingletonManager<LCPoolManager>.Instance.GetPool<BarrageItemPool>(LCPoolManager.PoolType.BarrageItem).GetObject();
        SingletonManager<LCPoolManager>.Instance.SetObject(barrageObj, BarrageContainer, false);
        barrageObj.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
        barrageObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
        barrageObj.GetComponent<BarrageItem>().Content = barrageVO.barrageContent;
        barrageObj.GetComponent<BarrageItem>().BarragePosition = barrageVO.barragePosition;
        barrageObj.GetComponent<BarrageItem>().UserId = barrageVO.userid;
        barrageObj.GetComponent<BarrageItem>().animatorCanvasGroup.DOFade(1, 1);
        yield return new WaitForSeconds(3 + barrageVO.barrageContent.Length * 0.2f);

        while (VideoPlayerInfobarLayer.Instance.GetState() == VideoPlayerInfobarEnum.Pause)
        {
            yield return new WaitForEndOfFrame();
        }

        barrageObj.GetComponent<BarrageItem>().animatorCanvasGroup.DOFade(0, 1);
        yield return new WaitForSeconds(1);
        SingletonManager<LCPoolManager>.Instance.GetPool<BarrageItemPool>(LCPoolManager.PoolType.BarrageItem).ReturnObject(barrageObj);
    }

    public void ClearAllVideoBarrage()
    {
        Debug.Log("Hand清空所有弹幕");
        // Children are gathered into a list before any are returned, so the loop over the
        // container is not disturbed if returning an item detaches it from BarrageContainer.
        List<GameObject> allBarrage = new List<GameObject>();
        for (int i = 0; i < BarrageContainer.childCount; i++)
            allBarrage.Add(BarrageContainer.GetChild(i).gameObject);

        foreach (var barrage in allBarrage)
            SingletonManager<LCPoolManager>.Instance.GetPool<BarrageItemPool>(LCPoolManager.PoolType.BarrageItem).ReturnObject(barrage);
    }
}
