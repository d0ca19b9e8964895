/*
 * Drives video player settings through nine lookup tables, each mapping an enum value to one
 * handler object for a setting such as play mode, scale, ratio or source. On creation the view
 * subscribes to eleven VIDEO_PLAYER event codes and fills every table. It then points each current
 * handler at its None entry and applies environment defaults for interaction, ratio and scale.
 * Execute routes an event code to a setter, and nine of the setters swap one current handler and
 * then reapply everything: Set runs on all nine handlers, then Change on all nine. The ratio-size
 * event and the barrage-clear event take separate paths that reapply nothing.
 */
using System.Collections.Generic;
using UnityEngine;

class PlayerView : VeltaTiaView
{
    /// <summary>
    /// Each table holds one handler instance per accepted enum value. Handlers are created once and
    /// reused, so switching back to an earlier value reuses the same object and any state it keeps.
    /// Looking up a value with no entry throws KeyNotFoundException.
    /// </summary>
    private Dictionary<VideoPlayModeEnum, BaseVideoPlayMode> videoModeDic;
    private Dictionary<VideoTypeEnum, BaseVideoType> videoTypeDic;
    private Dictionary<InteractiveMethodEnum, BaseInteractiveMethod> interactiveMehodDic;
    private Dictionary<VideoScaleEnum, BaseScale> videoScaleDic;
    /// <summary>
    /// Unlike the other tables this one is public. Its Ori entry is the Ratio_Ori instance that
    /// SetOriginalRatio writes the source size into.
    /// </summary>
    public Dictionary<VideoRatioEnum, BaseRatio> videoRatioDic;
    private Dictionary<VideoQualityEnum, BaseVideoQuality> videoQualityDic;
    private Dictionary<VideoBarrageEnum, BaseVideoBarrage> videoBarrageDic;
    private Dictionary<VideoSourceEnum, BaseVideoSource> videoSourceDic;
    private Dictionary<PlayTypeEnum, BasePlayType> playTypeDic;

