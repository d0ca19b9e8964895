/*
 * Runs the VR video player screen: it picks how a video is laid out and rendered, reacts to
 * player, ad and key events, requests the play address and sets the scene skybox. Each rendering
 * concern (video type, play mode, interaction, scale, ratio, quality, barrage) is a strategy
 * object taken from a dictionary by enum. A setter swaps one strategy in, OnSetParam hands the
 * strategies to each other, and OnChange applies them. setMode guesses a layout from the video's
 * flags and setUI picks the scale; __onPrepare applies the stored mode once the player knows the
 * frame size. EnterFunc and ExitFunc must run in pairs, since they add and remove the same player,
 * ad and timer handlers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using Libs.Core;

using Libs.Utils;

using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Rendering;

using weltaRex;

public class VideoPanel : BasePanel
{
    /// <summary>
    /// Layout chosen by setMode or, for local files, by __onPrepare. setVideoType does not write
    /// it, so after Reset it can differ from currentVideoType.
    /// </summary>
    [HideInInspector]
    public VideoTypeEnum currentVideoTypeEnum = VideoTypeEnum.None;

    /// <summary>
    /// Play mode stored by setMode without being applied; __onPrepare later passes it to
    /// setVideoMode, which also writes it.
    /// </summary>
    [HideInInspector]
    public VideoPlayModeEnum currentVideoMode = VideoPlayModeEnum.None;

    /// <summary>
    /// Copy of the last state passed to setPlayerInfobarState.
    /// </summary>
    [HideInInspector]
    public VideoPlayerInfobarEnum currentPlayerInfobarEnum = VideoPlayerInfobarEnum.None;

    /// <summary>
    /// Frame size fitted inside 960x540, recomputed in __onPrepare from the player's width and
    /// height; it stays 960x540 until the first prepare.
    /// </summary>
    [HideInInspector]
    public Vector2 ScaleVideoSize = new Vector2(960, 540);

    [HideInInspector]
    public bool isBow = true;

    public VideoInfobarPanel videoInfobarPanel;
    public HandPanel handPanel;

    /// <summary>
    /// The user's barrage choice. setBarrage writes it only when needCache is true, so the Hide
    /// applied by Reset does not overwrite it.
    /// </summary>
    [HideInInspector]
    public VideoBarrageEnum currentBarrageEnum;

    [Header("3D")]
    public GameObject Is3DReady;

    public GameObject playerContainer;
    public GameObject threeDPlayer;

    public RectTransform threeDCanvasLeft;
    public RectTransform threeDCanvasRight;
    public RawImage leftVideoImg;
    public RawImage rightVideoImg;

    public RawImage scaleLeftVideoImg;
    public RawImage scaleRightVideoImg;

    [Header("全景")]
    public GameObject IsPanoReady;

    public Transform headInverse;
    public MeshRenderer centerOverRender;
    public MeshRenderer leftOverRender;
    public MeshRenderer rightOverRender;
    public Listener onHeadBow;
    public Listener onHeadRise;
    public Transform head;
    public Transform headCanvas;
    public Transform mainCanvas;

    [Header("180度")]
    public MeshRenderer leftHalfRender;
    public MeshRenderer rightHalfRender;

    [Header("六面图")]
    public MeshRenderer cube2DRender;
    public MeshRenderer cube3DLeftRender;
    public MeshRenderer cube3DRightRender;

    /// <summary>
    /// URL of the last skybox image fully rendered into skyCubemap. It is written only when
    /// SkyBoxChangeCoroutine reaches its end, so a load stopped by ExitFunc leaves it unchanged and
    /// the image is fetched again next time.
    /// </summary>
    private string cacheSkyCubeName = string.Empty;

    [HideInInspector]
    public RectTransform scaleLeftVideoImgRectTransform;

    [HideInInspector]
    public RectTransform scaleRightVideoImgRectTransform;

    [HideInInspector]
    public RectTransform leftVideoImgRectTransform;

    [HideInInspector]
    public RectTransform rightVideoImgRectTransform;

    [Header("加载圈")]
    public GameObject ThreeDLoadingObj;
    public GameObject PanoLoadingObj;
    public GameObject HandLoadingObj;
    public GameObject PanoHandLoadingObj;
    public Image ThreeDLoadingImg;
    public Image PanoLoadingImg;
    public Image HandLoadingImg;

    [Header("广告")]
    public GameObject IsPanoAD;

    public GameObject IsLocalAD;
    public GameObject IsLockAD;

    public BaseVideoType currentVideoType;
    public BaseVideoPlayMode currentVideoPlayMode;
    public BaseInteractiveMethod currentInteractiveMethod;
    public BaseScale currentScale;
    public BaseRatio currentRatio;
    public BaseVideoQuality currentQuality;
    public BaseVideoBarrage currentBarrage;

    /// <summary>
    /// Filled once from VideoManager.currentPlayer by the first AddPlayerEvent and kept afterwards,
    /// so later entries subscribe to that same object.
    /// </summary>
    private AbstractPlayer player;

    /// <summary>
    /// Quality type codes from the last play-address response, in server order; rebuilt by each
    /// SendPlayerURL call whose response has a body.
    /// </summary>
    [HideInInspector]
    public List<string> qualityList;

    /// <summary>
    /// Split of qualityList, filled only when it has more than one entry: codes 22, 7, 5 and 12 go
    /// to originalQualityList, and every other code goes here.
    /// </summary>
    [HideInInspector]
    public List<string> hightQualityList = new List<string>();

    [HideInInspector]
    public List<string> originalQualityList = new List<string>();

    public CanvasGroup vrNoticeContainer;

    [Header("全景图下载")]
    private Cubemap skyCubemap;
    private string skyBoxUrl = string.Empty;
    public GameObject cubeMakeObj;
    public Camera cubeMakeCamera;
    public Material cubeMakeMat;

    /// <summary>
    /// Last count passed by TimerUtil since EnterFunc zeroed it; ExitFunc sends it as the watch
    /// duration.
    /// </summary>
    private int watchSeconds;

    public VideoPanel()
    {
    }

    /// <summary>
    /// Runs the strategies' per-frame work, then handles Escape, which Unity also reports for the
    /// Android back key. The priority is fixed: a locked infobar is unlocked first, hand VR mode is
    /// left next, and only otherwise does the back button fire. Each branch returns, so one press
    /// does one thing.
    /// </summary>
    protected virtual void Update()
    {
        OnUpdate();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (DisplayInfobarLayer.Instance.GetState() == DisplayEnum.Lock)
            {
                videoInfobarPanel.unlockInfobarBtn.listener();
                return;
            }

            if (HandVRLayer.Instance.GetState() == HandVREnum.VR)
            {
                SingletonManager<UIManager>.Instance.ReturnHand();
                return;
            }

            videoInfobarPanel.backInfobarBtn.listener();
            return;
        }
    }

    /// <summary>
    /// Init must run before Reset, because Reset looks up typeDic and the other dictionaries that
    /// Init builds; isFirstEnter limits Init to the first entry. Reset clears any earlier layout,
    /// so the next setMode starts from VideoTypeEnum.None.
    /// </summary>
    public void EnterFunc()
    {
        if (isFirstEnter)
        {
            isFirstEnter = false;
            Init();
        }

        // 修改放大比例，临时解决放大后 UI 错位
        GvrViewer.Instance.StereoScreenScale = 1.6f;

        Debug.Log(1920f / Mathf.Max(Screen.width, Screen.height));
        Camera.main.GetComponent<StereoController>().UpdateStereoValues();

        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(SingletonManager<LCCoroutineManager>.Instance.ChangeOri(ScreenOrientation.LandscapeLeft));
        GvrViewer.Instance.VRModeEnabled = true;

        Reset();
        // Each of these four subscriptions has a matching removal in ExitFunc. Running EnterFunc
        // twice without ExitFunc in between would add the handlers twice.
        videoInfobarPanel.AddEvent();
        SingletonManager<VideoManager>.Instance.AddPlayerEvent();
        AddPlayerEvent();
        videoInfobarPanel.AddPlayerEvent();

        SingletonManager<UIManager>.Instance.isShowCursor = true;

        if (videoInfobarPanel.needStopVideo)
        {
            SingletonManager<VideoManager>.Instance.isEnterAgain = true;
        }

        SingletonManager<PanelManager>.Instance.GetPanel<PhoneInfoPanel>(PanelType.PhoneInfoPanel).gameObject.EMSetActive(false);

        HandPanel _handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);

        // Shows the VR notice and hides the hand notice. blocksRaycasts is switched along with the
        // alpha, so the invisible container does not catch pointer or gaze input.
        VideoPanel _videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
        _videoPanel.vrNoticeContainer.alpha = 1.0f;
        _videoPanel.vrNoticeContainer.blocksRaycasts = true;

        _handPanel.handNoticeContainer.alpha = 0.0f;
        _handPanel.handNoticeContainer.blocksRaycasts = false;

        SingletonManager<UIManager>.Instance.cursor.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, -0.39f);
        SingletonManager<UIManager>.Instance.cursor.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0.025f, 0.025f);
        SingletonManager<VeltaTiaResourceManager>.Instance.loadImg.GetComponent<RectTransform>().sizeDelta = new Vector2(0.04f, 0.04f);

        // The black skybox is shown at once and the configured one is loaded in a coroutine, so
        // the home skybox is replaced as soon as the panel opens.
        ChangeSkybox();

        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentADEnvironment.showPlayerSceneAD();

        // The three player-scene ads share one play handler and one end handler. A paused ad is
        // handled like an ended one, so the video can resume either way.
        SingletonManager<ADManager>.Instance.AD_PlayerSceneLeft.GetComponent<ExpandADController>().ADPlayed += this.__onADPlay;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneRight.GetComponent<ExpandADController>().ADPlayed += this.__onADPlay;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneBack.GetComponent<ExpandADController>().ADPlayed += this.__onADPlay;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneLeft.GetComponent<ExpandADController>().ADPaused += this.__onADEnd;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneRight.GetComponent<ExpandADController>().ADPaused += this.__onADEnd;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneBack.GetComponent<ExpandADController>().ADPaused += this.__onADEnd;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneLeft.GetComponent<ExpandADController>().ADEnded += this.__onADEnd;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneRight.GetComponent<ExpandADController>().ADEnded += this.__onADEnd;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneBack.GetComponent<ExpandADController>().ADEnded += this.__onADEnd;

        // 上传观看时长
        TimerUtil.InitTimer(1000);
        TimerUtil.StartTimer();
        // Zeroed before the tick handler is attached, so a count from an earlier visit is never
        // sent.
        watchSeconds = 0;
        TimerUtil.timeTick += this.OnTimeTick;
    }

    /// <summary>
    /// Overwrites rather than adds, so watchSeconds holds whatever count the timer passed last.
    /// </summary>
    private void OnTimeTick(int seconds)
    {
        watchSeconds = seconds;
    }

    /// <summary>
    /// Both enter paths run the base hook first and then EnterFunc. The exit paths below run
    /// ExitFunc before the base hook.
    /// </summary>
    public override void OnEnterImmediate()
    {
        base.OnEnterImmediate();
        this.EnterFunc();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        this.EnterFunc();
    }

    /// <summary>
    /// Undoes EnterFunc. It resets the layout, removes every handler EnterFunc added, restores the
    /// home skybox and the phone info panel, hides the player ads, and reports watchSeconds before
    /// the timer is destroyed.
    /// </summary>
    public void ExitFunc()
    {
        GvrViewer.Instance.StereoScreenScale = 1.6f;
        Camera.main.GetComponent<StereoController>().UpdateStereoValues();

        Reset();
        videoInfobarPanel.RemoveEvent();
        RemovePlayerEvent();
        videoInfobarPanel.RemovePlayerEvent();
        SingletonManager<UIManager>.Instance.isShowCursor = false;

        // ExitPlayerAndUpload runs only when the infobar asks for the video to be stopped, and
        // before VideoManager's own player handlers are removed.
        if (videoInfobarPanel.needStopVideo)
        {
            SingletonManager<VideoManager>.Instance.ExitPlayerAndUpload();
        }
        SingletonManager<VideoManager>.Instance.RemovePlayerEvent();

        RenderSettings.skybox = SingletonManager<VeltaTiaResourceManager>.Instance.skyboxHome;

        // Stopped after the home skybox is set, so a load still in progress cannot put the
        // download skybox back afterwards.
        this.StopCoroutine("SkyBoxChangeCoroutine");

        SingletonManager<PanelManager>.Instance.GetPanel<PhoneInfoPanel>(PanelType.PhoneInfoPanel).gameObject.EMSetActive(true);

        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentADEnvironment.hidePlayerSceneAD();

        SingletonManager<ADManager>.Instance.AD_PlayerSceneLeft.GetComponent<ExpandADController>().ADPlayed -= this.__onADPlay;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneRight.GetComponent<ExpandADController>().ADPlayed -= this.__onADPlay;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneBack.GetComponent<ExpandADController>().ADPlayed -= this.__onADPlay;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneLeft.GetComponent<ExpandADController>().ADPaused -= this.__onADEnd;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneRight.GetComponent<ExpandADController>().ADPaused -= this.__onADEnd;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneBack.GetComponent<ExpandADController>().ADPaused -= this.__onADEnd;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneLeft.GetComponent<ExpandADController>().ADEnded -= this.__onADEnd;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneRight.GetComponent<ExpandADController>().ADEnded -= this.__onADEnd;
        SingletonManager<ADManager>.Instance.AD_PlayerSceneBack.GetComponent<ExpandADController>().ADEnded -= this.__onADEnd;

        // Sent before StopTimer and DestroyTimer, so the value reported is the last tick received
        // during this visit.
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UnitySendWatchDuration(watchSeconds);

        TimerUtil.StopTimer();
        TimerUtil.DestroyTimer();
    }

    public override void OnExitImmediate()
    {
        this.ExitFunc();
        base.OnExitImmediate();
    }

    public override void OnExit()
    {
        this.ExitFunc();
        base.OnExit();
    }

    public override void SetDefault()
    {
        this.gameObject.EMSetActive(false);
    }

    #region 初始化

    /// <summary>
    /// Caches rect transforms, builds all strategy dictionaries, then picks the defaults.
    /// InitCurrent reads the dictionaries, so this order is required.
    /// </summary>
    public void Init()
    {
        InitRef();
        InitDic();
        InitCurrent();
    }

    /// <summary>
    /// Looks up the RectTransforms of the four video images once and stores them in the public
    /// fields.
    /// </summary>
    private void InitRef()
    {
        scaleLeftVideoImgRectTransform = scaleLeftVideoImg.GetComponent<RectTransform>();
        scaleRightVideoImgRectTransform = scaleRightVideoImg.GetComponent<RectTransform>();
        leftVideoImgRectTransform = leftVideoImg.GetComponent<RectTransform>();
        rightVideoImgRectTransform = rightVideoImg.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Each builder fills its dictionary only while it is null, so a second Init keeps the existing
    /// strategy objects and their state.
    /// </summary>
    private void InitDic()
    {
        InitPlayMode();
        InitVideoType();
        InitInteractiveMedhod();
        InitScale();
        InitRatio();
        InitQuality();
        InitBarrage();
    }

    /// <summary>
    /// Defaults are the 3D type, no play mode, gaze input, large scale, 16:9, high quality and a
    /// hidden barrage. Each key used here must have been added by InitDic, or the lookup throws
    /// KeyNotFoundException.
    /// </summary>
    private void InitCurrent()
    {
        currentVideoType = typeDic[VideoTypeEnum.ThreeD];
        currentVideoPlayMode = modeDic[VideoPlayModeEnum.None];
        currentInteractiveMethod = interactiveDic[InteractiveMethodEnum.Gaze];
        currentScale = scaleDic[VideoScaleEnum.Large];
        currentRatio = ratioDic[VideoRatioEnum.R169];
        currentQuality = qualityDic[VideoQualityEnum.High];
        currentBarrage = barrageDic[VideoBarrageEnum.Hide];
    }
    /// <summary>
    /// One shared strategy instance per play mode. setVideoMode and setMode look modes up here, so
    /// every VideoPlayModeEnum value passed to them needs an entry. The Youtube modes are backed by
    /// the Cube_ classes.
    /// </summary>
    public Dictionary<VideoPlayModeEnum, BaseVideoPlayMode> modeDic;

    private void InitPlayMode()
    {
        if (modeDic == null)
        {
            modeDic = new Dictionary<VideoPlayModeEnum, BaseVideoPlayMode>();

            modeDic.Add(VideoPlayModeEnum._2D, new ThreeD_2D());
            modeDic.Add(VideoPlayModeEnum._3DLeftRight, new ThreeD_LR());
            modeDic.Add(VideoPlayModeEnum._3DRightLeft, new ThreeD_RL());
            modeDic.Add(VideoPlayModeEnum._3DUpDown, new ThreeD_UD());
            modeDic.Add(VideoPlayModeEnum._3DDownUp, new ThreeD_DU());
            modeDic.Add(VideoPlayModeEnum._Original, new ThreeD_Ori());

            modeDic.Add(VideoPlayModeEnum._PanoLeftRight, new Pano_LR());
            modeDic.Add(VideoPlayModeEnum._PanoRightLeft, new Pano_RL());
            modeDic.Add(VideoPlayModeEnum._PanoUpDown, new Pano_UD());
            modeDic.Add(VideoPlayModeEnum._PanoDownUp, new Pano_DU());
            modeDic.Add(VideoPlayModeEnum._PanoOriginal, new Pano_2D());

            modeDic.Add(VideoPlayModeEnum._HalfLeftRight, new Half_LR());
            modeDic.Add(VideoPlayModeEnum._HalfRightLeft, new Half_RL());
            modeDic.Add(VideoPlayModeEnum._HalfUpDown, new Half_UD());
            modeDic.Add(VideoPlayModeEnum._HalfDownUp, new Half_DU());
            modeDic.Add(VideoPlayModeEnum._Half2D, new Half_2D());

            modeDic.Add(VideoPlayModeEnum._Youtube2D, new Cube_2D());
            modeDic.Add(VideoPlayModeEnum._YoutubeLeftRight, new Cube_LR());
            modeDic.Add(VideoPlayModeEnum._YoutubeUpDown, new Cube_UD());

            modeDic.Add(VideoPlayModeEnum.None, new PlayMode_None());
        }
    }

    /// <summary>
    /// setMode and __onPrepare only choose ThreeD or Pano, and Reset chooses None. The 180-degree
    /// modes run under the Pano type.
    /// </summary>
    public Dictionary<VideoTypeEnum, BaseVideoType> typeDic;

    private void InitVideoType()
    {
        if (typeDic == null)
        {
            typeDic = new Dictionary<VideoTypeEnum, BaseVideoType>();
            typeDic.Add(VideoTypeEnum.None, new VideoType_None());
            typeDic.Add(VideoTypeEnum.ThreeD, new VideoType_ThreeD());
            typeDic.Add(VideoTypeEnum.Pano, new VideoType_Pano());
            typeDic.Add(VideoTypeEnum.HundredEighty, new VideoType_HalfPano());
            typeDic.Add(VideoTypeEnum.LockedThreeD, new VideoType_LockThreeD());
        }
    }

    public Dictionary<InteractiveMethodEnum, BaseInteractiveMethod> interactiveDic;

    private void InitInteractiveMedhod()
    {
        if (interactiveDic == null)
        {
            interactiveDic = new Dictionary<InteractiveMethodEnum, BaseInteractiveMethod>();
            interactiveDic.Add(InteractiveMethodEnum.Gaze, new GazeInteractiveMethod());
            interactiveDic.Add(InteractiveMethodEnum.Gear, new GearInteractiveMethod());
            interactiveDic.Add(InteractiveMethodEnum.Controller, new ControllerInteractiveMethod());
        }
    }

    /// <summary>
    /// The keys' int values are what setUI compares with the stored screen-scale setting.
    /// </summary>
    public Dictionary<VideoScaleEnum, BaseScale> scaleDic;

    private void InitScale()
    {
        if (scaleDic == null)
        {
            scaleDic = new Dictionary<VideoScaleEnum, BaseScale>();
            scaleDic.Add(VideoScaleEnum.Standard, new Scale_Standard());
            scaleDic.Add(VideoScaleEnum.Large, new Scale_Large());
            scaleDic.Add(VideoScaleEnum.Cinema, new Scale_Cinema());
            scaleDic.Add(VideoScaleEnum.iMax, new Scale_IMax());
        }
    }

    public Dictionary<VideoRatioEnum, BaseRatio> ratioDic;

    private void InitRatio()
    {
        if (ratioDic == null)
        {
            ratioDic = new Dictionary<VideoRatioEnum, BaseRatio>();
            ratioDic.Add(VideoRatioEnum.R43, new Ratio_43());
            ratioDic.Add(VideoRatioEnum.R169, new Ratio_169());
            ratioDic.Add(VideoRatioEnum.R1610, new Ratio_1610());
            ratioDic.Add(VideoRatioEnum.Ori, new Ratio_Ori());
        }
    }

    /// <summary>
    /// There are only two quality strategies; SendPlayerURL sorts the server's type codes into
    /// these two groups.
    /// </summary>
    public Dictionary<VideoQualityEnum, BaseVideoQuality> qualityDic;

    private void InitQuality()
    {
        if (qualityDic == null)
        {
            qualityDic = new Dictionary<VideoQualityEnum, BaseVideoQuality>();
            qualityDic.Add(VideoQualityEnum.High, new HighVideoQuality());
            qualityDic.Add(VideoQualityEnum.Original, new OriginalVideoQuality());
        }
    }

    public Dictionary<VideoBarrageEnum, BaseVideoBarrage> barrageDic;

    private void InitBarrage()
    {
        if (barrageDic == null)
        {
            barrageDic = new Dictionary<VideoBarrageEnum, BaseVideoBarrage>();
            barrageDic.Add(VideoBarrageEnum.Hide, new HideVideoBarrage());
            barrageDic.Add(VideoBarrageEnum.Show, new ShowVideoBarrage());
        }
    }

    #endregion

    #region 策略模式

    /// <summary>
    /// Called every frame from Update. Only the type, interaction method, barrage and player
    /// infobar state get a tick; play mode, scale, ratio and quality act only when they change.
    /// </summary>
    public void OnUpdate()
    {
        currentVideoType.Breathe();
        currentInteractiveMethod.Breathe();
        currentBarrage.Breathe();
        videoInfobarPanel.currentVideoPlayerInfobarState.OnStateBreathe();
    }

    /// <summary>
    /// Applies the current type, play mode, scale and ratio, in that order. Quality and barrage are
    /// applied by their own setters instead.
    /// </summary>
    public void OnChange()
    {
        currentVideoType.Change();
        currentVideoPlayMode.Change();
        currentScale.Change();
        currentRatio.Change();
    }

    /// <summary>
    /// Wires the strategies together before OnChange applies them: the play mode gets the ratio and
    /// scale, the type gets the interaction method, and the scale gets the type. Every set* method
    /// calls this first, so a change to one strategy reaches the others that read it.
    /// </summary>
    public void OnSetParam()
    {
        currentVideoPlayMode.Set(currentRatio, currentScale);
        currentVideoType.Set(currentInteractiveMethod);
        currentScale.Set(currentVideoType);
        currentRatio.Set();
        currentQuality.Set();
        currentBarrage.Set();
    }
    #endregion

    #region 观看模式设置

    /// <summary>
    /// The first call caches the player; every call adds the prepare and end handlers, which
    /// RemovePlayerEvent takes off the same object.
    /// </summary>
    private void AddPlayerEvent()
    {
        if (player == null)
        {
            player = SingletonManager<VideoManager>.Instance.currentPlayer;
        }

        player.OnPrepare += this.__onPrepare;
        player.OnEnd += this.__onEnd;
    }

    /// <summary>
    /// Unsubscribes from the cached player, the same object AddPlayerEvent subscribed to.
    /// </summary>
    private void RemovePlayerEvent()
    {
        player.OnPrepare -= this.__onPrepare;
        player.OnEnd -= this.__onEnd;
    }

    /// <summary>
    /// Maps the video's three flags to a type and a play mode by trying each known combination in
    /// order. The first match wins, and anything unmatched falls back to ThreeD with _2D. Example:
    /// the flags "1","1","0" select Pano with _PanoLeftRight. The mode is only stored here;
    /// __onPrepare applies it once the frame size is known.
    /// </summary>
    public void setMode(VideoVo vo)
    {
        currentVideoTypeEnum = VideoTypeEnum.None;
        // The infobar is hidden while the new layout is being set up.
        videoInfobarPanel.currentDisplayInfobarState = DisplayInfobarLayer.Instance.ChangeState(DisplayEnum.Hide);

        Debug.Log("is3D : " + vo.is3D + "isOver : " + vo.isOver + "is180 : " + vo.is180);

        VideoFeatureValueObject vfo = new VideoFeatureValueObject(vo.is3D, vo.isOver, vo.is180);

        if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("0", "0", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.ThreeD;
            currentVideoMode = VideoPlayModeEnum._Original;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("1", "0", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.ThreeD;
            currentVideoMode = VideoPlayModeEnum._3DLeftRight;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("2", "0", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.ThreeD;
            currentVideoMode = VideoPlayModeEnum._2D;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("3", "0", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.ThreeD;
            currentVideoMode = VideoPlayModeEnum._3DUpDown;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("-1", "0", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.ThreeD;
            currentVideoMode = VideoPlayModeEnum._3DRightLeft;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("-3", "0", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.ThreeD;
            currentVideoMode = VideoPlayModeEnum._3DDownUp;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("0", "1", "0")))
        {
            // Under the second flag "1", a first flag of "0" or "2" gives the same result,
            // _PanoOriginal.
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._PanoOriginal;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("1", "1", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._PanoLeftRight;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("2", "1", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._PanoOriginal;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("3", "1", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._PanoUpDown;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("-1", "1", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._PanoRightLeft;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("-3", "1", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._PanoDownUp;
        }
        else if (VideoUtils.Judege180Mode(vfo, "0"))
        {
            // The 180-degree checks call Judege180Mode with the first flag only, and they come
            // after all the 3D and panorama checks. A video matching one of those earlier checks
            // never reaches these. Each 180-degree match sets the Pano type with a _Half mode, and
            // "0" and "2" both give _Half2D.
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._Half2D;
        }
        else if (VideoUtils.Judege180Mode(vfo, "1"))
        {
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._HalfLeftRight;
        }
        else if (VideoUtils.Judege180Mode(vfo, "2"))
        {
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._Half2D;
        }
        else if (VideoUtils.Judege180Mode(vfo, "3"))
        {
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._HalfUpDown;
        }
        else if (VideoUtils.Judege180Mode(vfo, "-1"))
        {
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._HalfRightLeft;
        }
        else if (VideoUtils.Judege180Mode(vfo, "-3"))
        {
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._HalfDownUp;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("0", "2", "0")))
        {
            // Under the second flag "2", paired first flags share a mode: "0" and "2" give
            // _Youtube2D, "1" and "-1" give _YoutubeLeftRight, and "3" and "-3" give
            // _YoutubeUpDown.
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._Youtube2D;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("1", "2", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._YoutubeLeftRight;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("2", "2", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._Youtube2D;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("3", "2", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._YoutubeUpDown;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("-1", "2", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._YoutubeLeftRight;
        }
        else if (VideoUtils.JudgeVideoMode(vfo, new VideoFeatureValueObject("-3", "2", "0")))
        {
            currentVideoTypeEnum = VideoTypeEnum.Pano;
            currentVideoMode = VideoPlayModeEnum._YoutubeUpDown;
        }
        else
        {
            currentVideoTypeEnum = VideoTypeEnum.ThreeD;
            currentVideoMode = VideoPlayModeEnum._2D;
        }

        // The active play mode is cleared until __onPrepare applies currentVideoMode. setVideoType
        // then applies the new type at once.
        currentVideoPlayMode = modeDic[VideoPlayModeEnum.None];
        this.setVideoType(currentVideoTypeEnum);
    }

    /// <summary>
    /// Stores the video for the infobar and sets the local, cache or network state from its id. It
    /// then resets the ratio to 16:9, takes the scale from the saved screen-scale setting, and
    /// applies everything. Unlike setMode, it does not change the type or the play mode.
    /// </summary>
    public void setUI(VideoVo vo)
    {
        videoInfobarPanel.currentVideo = vo;

        // An id of "本地" gives the Local state and "缓存" gives Cache; any other id is treated as a
        // network video. __onPrepare checks the same "本地" id.
        switch (vo.id)
        {
            case "本地":
                {
                    videoInfobarPanel.currentIsLocalInfobarState = IsLocalInfobarLayer.Instance.ChangeState(IsLocalEnum.Local);
                }
                break;
            case "缓存":
                {
                    videoInfobarPanel.currentIsLocalInfobarState = IsLocalInfobarLayer.Instance.ChangeState(IsLocalEnum.Cache);
                }
                break;
            default:
                {
                    videoInfobarPanel.currentIsLocalInfobarState = IsLocalInfobarLayer.Instance.ChangeState(IsLocalEnum.Network);
                }
                break;
        }

        if (VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.Pano)
        {
            videoInfobarPanel.__onPanoTriggerExit(this.gameObject);
        }

        if (VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.ThreeD)
        {
            videoInfobarPanel.__onThreeDTriggerEnter(this.gameObject);
        }

        currentRatio = ratioDic[VideoRatioEnum.R169];

        // Compared with the enum's int values; any other number falls back to Large.
        int scale = SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getScreenScale();

        switch (scale)
        {
            case (int)VideoScaleEnum.Standard:
                {
                    currentScale = scaleDic[VideoScaleEnum.Standard];
                }
                break;
            case (int)VideoScaleEnum.Large:
                {
                    currentScale = scaleDic[VideoScaleEnum.Large];
                }
                break;
            case (int)VideoScaleEnum.Cinema:
                {
                    currentScale = scaleDic[VideoScaleEnum.Cinema];
                }
                break;
            case (int)VideoScaleEnum.iMax:
                {
                    currentScale = scaleDic[VideoScaleEnum.iMax];
                }
                break;
            default:
                {
                    currentScale = scaleDic[VideoScaleEnum.Large];
                }
                break;
        }

        // OnSetParam runs before OnChange, so the scale strategy holds the current type when it is
        // applied.
        this.OnSetParam();
        this.OnChange();
    }

    /// <summary>
    /// Swaps the type strategy and reapplies all four layout strategies; currentVideoTypeEnum is
    /// left as it is.
    /// </summary>
    public void setVideoType(VideoTypeEnum videoTypeEnum)
    {
        Debug.Log("setVideoType : " + videoTypeEnum.ToString());
        currentVideoType = typeDic[videoTypeEnum];
        this.OnSetParam();
        this.OnChange();
    }

    /// <summary>
    /// An enum value with no modeDic entry throws KeyNotFoundException here, before anything is
    /// reapplied.
    /// </summary>
    public void setVideoMode(VideoPlayModeEnum videoModeType)
    {
        currentVideoMode = videoModeType;
        currentVideoPlayMode = modeDic[currentVideoMode];
        this.OnSetParam();
        this.OnChange();
    }

    public void setVideoScale(VideoScaleEnum videoScale)
    {
        currentScale = scaleDic[videoScale];
        this.OnSetParam();
        this.OnChange();
    }

    public void setVideoRatio(VideoRatioEnum videoRatio)
    {
        currentRatio = ratioDic[videoRatio];
        this.OnSetParam();
        this.OnChange();
    }

    /// <summary>
    /// Only the quality strategy's Change runs, so the layout strategies are rewired but not
    /// reapplied.
    /// </summary>
    public void setQuality(VideoQualityEnum videoQuality)
    {
        currentQuality = qualityDic[videoQuality];
        this.OnSetParam();
        currentQuality.Change();
    }

    /// <summary>
    /// Reset passes needCache false, so the barrage is hidden while the user's stored choice in
    /// currentBarrageEnum is kept.
    /// </summary>
    public void setBarrage(VideoBarrageEnum videoBarrage, bool needCache = true)
    {
        if (needCache)
        {
            this.currentBarrageEnum = videoBarrage;
        }

        currentBarrage = barrageDic[videoBarrage];
        this.OnSetParam();
        currentBarrage.Change();
    }

    public void setQualityAble(QualityEnablelEnum enable)
    {
        videoInfobarPanel.currentQualityEnableInfobarState = QualityEnableInfobarLayer.Instance.ChangeState(enable);
    }

    public void setPlayerInfobarState(VideoPlayerInfobarEnum playerState)
    {
        currentPlayerInfobarEnum = playerState;
        videoInfobarPanel.currentVideoPlayerInfobarState = VideoPlayerInfobarLayer.Instance.ChangeState(playerState);
    }

    /// <summary>
    /// Turns off all twelve video surfaces (four raw images and eight mesh renderers), leaving none
    /// shown.
    /// </summary>
    public void setAllRendererDisable()
    {
        leftVideoImg.enabled = false;
        rightVideoImg.enabled = false;
        scaleLeftVideoImg.enabled = false;
        scaleRightVideoImg.enabled = false;
        centerOverRender.enabled = false;
        leftOverRender.enabled = false;
        rightOverRender.enabled = false;
        leftHalfRender.enabled = false;
        rightHalfRender.enabled = false;
        cube3DLeftRender.enabled = false;
        cube3DRightRender.enabled = false;
        cube2DRender.enabled = false;
    }

    /// <summary>
    /// Sets the type and mode to None and the scale, ratio and barrage back to their defaults,
    /// applying after each step. It then returns the hand panel to HandNone and resets the infobar.
    /// </summary>
    public virtual void Reset()
    {
        this.setVideoType(VideoTypeEnum.None);
        this.setVideoMode(VideoPlayModeEnum.None);
        this.setVideoScale(VideoScaleEnum.Large);
        this.setVideoRatio(VideoRatioEnum.R169);
        this.setBarrage(VideoBarrageEnum.Hide, false);

        // 重置按钮
        handPanel.currentHandVRState = HandVRLayer.Instance.ChangeState(HandVREnum.HandNone);
        videoInfobarPanel.Reset();
    }

    /// <summary>
    /// Runs once the player knows the frame size; the local player variable reads VideoManager's
    /// current player, not the cached field. Network and cached videos reapply the mode chosen by
    /// setMode. Local files whose first flag is "0" get their type and mode from the frame's shape.
    /// Local files with any other flag keep setMode's choice. ScaleVideoSize is then recomputed for
    /// every video.
    /// </summary>
    protected virtual void __onPrepare()
    {
        var player = SingletonManager<VideoManager>.Instance.currentPlayer;
        var width = player.Width;
        var height = player.Height;
        Debug.Log(width + " " + height);

        if (videoInfobarPanel.currentVideo.id != "本地")
        {
            this.setVideoMode(this.currentVideoMode);
        }
        else
        {
            if (videoInfobarPanel.currentVideo.is3D == "0")
            {
                float r = (float)height / (float)width;
                if (Mathf.Abs(r - 0.5f) <= 0.001)
                {
                    Debug.Log("2:1");
                    currentVideoTypeEnum = VideoTypeEnum.Pano;
                    currentVideoMode = VideoPlayModeEnum._PanoOriginal;
                }
                else if (Mathf.Abs(r - 0.25f) <= 0.0001)
                {
                    Debug.Log("4:1");
                    if (width >= 1920)
                    {
                        currentVideoTypeEnum = VideoTypeEnum.Pano;
                        currentVideoMode = VideoPlayModeEnum._PanoLeftRight;
                    }
                    else
                    {
                        currentVideoTypeEnum = VideoTypeEnum.Pano;
                        currentVideoMode = VideoPlayModeEnum._PanoOriginal;
                    }
                }
                else if (Mathf.Abs(r - 1f) <= 0.01)
                {
                    Debug.Log("1:1");
                    currentVideoTypeEnum = VideoTypeEnum.Pano;
                    currentVideoMode = VideoPlayModeEnum._PanoUpDown;
                }
                else if (Mathf.Abs(r - 0.28125f) <= 0.0005)
                {
                    Debug.Log("32:9");
                    currentVideoTypeEnum = VideoTypeEnum.ThreeD;
                    currentVideoMode = VideoPlayModeEnum._3DLeftRight;
                }
                else if (Mathf.Abs(r - 0.5625f) <= 0.005 || Mathf.Abs(r - 0.66666f) <= 0.0002 || Mathf.Abs(r - 0.8f) <= 0.02)
                {
                    // r is height over width. Examples: 3840x1920 gives 0.5 (panorama original).
                    // 3840x960 gives 0.25, which is panorama left-right when the width is at least
                    // 1920. 2048x2048 gives 1.0 (panorama up-down), and 3840x1080 gives 0.28125
                    // (3D left-right). Near 16:9, 3:2 or 5:4, such as 1920x1080 at 0.5625, the
                    // video is plain 2D. That is also the fallback, so this branch differs from
                    // the last one only in its log. A zero width makes r infinite or NaN and ends
                    // in the fallback.
                    Debug.Log("原片");
                    currentVideoTypeEnum = VideoTypeEnum.ThreeD;
                    currentVideoMode = VideoPlayModeEnum._2D;
                }
                else
                {
                    currentVideoTypeEnum = VideoTypeEnum.ThreeD;
                    currentVideoMode = VideoPlayModeEnum._2D;
                }
                // The type is applied only when the shape rule ran; the mode below is applied for
                // every local file.
                this.setVideoType(currentVideoTypeEnum);
            }
            this.setVideoMode(currentVideoMode);
        }

        // Fits the frame into the default 960x540 (16:9) screen size. Frames 2:1 or wider count as
        // side-by-side, so half the width is used. Frames taller than wide count as top-bottom, so
        // half the height is used. Example: 2560x1080 gives 1280x1080, ratio 1.185, size 640 x
        // 540. Example: 1080x1920 gives 1080x960, ratio 1.125, size 607.5 x 540. Example:
        // 3840x1080 gives 1920x1080, ratio 1.778, size 960 x 540.
        float playerDefaultRatio = 1.7777778f;
        float playerRatio = (float)width / (float)height;
        if (playerRatio >= 2.0f)
        {
            width /= 2;
            playerRatio = (float)width / (float)height;
        }
        // Frames taller than wide are treated as top-bottom: their height is halved before
        // fitting.
        if (playerRatio < 1.0f)
        {
            height /= 2;
            playerRatio = (float)width / (float)height;
        }
        // Wider than 16:9 keeps the width at 960 and lowers the height. Example: ratio 2.0
        // after halving gives 960 x 480.
        if (playerRatio > playerDefaultRatio)
        {
            ScaleVideoSize = new Vector2(960.0f, 540.0f * playerDefaultRatio / playerRatio);
        }
        else
        {
            ScaleVideoSize = new Vector2(960.0f * playerRatio / playerDefaultRatio, 540.0f);
        }
    }

    /// <summary>
    /// When playback ends, marks the player state End and shows the infobar unless it is locked. It
    /// resets the select, volume and brightness overlays and shows both recommendations. For a
    /// panorama network video, it also fires the recommandPlay button's listener as if it were
    /// pressed.
    /// </summary>
    protected virtual void __onEnd()
    {
        this.setPlayerInfobarState(VideoPlayerInfobarEnum.End);
        if (DisplayInfobarLayer.Instance.GetState() != DisplayEnum.Lock)
        {
            videoInfobarPanel.currentDisplayInfobarState = DisplayInfobarLayer.Instance.ChangeState(DisplayEnum.Show);
        }
        videoInfobarPanel.currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Normal);
        videoInfobarPanel.currentVolumeChangeInfobarState = VolumeChangeInfobarLayer.Instance.ChangeState(VolumeChangeEnum.Normal);
        videoInfobarPanel.currentBrightnessChangeInfobarState = BrightnessChangeInfobarLayer.Instance.ChangeState(BrightnessChangeEnum.Normal);
        videoInfobarPanel.currentRecommandInfobarState = RecommandInfobarLayer.Instance.ChangeState(RecommandEnum.Both);
        if (VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.Pano && IsLocalInfobarLayer.Instance.GetState() == IsLocalEnum.Network)
        {
            videoInfobarPanel.recommandPlay.listener();
        }
    }
    #endregion

    #region 网络请求

    /// <summary>
    /// 返回视频播放地址
    /// </summary>
    /// <param name="jsonTxt"></param>
    /// <param name="movieId"></param>
    public void SendPlayerURL(string jsonTxt, string movieId)
    {
        // Handles the play-address response. It drops empty or "error" text, and any response for
        // a movie other than the manager's currentMovieId. It then reads the quality codes from
        // body.list, sets the quality switch state and button UI, and plays body.playurl when that
        // starts with http or rtmp.
        if (string.IsNullOrEmpty(jsonTxt) || jsonTxt == "error")
        {
            return;
        }

        // A response can arrive after another movie was chosen; comparing ids keeps it from
        // starting the wrong video.
        if (SingletonManager<VELTATIAManager>.Instance.currentMovieId != movieId)
        {
            return;
        }

        var dic = MiniJson.Deserialize(jsonTxt) as Dictionary<string, object>;

        Debug.Log(jsonTxt);
        if (dic == null)
        {
            return;
        }
        if (dic.ContainsKey("body"))
        {
            if (dic["body"] == null)
            {
                return;
            }
            else
            {
                Dictionary<string, object> body = dic["body"] as Dictionary<string, object>;
                qualityList = new List<string>();

                if (body.ContainsKey("list"))
                {
                    var qualityEntries = body["list"] as List<object>;
                    // Each list entry is cast to a JSON object and its type field is turned into a
                    // string, so a numeric 22 and the string "22" compare the same below.
                    foreach (Dictionary<string, object> entiryDic in qualityEntries)
                    {
                        qualityList.Add(Convert.ToString(entiryDic["type"]));
                    }
                }
                // With no quality entries, the high-quality UI is shown, switching is disabled and
                // the play URL is used directly.
                if (qualityList.Count == 0)
                {
                    QualityHighUIChange();
                    videoInfobarPanel.currentQualityEnableInfobarState = QualityEnableInfobarLayer.Instance.ChangeState(QualityEnablelEnum.Disable);
                    if (body.ContainsKey("playurl"))
                    {
                        if (body["playurl"] == null)
                        {
                            return;
                        }
                        if (((string)body["playurl"]).StartsWith("http") || ((string)body["playurl"]).StartsWith("rtmp"))
                        {
                            Debug.Log((string)body["playurl"]);
                            SingletonManager<VideoManager>.Instance.Play((string)body["playurl"]);
                        }
                    }
                    return;
                }
                hightQualityList.Clear();
                originalQualityList.Clear();
                // Filled only when there is a choice; with a single entry, both lists stay empty
                // after being cleared.
                if (qualityList.Count > 1)
                {
                    for (int i = 0; i < qualityList.Count; i++)
                    {
                        string tempQ = qualityList[i];
                        switch (tempQ)
                        {
                            case "22":
                            case "7":
                            case "5":
                            case "12":
                                {
                                    originalQualityList.Add(tempQ);
                                }
                                break;
                            default:
                                {
                                    hightQualityList.Add(tempQ);
                                }
                                break;
                        }
                    }
                }
                if (qualityList.Count > 1)
                {
                    // Switching is enabled only if at least one code belongs to the original
                    // group. If the saved quality setting is "1", setQuality(Original) runs and
                    // the method returns before reading playurl, so it does not start playback
                    // itself in that case.
                    if (qualityList.Contains("5") || qualityList.Contains("7") || qualityList.Contains("12") || qualityList.Contains("22"))
                    {
                        videoInfobarPanel.currentQualityEnableInfobarState = QualityEnableInfobarLayer.Instance.ChangeState(QualityEnablelEnum.Enable);
                        if (SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getVideoQualitySettings() == "1")
                        {
                            this.setQuality(VideoQualityEnum.Original);
                            return;
                        }
                    }
                    else
                    {
                        videoInfobarPanel.currentQualityEnableInfobarState = QualityEnableInfobarLayer.Instance.ChangeState(QualityEnablelEnum.Disable);
                    }
                }
                else
                {
                    videoInfobarPanel.currentQualityEnableInfobarState = QualityEnableInfobarLayer.Instance.ChangeState(QualityEnablelEnum.Disable);
                }
                // The button UI follows the first code in server order. Example: the list
                // ["1","22"] puts "1" in the high list and "22" in the original list and enables
                // switching. Unless the saved setting is "1", it then shows the high-quality UI
                // because "1" comes first.
                if (qualityList.Count > 1)
                {
                    if (qualityList[0] == "5" || qualityList[0] == "7" || qualityList[0] == "12" || qualityList[0] == "22")
                    {
                        QualityOriginalUIChange();
                    }
                    else
                    {
                        QualityHighUIChange();
                    }
                }
                else
                {
                    QualityHighUIChange();
                }
                if (body.ContainsKey("playurl"))
                {
                    if (body["playurl"] == null)
                    {
                        return;
                    }
                    // Only http and rtmp addresses are played; any other non-null playurl is
                    // skipped without error.
                    if (((string)body["playurl"]).StartsWith("http") || ((string)body["playurl"]).StartsWith("rtmp"))
                    {
                        Debug.Log((string)body["playurl"]);
                        SingletonManager<VideoManager>.Instance.Play((string)body["playurl"]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the high-quality sprites and texts, and disables the high button while enabling the
    /// original one, so only the other quality can be picked. QualityOriginalUIChange is its exact
    /// mirror.
    /// </summary>
    public void QualityHighUIChange()
    {
        videoInfobarPanel.showQualityBtn.GetComponent<UGUIExt.SelectableGraphic>().spriteState = videoInfobarPanel.highQualitySprite;
        videoInfobarPanel.hideQualityBtn.GetComponent<UGUIExt.SelectableGraphic>().spriteState = videoInfobarPanel.hideHighQualitySprite;
        videoInfobarPanel.highQualityBtn.GetComponent<ImmersionButton>().Enable = false;
        videoInfobarPanel.originalQualityBtn.GetComponent<ImmersionButton>().Enable = true;

        handPanel.hideHighQualityText.gameObject.EMSetActive(true);
        handPanel.hideOriginalQualityText.gameObject.EMSetActive(false);
        handPanel.highQualityText.gameObject.EMSetActive(true);
        handPanel.originalQualityText.gameObject.EMSetActive(false);
        handPanel.highQulity.interactable = false;
        handPanel.originalQuality.interactable = true;
    }

    public void QualityOriginalUIChange()
    {
        videoInfobarPanel.showQualityBtn.GetComponent<UGUIExt.SelectableGraphic>().spriteState = videoInfobarPanel.originalQualitySprite;
        videoInfobarPanel.hideQualityBtn.GetComponent<UGUIExt.SelectableGraphic>().spriteState = videoInfobarPanel.hideOriginalQualitySprite;
        videoInfobarPanel.highQualityBtn.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.originalQualityBtn.GetComponent<ImmersionButton>().Enable = false;

        handPanel.hideHighQualityText.gameObject.EMSetActive(false);
        handPanel.hideOriginalQualityText.gameObject.EMSetActive(true);
        handPanel.highQualityText.gameObject.EMSetActive(false);
        handPanel.originalQualityText.gameObject.EMSetActive(true);
        handPanel.highQulity.interactable = true;
        handPanel.originalQuality.interactable = false;
    }

    /// <summary>
    /// 切换视频清晰度
    /// </summary>
    /// <param name="playurl"></param>
    /// <param name="movieId"></param>
    public void SendPlayerURLByType(string playurl, string movieId)
    {
        // Uses the same stale-response check as SendPlayerURL, but the response is already a URL
        // and only swaps the player's source through ChangeURL.
        if (string.IsNullOrEmpty(playurl))
        {
            return;
        }

        if (SingletonManager<VELTATIAManager>.Instance.currentMovieId != movieId)
        {
            return;
        }

        Debug.Log("ChangeURL");
        SingletonManager<VideoManager>.Instance.ChangeURL(playurl);
    }

    /// <summary>
    /// Shows the black skybox at once, reads the configured URL and restarts the loader. The
    /// coroutine is started and stopped by its method name as a string, which is what lets this
    /// call and ExitFunc stop a load already running.
    /// </summary>
    private void ChangeSkybox()
    {
        Debug.Log("ChangeSkybox");
        RenderSettings.skybox = SingletonManager<VeltaTiaResourceManager>.Instance.skyboxBlack;
        skyBoxUrl = SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getSkyboxUrl();
        this.StopCoroutine("SkyBoxChangeCoroutine");
        this.StartCoroutine("SkyBoxChangeCoroutine");
    }

    /// <summary>
    /// With no URL, the built-in player skybox is used. A new URL is downloaded, drawn onto
    /// cubeMakeObj and captured by cubeMakeCamera into skyCubemap, which becomes the download
    /// skybox's texture. A URL equal to the cached one reuses the download skybox without fetching.
    /// </summary>
    private IEnumerator SkyBoxChangeCoroutine()
    {
        Debug.Log("0");
        if (string.IsNullOrEmpty(skyBoxUrl))
        {
            Debug.Log("1");
            RenderSettings.skybox = SingletonManager<VeltaTiaResourceManager>.Instance.skyboxPlayer;
            yield break;
        }

        if (cacheSkyCubeName != skyBoxUrl)
        {
            skyCubemap = new Cubemap(1024, TextureFormat.RGB24, false);

            // Yielding the WWW object suspends the coroutine until the download has finished.
            WWW www = new WWW(skyBoxUrl);

            yield return www;

            // 粘贴纹理
            cubeMakeMat.SetTexture("_MainTex", www.texture);

            // The capture object must be active for the camera to render it, so it is switched on
            // only around the capture.
            cubeMakeObj.gameObject.SetActive(true);
            // RenderToCubemap returns a bool; yielding it waits one frame before the object is
            // switched off.
            yield return cubeMakeCamera.RenderToCubemap(skyCubemap);
            cubeMakeObj.gameObject.SetActive(false);

            // 显示到场景中
            SingletonManager<VeltaTiaResourceManager>.Instance.skyboxDownload.SetTexture("_Tex", skyCubemap);
            RenderSettings.skybox = SingletonManager<VeltaTiaResourceManager>.Instance.skyboxDownload;
        }
        else
        {
            Debug.Log("3");
            RenderSettings.skybox = SingletonManager<VeltaTiaResourceManager>.Instance.skyboxDownload;
            yield return 0;
        }

        cacheSkyCubeName = skyBoxUrl;
    }

    /// <summary>
    /// Set when an ad starts while the video is already paused, so the end of that ad leaves the
    /// video paused. The three ads share this one flag.
    /// </summary>
    private bool beforePlayADIsPausing;

    /// <summary>
    /// Pauses a playing video through the infobar's pause button, so the infobar state follows; a
    /// video that is already paused is only noted.
    /// </summary>
    private void __onADPlay()
    {
        if (VideoPlayerInfobarLayer.Instance.GetState() == VideoPlayerInfobarEnum.Playing)
        {
            this.videoInfobarPanel.pauseBtn.listener();
        }
        else if (VideoPlayerInfobarLayer.Instance.GetState() == VideoPlayerInfobarEnum.Pause)
        {
            this.beforePlayADIsPausing = true;
        }
    }

    /// <summary>
    /// Resumes only a video that is paused and was not paused before the ad. Example: video
    /// playing, ad starts, the handler pauses it with the flag false; the ad ends and the play
    /// button fires. With the video paused by the user, the flag is set, and at the ad's end it is
    /// cleared while the video stays paused. If the video is not paused when the ad ends, the flag
    /// is left as it is.
    /// </summary>
    private void __onADEnd()
    {
        if (VideoPlayerInfobarLayer.Instance.GetState() == VideoPlayerInfobarEnum.Pause)
        {
            if (this.beforePlayADIsPausing)
            {
                this.beforePlayADIsPausing = false;
            }
            else
            {
                this.videoInfobarPanel.playBtn.listener();
            }
        }
    }

    #endregion
}