    /// <summary>
    /// Order matters here: Init must run before InitWithSettings, because InitWithSettings indexes
    /// the filled tables. Both run after subscribing. OnViewDestroy unsubscribes the same eleven
    /// codes but leaves the tables and handlers as they are.
    /// </summary>
    public override void OnViewCreate()
    {
        base.OnViewCreate();
        // Listens on the VIDEO_PLAYER area for eleven event codes. Each Add must have a matching
        // Remove in OnViewDestroy, or the channel keeps a reference to a destroyed view.
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Add("SET_VIDEO_PLAY_MODE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Add("SET_VIDEO_TYPE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Add("SET_INTERACTIVE_METHOD", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Add("SET_VIDEO_SCALE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Add("SET_VIDEO_RATIO", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Add("SET_VIDEO_QUALITY", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Add("SET_VIDEO_BARRAGE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Add("SET_VIDEO_SOURCE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Add("SET_PLAY_TYPE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Add("SET_ORIGINAL_RATIO", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Add("CLEAN_VIEW_BARRAGE", this);
        Init();
        InitWithSettings();
    }
    public override void OnViewDestroy()
    {
        base.OnViewDestroy();
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Remove("SET_VIDEO_PLAY_MODE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Remove("SET_VIDEO_TYPE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Remove("SET_INTERACTIVE_METHOD", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Remove("SET_VIDEO_SCALE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Remove("SET_VIDEO_RATIO", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Remove("SET_VIDEO_QUALITY", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Remove("SET_VIDEO_BARRAGE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Remove("SET_VIDEO_SOURCE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Remove("SET_PLAY_TYPE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Remove("SET_ORIGINAL_RATIO", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_PLAYER).Remove("CLEAN_VIEW_BARRAGE", this);
    }
    /// <summary>
    /// For the nine setter codes the message is unboxed to int before the enum cast, so it must be
    /// a boxed int or an int-based enum; any other boxed type throws InvalidCastException.
    /// SET_ORIGINAL_RATIO expects a boxed Vector2, and CLEAN_VIEW_BARRAGE ignores the message. Any
    /// other code gets only the base handling.
    /// </summary>
    public override void Execute(string eventCode, object message)
    {
        base.Execute(eventCode, message);
        switch (eventCode)
        {
            case "SET_VIDEO_PLAY_MODE":
                SetVideoPlayMode((VideoPlayModeEnum)((int)message));
                break;
            case "SET_VIDEO_TYPE":
                SetVideoType((VideoTypeEnum)((int)message));
                break;
            case "SET_INTERACTIVE_METHOD":
                SetInteractiveMethod((InteractiveMethodEnum)((int)message));
                break;
            case "SET_VIDEO_SCALE":
                SetVideoScale((VideoScaleEnum)((int)message));
                break;
            case "SET_VIDEO_RATIO":
                SetVideoRatio((VideoRatioEnum)((int)message));
                break;
            case "SET_VIDEO_QUALITY":
                SetVideoQuality((VideoQualityEnum)((int)message));
                break;
            case "SET_VIDEO_BARRAGE":
                SetVideoBarrage((VideoBarrageEnum)((int)message));
                break;
            case "SET_VIDEO_SOURCE":
                SetVideoSource((VideoSourceEnum)((int)message));
                break;
            case "SET_PLAY_TYPE":
                SetPlayType((PlayTypeEnum)((int)message));
                break;
            case "SET_ORIGINAL_RATIO":
                SetOriginalRatio((Vector2)message);
                break;
            case "CLEAN_VIEW_BARRAGE":
                CleanViewBarrage();
                break;
        }
    }

    #region VideoPlayMode
    /// <summary>
    /// Once Init has run, each Current* property below always points at an entry of its own table,
    /// never at a separately created handler.
    /// </summary>
    private BaseVideoPlayMode CurrentVideoPlayMode { get; set; }
    /// <summary>
    /// Adds twenty entries, one per value. Dictionary.Add throws ArgumentException on a repeated
    /// key, so listing a value twice fails at creation. The null check turns a second call into a
    /// no-op that keeps the first handler instances.
    /// </summary>
    private void InitVideoPlayMode()
    {
        if (videoModeDic == null)
        {
            videoModeDic = new Dictionary<VideoPlayModeEnum, BaseVideoPlayMode>();
            videoModeDic.Add(VideoPlayModeEnum._2D, new ThreeD_2D());
            videoModeDic.Add(VideoPlayModeEnum._3DLeftRight, new ThreeD_LR());
            videoModeDic.Add(VideoPlayModeEnum._3DRightLeft, new ThreeD_RL());
            videoModeDic.Add(VideoPlayModeEnum._3DUpDown, new ThreeD_UD());
            videoModeDic.Add(VideoPlayModeEnum._3DDownUp, new ThreeD_DU());
            videoModeDic.Add(VideoPlayModeEnum._Original, new ThreeD_Ori());
            videoModeDic.Add(VideoPlayModeEnum._PanoLeftRight, new Pano_LR());
            videoModeDic.Add(VideoPlayModeEnum._PanoRightLeft, new Pano_RL());
            videoModeDic.Add(VideoPlayModeEnum._PanoUpDown, new Pano_UD());
            videoModeDic.Add(VideoPlayModeEnum._PanoDownUp, new Pano_DU());
            videoModeDic.Add(VideoPlayModeEnum._PanoOriginal, new Pano_2D());
            videoModeDic.Add(VideoPlayModeEnum._HalfLeftRight, new Half_LR());
            videoModeDic.Add(VideoPlayModeEnum._HalfRightLeft, new Half_RL());
            videoModeDic.Add(VideoPlayModeEnum._HalfUpDown, new Half_UD());
            videoModeDic.Add(VideoPlayModeEnum._HalfDownUp, new Half_DU());
            videoModeDic.Add(VideoPlayModeEnum._Half2D, new Half_2D());
            // The three _Youtube values map to the Cube_ handlers, while _Original maps to
            // ThreeD_Ori and _PanoOriginal to Pano_2D.
            videoModeDic.Add(VideoPlayModeEnum._Youtube2D, new Cube_2D());
            videoModeDic.Add(VideoPlayModeEnum._YoutubeLeftRight, new Cube_LR());
            videoModeDic.Add(VideoPlayModeEnum._YoutubeUpDown, new Cube_UD());
            videoModeDic.Add(VideoPlayModeEnum.None, new PlayMode_None());
        }
    }
    #endregion

    #region VideoType
    private BaseVideoType CurrentVideoType { get; set; }
    private void InitVideoType()
    {
        if (videoTypeDic == null)
        {
            videoTypeDic = new Dictionary<VideoTypeEnum, BaseVideoType>();
            videoTypeDic.Add(VideoTypeEnum.None, new VideoType_None());
            videoTypeDic.Add(VideoTypeEnum.ThreeD, new VideoType_ThreeD());
            videoTypeDic.Add(VideoTypeEnum.Pano, new VideoType_Pano());
            // HundredEighty maps to VideoType_HalfPano.
            videoTypeDic.Add(VideoTypeEnum.HundredEighty, new VideoType_HalfPano());
            videoTypeDic.Add(VideoTypeEnum.LockedThreeD, new VideoType_LockThreeD());
        }
    }
    #endregion

    #region InteractiveMethod
    private BaseInteractiveMethod CurrentInteractiveMethod { get; set; }
    /// <summary>
    /// Builds the interaction table with four handlers. Gaze becomes current later, in
    /// InitWithSettings, not here.
    /// </summary>
    private void InitInteractiveMedhod()
    {
        if (interactiveMehodDic == null)
        {
            interactiveMehodDic = new Dictionary<InteractiveMethodEnum, BaseInteractiveMethod>();
            interactiveMehodDic.Add(InteractiveMethodEnum.Gaze, new GazeInteractiveMethod());
            interactiveMehodDic.Add(InteractiveMethodEnum.Gear, new GearInteractiveMethod());
            interactiveMehodDic.Add(InteractiveMethodEnum.Controller, new ControllerInteractiveMethod());
            interactiveMehodDic.Add(InteractiveMethodEnum.None, new NoneInteractiveMethod());
        }
    }
    #endregion

    #region VideoScale
    private BaseScale CurrentVideoScale { get; set; }
    private void InitVideoScale()
    {
        if (videoScaleDic == null)
        {
            videoScaleDic = new Dictionary<VideoScaleEnum, BaseScale>();
            videoScaleDic.Add(VideoScaleEnum.Standard, new Scale_Standard());
            videoScaleDic.Add(VideoScaleEnum.Large, new Scale_Large());
            videoScaleDic.Add(VideoScaleEnum.Cinema, new Scale_Cinema());
            videoScaleDic.Add(VideoScaleEnum.iMax, new Scale_IMax());
            videoScaleDic.Add(VideoScaleEnum.None, new Scale_None());
        }
    }
    #endregion

    #region VideoRatio
    private BaseRatio CurrentVideoRatio { get; set; }
    private void InitVideoRatio()
    {
        if (videoRatioDic == null)
        {
            videoRatioDic = new Dictionary<VideoRatioEnum, BaseRatio>();
            videoRatioDic.Add(VideoRatioEnum.R43, new Ratio_43());
            videoRatioDic.Add(VideoRatioEnum.R169, new Ratio_169());
            videoRatioDic.Add(VideoRatioEnum.R1610, new Ratio_1610());
            // This Ratio_Ori is the same object SetOriginalRatio updates, so a size stored on it
            // stays there for whenever Ori is selected.
            videoRatioDic.Add(VideoRatioEnum.Ori, new Ratio_Ori());
            videoRatioDic.Add(VideoRatioEnum.None, new Ratio_None());
        }
    }
    #endregion

    #region VideoQuality
    private BaseVideoQuality CurrentVideoQuality { get; set; }
    private void InitVideoQuality()
    {
        if (videoQualityDic == null)
        {
            videoQualityDic = new Dictionary<VideoQualityEnum, BaseVideoQuality>();
            videoQualityDic.Add(VideoQualityEnum.High, new HighVideoQuality());
            videoQualityDic.Add(VideoQualityEnum.Original, new OriginalVideoQuality());
            videoQualityDic.Add(VideoQualityEnum.None, new NoneVideoQuality());
        }
    }
    #endregion

    #region VideoBarrage
    private BaseVideoBarrage CurrentVideoBarrage { get; set; }
    private void InitVideoBarrage()
    {
        if (videoBarrageDic == null)
        {
            videoBarrageDic = new Dictionary<VideoBarrageEnum, BaseVideoBarrage>();
            videoBarrageDic.Add(VideoBarrageEnum.Hide, new HideVideoBarrage());
            videoBarrageDic.Add(VideoBarrageEnum.Show, new ShowVideoBarrage());
            videoBarrageDic.Add(VideoBarrageEnum.None, new NoneVideoBarrage());
        }
    }
    #endregion

    #region VideoSource
    private BaseVideoSource CurrentVideoSource { get; set; }
    private void InitVideoSource()
    {
        if (videoSourceDic == null)
        {
            videoSourceDic = new Dictionary<VideoSourceEnum, BaseVideoSource>();
            videoSourceDic.Add(VideoSourceEnum.Cache, new CacheVideoSource());
            videoSourceDic.Add(VideoSourceEnum.Local, new LocalVideoSource());
            videoSourceDic.Add(VideoSourceEnum.Network, new NetworkVideoSource());
            videoSourceDic.Add(VideoSourceEnum.None, new NoneVideoSource());
        }
    }
    #endregion

    #region PlayType
    private BasePlayType CurrentPlayType { get; set; }
    private void InitPlayType()
    {
        if (playTypeDic == null)
        {
            playTypeDic = new Dictionary<PlayTypeEnum, BasePlayType>();
            playTypeDic.Add(PlayTypeEnum.Hand, new HandPlayType());
            playTypeDic.Add(PlayTypeEnum.VR, new VRPlayType());
            playTypeDic.Add(PlayTypeEnum.None, new NonePlayType());
        }
    }
    #endregion

    /// <summary>
    /// Fills all nine tables, then points every current handler at its None entry so that Set and
    /// Change never meet a null handler. Every table must keep a None entry, or the indexing here
    /// throws.
    /// </summary>
    private void Init()
    {
        InitVideoPlayMode();
        InitVideoType();
        InitInteractiveMedhod();
        InitVideoScale();
        InitVideoRatio();
        InitVideoQuality();
        InitVideoBarrage();
        InitVideoSource();
        InitPlayType();

        CurrentVideoPlayMode = videoModeDic[VideoPlayModeEnum.None];
        CurrentVideoType = videoTypeDic[VideoTypeEnum.None];
        CurrentInteractiveMethod = interactiveMehodDic[InteractiveMethodEnum.None];
        CurrentVideoScale = videoScaleDic[VideoScaleEnum.None];
        CurrentVideoRatio = videoRatioDic[VideoRatioEnum.None];
        CurrentVideoQuality = videoQualityDic[VideoQualityEnum.None];
        CurrentVideoBarrage = videoBarrageDic[VideoBarrageEnum.None];
        CurrentVideoSource = videoSourceDic[VideoSourceEnum.None];
        CurrentPlayType = playTypeDic[PlayTypeEnum.None];
    }

    /// <summary>
    /// Overrides three of the None defaults: interaction becomes Gaze, ratio becomes R169, and
    /// scale comes from the stored screen scale. For example, 2 selects Cinema, while 5 or -1 falls
    /// to the default branch and selects Large, the same as 1. No Set or Change runs here, so the
    /// handlers act only after the first setter event.
    /// </summary>
    private void InitWithSettings()
    {
        CurrentInteractiveMethod = interactiveMehodDic[InteractiveMethodEnum.Gaze];
        CurrentVideoRatio = videoRatioDic[VideoRatioEnum.R169];
        switch (SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getScreenScale())
        {
            case 0:
                CurrentVideoScale = videoScaleDic[VideoScaleEnum.Standard];
                break;
            case 1:
                CurrentVideoScale = videoScaleDic[VideoScaleEnum.Large];
                break;
            case 2:
                CurrentVideoScale = videoScaleDic[VideoScaleEnum.Cinema];
                break;
            case 3:
                CurrentVideoScale = videoScaleDic[VideoScaleEnum.iMax];
                break;
            default:
                CurrentVideoScale = videoScaleDic[VideoScaleEnum.Large];
                break;
        }
    }

    /// <summary>
    /// Calls Set on every current handler in a fixed order, not only on the one that changed, so a
    /// handler whose value stayed the same is set again as well.
    /// </summary>
    private void Set()
    {
        CurrentVideoPlayMode.Set();
        CurrentVideoType.Set();
        CurrentInteractiveMethod.Set();
        CurrentVideoScale.Set();
        CurrentVideoRatio.Set();
        CurrentVideoQuality.Set();
        CurrentVideoBarrage.Set();
        CurrentVideoSource.Set();
        CurrentPlayType.Set();
    }

    /// <summary>
    /// Runs only after Set has finished for all nine handlers, so each Change call sees every
    /// handler already set. The order across handlers matches Set.
    /// </summary>
    private void Change()
    {
        CurrentVideoPlayMode.Change();
        CurrentVideoType.Change();
        CurrentInteractiveMethod.Change();
        CurrentVideoScale.Change();
        CurrentVideoRatio.Change();
        CurrentVideoQuality.Change();
        CurrentVideoBarrage.Change();
        CurrentVideoSource.Change();
        CurrentPlayType.Change();
    }

    #region SetModel
    /// <summary>
    /// Every setter below follows one pattern: swap a single current handler from its table, then
    /// run Set and Change across all nine. For example, SET_VIDEO_SCALE with Cinema replaces
    /// CurrentVideoScale, then makes nine Set calls followed by nine Change calls. A value with no
    /// table entry throws before the current handler is replaced, so the old handler stays in
    /// place.
    /// </summary>
    private void SetVideoPlayMode(VideoPlayModeEnum videoPlayModeEnum)
    {
        CurrentVideoPlayMode = videoModeDic[videoPlayModeEnum];
        Set();
        Change();
    }

    private void SetVideoType(VideoTypeEnum videoTypeEnum)
    {
        CurrentVideoType = videoTypeDic[videoTypeEnum];
        Set();
        Change();
    }

    private void SetInteractiveMethod(InteractiveMethodEnum interactiveMehodEnum)
    {
        CurrentInteractiveMethod = interactiveMehodDic[interactiveMehodEnum];
        Set();
        Change();
    }

    private void SetVideoScale(VideoScaleEnum videoScaleEnum)
    {
        CurrentVideoScale = videoScaleDic[videoScaleEnum];
        Set();
        Change();
    }

    private void SetVideoRatio(VideoRatioEnum videoRatioEnum)
    {
        CurrentVideoRatio = videoRatioDic[videoRatioEnum];
        Set();
        Change();
    }

    private void SetVideoQuality(VideoQualityEnum videoQualityEnum)
    {
        CurrentVideoQuality = videoQualityDic[videoQualityEnum];
        Set();
        Change();
    }

    private void SetVideoBarrage(VideoBarrageEnum videoBarrageEnum)
    {
        CurrentVideoBarrage = videoBarrageDic[videoBarrageEnum];
        Set();
        Change();
    }

    private void SetVideoSource(VideoSourceEnum videoSourceEnum)
    {
        CurrentVideoSource = videoSourceDic[videoSourceEnum];
        Set();
        Change();
    }

    private void SetPlayType(PlayTypeEnum playTypeEnum)
    {
        CurrentPlayType = playTypeDic[playTypeEnum];
        Set();
        Change();
    }

    /// <summary>
    /// Stores the size on the shared Ratio_Ori whether or not Ori is the current ratio. No Set or
    /// Change runs, so nothing is reapplied until a later setter event. Relies on InitVideoRatio
    /// having placed a Ratio_Ori under Ori.
    /// </summary>
    private void SetOriginalRatio(Vector2 oriSize)
    {
        Ratio_Ori oriRatio = videoRatioDic[VideoRatioEnum.Ori] as Ratio_Ori;
        oriRatio.OriSize = oriSize;
    }

    /// <summary>
    /// Clears barrage on both the info bar panel and the hand panel, whichever barrage handler is
    /// current, and leaves that handler unchanged.
    /// </summary>
    private void CleanViewBarrage()
    {
        SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel).ClearAllVideoBarrage();
        SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel).ClearAllVideoBarrage();
    }
    #endregion
}
