/*
 * Connects the VR video infobar's gaze regions and buttons to a set of singleton state layers, the
 * VideoPanel, the VideoManager and analytics calls. AddEvent subscribes nearly every handler and
 * caches the player; AddPlayerEvent, which needs that cached player, then routes buffering,
 * playing and time events into infobar state and time strings. Most handlers switch one layer with
 * ChangeState and keep the returned state object, while branches read the live state through each
 * layer's GetState. Update copies the time strings and seek value into the Text fields and slider
 * every frame. A five-second HideTimer coroutine, restarted whenever the gaze leaves the mode or
 * pano regions, folds the mode menu or hides the infobar.
 */
using UnityEngine;
using System.Collections;
using Libs.Core;
using Libs.Utils;
using DG.Tweening;
using UnityEngine.UI;
using System.Text;
using UGUIExt;
using System.Collections.Generic;

/// <summary>
/// Panel that owns no playback itself: every action is forwarded to VideoPanel, VideoManager,
/// NetworkManager, PanelManager or one of the infobar state layers, so most methods here are
/// one-line dispatchers whose effect lives in those collaborators.
/// </summary>
public class VideoInfobarPanel : BasePanel
{
    /// <summary>
    /// Receives every display change made here (barrage, quality, scale, ratio, video type, play
    /// mode, player infobar state), and its onHeadRise event is subscribed in AddEvent.
    /// </summary>
    public VideoPanel videoPanel;
    /// <summary>
    /// Fed the same clamped seek value and time strings as this panel in __onTimeChange, so its own
    /// progress display tracks the player without subscribing itself.
    /// </summary>
    public HandPanel handPanel;

    #region 光标触发区域
    [Header("光标触发区域")]
    public GameObject panoBtnTrigger;
    /// <summary>
    /// Gaze regions whose enter and exit handlers only toggle UIManager.isShowCursor; the mode
    /// region also stops and restarts the auto-hide timer.
    /// </summary>
    public GameObject threeDBtnTrigger;
    public GameObject unlockBtnTrigger;
    public GameObject modeCursorTrigger;
    #endregion

    #region 容器
    [Header("容器")]
    public GameObject InfobarContainer;
    public GameObject isPanoLocal;
    public GameObject isThreeDLocal;
    public GameObject isPanoRecommand;
    public GameObject isThreeDRecommand;
    public GameObject threeDRecommandContainer;
    public CanvasGroup InfobarBG;
    public CanvasGroup PanoRecommandContainerCanvasGroup;
    public CanvasGroup ShowInfobarCanvasGroup;
    public CanvasGroup RecenterCanvasGroup;
    public GameObject VolumeContainer;
    public GameObject BrightnessContainer;
    public GameObject QualityContainer;
    public GameObject ScaleContainer;
    public GameObject RatioContainer;
    public GameObject BarrageContainer;
    public GameObject modeContainer;
    public GameObject lockPlayAgainContainer;
    /// <summary>
    /// Cached yield instruction shared by BarrageDelay and CollectDelay so each one-second cooldown
    /// does not allocate a new WaitForSeconds.
    /// </summary>
    private WaitForSeconds waitOneSecond = new WaitForSeconds(1);
    #endregion

    #region 音量
    [Header("音量")]
    public GameObject volumeTrigger;
    /// <summary>
    /// InfobarTriggerController exposes a parameterless listener delegate; AddEvent adds handlers
    /// to it, and other handlers invoke such delegates directly to reuse a button's behaviour.
    /// </summary>
    public InfobarTriggerController showVolumeBtn;
    public InfobarTriggerController hideVolumeBtn;
    public GameObject volumeUp;
    public GameObject volumeDown;
    public GameObject volumeUpSelect;
    public GameObject volumeDownSelect;
    public Text volumeText;
    #endregion

    #region 亮度
    [Header("亮度")]
    public GameObject brightnessTrigger;
    public InfobarTriggerController showBrightnessBtn;
    public InfobarTriggerController hideBrightnessBtn;
    public GameObject brightnessUp;
    public GameObject brightnessDown;
    public GameObject brightnessUpSelect;
    public GameObject brightnessDownSelect;
    public Text brightnessText;
    #endregion

    #region 弹幕
    [Header("弹幕")]
    public InfobarTriggerController showBarrageBtn;
    public InfobarTriggerController hideBarrageBtn;
    public GameObject barrageCanvas;
    public RectTransform barrageCanvasRect;
    public CanvasGroup barrageCanvasCanvasGroup;
    #endregion

    #region 清晰度
    [Header("清晰度")]
    public InfobarTriggerController showQualityBtn;
    public InfobarTriggerController hideQualityBtn;
    /// <summary>
    /// Clicking either quality button raises VideoManager.isChangeVideoUrl before handing the new
    /// quality to VideoPanel.
    /// </summary>
    public InfobarTriggerController highQualityBtn;
    public InfobarTriggerController originalQualityBtn;
    public SelectableGraphic.SpriteState highQualitySprite;
    public SelectableGraphic.SpriteState hideHighQualitySprite;
    public SelectableGraphic.SpriteState originalQualitySprite;
    public SelectableGraphic.SpriteState hideOriginalQualitySprite;
    #endregion

    #region 缩放
    [Header("缩放")]
    public GameObject scaleTrigger;
    public InfobarTriggerController showScaleBtn;
    public InfobarTriggerController hideScaleBtn;
    /// <summary>
    /// Each scale button maps to one VideoScaleEnum value passed straight to
    /// videoPanel.setVideoScale; nothing here stores the choice.
    /// </summary>
    public InfobarTriggerController standardScaleBtn;
    public InfobarTriggerController largeScaleBtn;
    public InfobarTriggerController cinemaScaleBtn;
    public InfobarTriggerController imaxScaleBtn;
    public Text standardText;
    public Text largeText;
    public Text cinemaText;
    public Text imaxText;
    #endregion
    #region 比例
    [Header("比例")]
    public GameObject ratioTrigger;
    public InfobarTriggerController showRatioBtn;
    public InfobarTriggerController hideRatioBtn;
    /// <summary>
    /// Each ratio button maps to one VideoRatioEnum value passed straight to
    /// videoPanel.setVideoRatio.
    /// </summary>
    public InfobarTriggerController ratio169Btn;
    public InfobarTriggerController ratio43Btn;
    public InfobarTriggerController ratioOriginalBtn;
    public Text ratio169Text;
    public Text ratio43Text;
    public Text ratioOriginalText;
    #endregion

    #region 模式选择
    [Header("模式选择")]
    public GameObject modeRect;
    public InfobarTriggerController showModeBtn;
    public Text currentModeText;
    /// <summary>
    /// Each mode button writes three flag strings onto currentVideo and then sets a video type and
    /// play mode on VideoPanel; see __onThreeDModeBtnClick for the flag table.
    /// </summary>
    public InfobarTriggerController ThreeDMode;
    public Text ThreeDModeText;
    public InfobarTriggerController ThreeDUDMode;
    public Text ThreeDUDModeText;
    public InfobarTriggerController ThreeDLRMode;
    public Text ThreeDLRModeText;
    public InfobarTriggerController HalfMode;
    public Text HalfModeText;
    public InfobarTriggerController HalfUDMode;
    public Text HalfUDModeText;
    public InfobarTriggerController HalfLRMode;
    public Text HalfLRModeText;
    public InfobarTriggerController PanoMode;
    public Text PanoModeText;
    public InfobarTriggerController PanoUDMode;
    public Text PanoUDModeText;
    public InfobarTriggerController PanoLRMode;
    public Text PanoLRModeText;
    public InfobarTriggerController modeBackBtn;
    #endregion

    #region 全景影片推荐
    [Header("全景影片推荐")]
    public InfobarTriggerController recommandPlay;
    public Text videoNameText;
    public RawImage videoImg;
    /// <summary>
    /// Video being played; the mode buttons rewrite its is180/isOver/is3D strings, and play-again,
    /// collect and download all act on it, so it must be set before any of those buttons can be
    /// clicked.
    /// </summary>
    public VideoVo currentVideo;
    /// <summary>
    /// Candidate for the recommend button; a null value makes that button do nothing.
    /// </summary>
    public VideoVo nextVideo;
    public RecommandVO recommandVO;

    #endregion

    #region 3D影片推荐
    [Header("3D影片推荐")]
    public RecommandContainer recommandContainer;
    /// <summary>
    /// Collect and cancel-collect buttons replace each other on click, and CollectDelay blocks both
    /// for a second afterwards.
    /// </summary>
    public GameObject collectContainer;
    public InfobarTriggerController collect;
    public InfobarTriggerController cancelCollect;
    public GameObject downloadContainer;
    public InfobarTriggerController download;
    public InfobarTriggerController canceldownload;
    public CanvasGroup introduceBGCanvasGroup;
    public CanvasGroup recommandBGCanvasGroup;
    public RectTransform introduceRectTransform;
    public RectTransform recommandRectTransform;
    #endregion

    #region 视频播放
    [Header("视频播放")]
    public InfobarTriggerController playBtn;
    public InfobarTriggerController pauseBtn;
    public InfobarTriggerController playAgainBtn;
    public InfobarTriggerController lockPlayAgainBtn;

    /// <summary>
    /// Display-only progress bar written from seekValue in Update; seeking reads inputSlider
    /// instead.
    /// </summary>
    public Slider timeSlider;
    /// <summary>
    /// Its value is treated as a fraction of Player.Length: Update turns it into the preview time
    /// string, and __onSeekPosition hands it to VideoManager.SetSeekBarValue.
    /// </summary>
    public Slider inputSlider;
    public VideoTriggerController inputSliderTrigger;

    public Text currentTimeText;
    public Text inputTimeText;
    public Text totalTimeText;

    public RectTransform inputTimeRectTransform;
    public RectTransform inputSliderRectTransform;

    /// <summary>
    /// Assigned in AddEvent from VideoManager.currentPlayer; AddPlayerEvent, RemovePlayerEvent and
    /// Update all dereference it, so AddEvent has to run first.
    /// </summary>
    private AbstractPlayer Player;

    /// <summary>
    /// Replaced with new values from VideoManager.CaclulateTimeStr rather than appended to, then
    /// read by Update.
    /// </summary>
    public StringBuilder currentStringBuilder = new StringBuilder();
    public StringBuilder totalStringBuilder = new StringBuilder();
    public StringBuilder inputStringBuilder = new StringBuilder();

    /// <summary>
    /// Player.Position clamped to 0..1 in __onTimeChange and copied to timeSlider in Update.
    /// </summary>
    public float seekValue;
    #endregion


    #region 其他
    [Header("其他")]
    public Text currentVideoNameText;
    public RectTransform currentVideoNameBG;
    public InfobarTriggerController showInfobarBtn;
    public InfobarTriggerController hideInfobarBtn;
    public InfobarTriggerController backInfobarBtn;
    public InfobarTriggerController lockInfobarBtn;
    public InfobarTriggerController unlockInfobarBtn;
    public InfobarTriggerController recenterBtn;

    /// <summary>
    /// Each field holds the object returned by the last ChangeState on its layer; decisions in this
    /// class query the layers' GetState instead of these fields.
    /// </summary>
    public BaseSelectInfobarState currentSelectInfobarState;
    public BaseDisplayInfobarState currentDisplayInfobarState;
    public BaseVolumeChangeInfobarState currentVolumeChangeInfobarState;
    public BaseBrightnessChangeInfobarState currentBrightnessChangeInfobarState;
    public BaseVideoPlayerInfobarState currentVideoPlayerInfobarState;
    public BaseVideoTypeInfobarState currentVideoTypeInfobarState;
    public BaseIsLocalInfobarState currentIsLocalInfobarState;
    public BaseQualityEnableInfobarState currentQualityEnableInfobarState;
    public BaseRecommandInfobarState currentRecommandInfobarState;

    [HideInInspector]
    public bool ShowHandVRBack;

    #endregion

    #region  加/删事件
    /// <summary>
    /// Subscribes every UI, gaze, player-source, head-rise, network and notice-button handler. C#
    /// event += does not deduplicate, so calling this twice without RemoveEvent makes each handler
    /// fire twice.
    /// </summary>
    public void AddEvent()
    {
        Libs.Utils.EventTriggerListener.Get(threeDBtnTrigger).onEnter += __onThreeDTriggerEnter;
        Libs.Utils.EventTriggerListener.Get(threeDBtnTrigger).onExit += __onThreeDTriggerExit;
        Libs.Utils.EventTriggerListener.Get(unlockBtnTrigger).onEnter += __onLockThreeDTriggerEnter;
        Libs.Utils.EventTriggerListener.Get(unlockBtnTrigger).onExit += __onLockThreeDTriggerExit;
        Libs.Utils.EventTriggerListener.Get(modeCursorTrigger).onEnter += __onModeTriggerEnter;
        Libs.Utils.EventTriggerListener.Get(modeCursorTrigger).onExit += __onModeTriggerExit;

        Libs.Utils.EventTriggerListener.Get(volumeTrigger).onExit += __onVolumeTriggerExit;


        showVolumeBtn.listener += __onShowVolumeBtnClick;
        hideVolumeBtn.listener += __onHideVolumeBtnClick;
        // Enter is watched on the plain arrow and exit on its Select counterpart, so the reset to
        // Normal fires when the gaze leaves the Select object, not the plain one; the brightness
        // arrows below follow the same pattern.
        Libs.Utils.EventTriggerListener.Get(volumeUp).onEnter += __onVolumeUpBtnEnter;
        Libs.Utils.EventTriggerListener.Get(volumeUpSelect).onExit += __onVolumeUpBtnExit;
        Libs.Utils.EventTriggerListener.Get(volumeDown).onEnter += __onVolumeDownBtnEnter;
        Libs.Utils.EventTriggerListener.Get(volumeDownSelect).onExit += __onVolumeDownBtnExit;

        Libs.Utils.EventTriggerListener.Get(brightnessTrigger).onExit += __onBrightnessTriggerExit;
        showBrightnessBtn.listener += __onShowBrightnessBtnClick;
        hideBrightnessBtn.listener += __onHideBrightnessBtnClick;
        Libs.Utils.EventTriggerListener.Get(brightnessUp).onEnter += __onBrightnessUpBtnEnter;
        Libs.Utils.EventTriggerListener.Get(brightnessUpSelect).onExit += __onBrightnessUpBtnExit;
        Libs.Utils.EventTriggerListener.Get(brightnessDown).onEnter += __onBrightnessDownBtnEnter;
        Libs.Utils.EventTriggerListener.Get(brightnessDownSelect).onExit += __onBrightnessDownBtnExit;

        showBarrageBtn.listener += __onShowBarrageBtnClick;
        hideBarrageBtn.listener += __onHideBarrageBtnClick;

        showQualityBtn.listener += __onShowQualityBtnClick;
        hideQualityBtn.listener += __onHideQualityBtnClick;
        highQualityBtn.listener += __onHighQualityBtnClick;
        originalQualityBtn.listener += __onOriginalQualityBtnClick;

        showScaleBtn.listener += __onShowScaleBtnClick;
        hideScaleBtn.listener += __onHideScaleBtnClick;
        Libs.Utils.EventTriggerListener.Get(scaleTrigger).onExit += __onScaleTriggerExit;
        standardScaleBtn.listener += __onStandardBtnClick;
        largeScaleBtn.listener += __onLargeBtnClick;
        cinemaScaleBtn.listener += __onCinemaBtnClick;
        imaxScaleBtn.listener += __onIMaxBtnClick;

        showRatioBtn.listener += __onShowRatioBtnClick;
        hideRatioBtn.listener += __onHideRatioBtnClick;
        Libs.Utils.EventTriggerListener.Get(ratioTrigger).onExit += __onRatioTriggerExit;
        ratio169Btn.listener += __on169BtnClick;
        ratio43Btn.listener += __on43BtnClick;
        ratioOriginalBtn.listener += __onOriginalBtnClick;

        showModeBtn.listener += __onShowModeBtnClick;
        modeBackBtn.listener += __onModeBackBtnClick;
        ThreeDMode.listener += __onThreeDModeBtnClick;
        ThreeDUDMode.listener += __onThreeDUDModeBtnClick;
        ThreeDLRMode.listener += __onThreeDLRModeBtnClick;
        HalfMode.listener += __onHalfModeBtnClick;
        HalfUDMode.listener += __onHalfUDModeBtnClick;
        HalfLRMode.listener += __onHalfLRModeBtnClick;
        PanoMode.listener += __onPanoModeBtnClick;
        PanoUDMode.listener += __onPanoUDModeBtnClick;
        PanoLRMode.listener += __onPanoLRModeBtnClick;

        recommandPlay.listener += __onPlayeRecommandVideo;

        collect.listener += __onCollectBtnClick;
        cancelCollect.listener += __onCancelCollectBtnClick;
        download.listener += __onDownloadBtnClick;
        // Hover handlers on the introduce and recommend areas only take effect while the recommend
        // layer is not in its No state.
        Libs.Utils.EventTriggerListener.Get(introduceRectTransform.gameObject).onEnter += __onIntroduceEnter;
        Libs.Utils.EventTriggerListener.Get(introduceRectTransform.gameObject).onExit += __onIntroduceExit;
        Libs.Utils.EventTriggerListener.Get(recommandRectTransform.gameObject).onEnter += __onRecommandEnter;
        Libs.Utils.EventTriggerListener.Get(recommandRectTransform.gameObject).onExit += __onRecommandeExit;


        // The reference is captured once; if VideoManager later swaps currentPlayer, this field
        // and the player events keep pointing at the old instance until AddEvent runs again.
        Player = SingletonManager<VideoManager>.Instance.currentPlayer;
        playBtn.listener += __onPlayBtnClick;
        pauseBtn.listener += __onPauseBtnClick;
        playAgainBtn.listener += __onPlayeAgainClick;
        lockPlayAgainBtn.listener += __onlockPlayAgainClick;
        inputSliderTrigger.listener += __onSeekPosition;

        showInfobarBtn.listener += __onShowInfobarBtnClick;
        hideInfobarBtn.listener += __onHideInfobarBtnClick;
        backInfobarBtn.listener += __onBackInfobarBtnClick;
        lockInfobarBtn.listener += __onLockInfobarBtnClick;
        unlockInfobarBtn.listener += __onUnlockInfobarBtnClick;
        recenterBtn.listener += __onRecenterBtnClick;
        // Head-rise events hide the infobar; see __onRaiseHead.
        videoPanel.onHeadRise += __onRaiseHead;
        SingletonManager<VELTATIAManager>.Instance.OnNetworkChange += __onNetworkChange;
        // The NoticePanel buttons are looked up again on every call; RemoveEvent repeats the same
        // lookups, and -= only detaches the handlers if those lookups return the same controllers.
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).goonBtn.GetComponent<TriggerController>().listener += __onNoticeGoonBtnClick;
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).backBtn.GetComponent<TriggerController>().listener += __onNoticeBackBtnClick;
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).downloadConfirm.GetComponent<TriggerController>().listener += __onDownloadGoonBtnClick;
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).downloadCancel.GetComponent<TriggerController>().listener += __onDownloadCancelBtnClick;
    }

    /// <summary>
    /// Mirror of AddEvent; removing a handler that is not attached is a no-op for C# delegates, so
    /// calling this without a prior AddEvent does not throw for the delegates themselves. Player is
    /// left as it was.
    /// </summary>
    public void RemoveEvent()
    {
        Libs.Utils.EventTriggerListener.Get(threeDBtnTrigger).onEnter -= __onThreeDTriggerEnter;
        Libs.Utils.EventTriggerListener.Get(threeDBtnTrigger).onExit -= __onThreeDTriggerExit;
        Libs.Utils.EventTriggerListener.Get(unlockBtnTrigger).onEnter -= __onLockThreeDTriggerEnter;
        Libs.Utils.EventTriggerListener.Get(unlockBtnTrigger).onExit -= __onLockThreeDTriggerExit;
        Libs.Utils.EventTriggerListener.Get(modeCursorTrigger).onEnter -= __onModeTriggerEnter;
        Libs.Utils.EventTriggerListener.Get(modeCursorTrigger).onExit -= __onModeTriggerExit;

        Libs.Utils.EventTriggerListener.Get(volumeTrigger).onExit -= __onVolumeTriggerExit;


        showVolumeBtn.listener -= __onShowVolumeBtnClick;
        hideVolumeBtn.listener -= __onHideVolumeBtnClick;
        Libs.Utils.EventTriggerListener.Get(volumeUp).onEnter -= __onVolumeUpBtnEnter;
        Libs.Utils.EventTriggerListener.Get(volumeUpSelect).onExit -= __onVolumeUpBtnExit;
        Libs.Utils.EventTriggerListener.Get(volumeDown).onEnter -= __onVolumeDownBtnEnter;
        Libs.Utils.EventTriggerListener.Get(volumeDownSelect).onExit -= __onVolumeDownBtnExit;

        Libs.Utils.EventTriggerListener.Get(brightnessTrigger).onExit -= __onBrightnessTriggerExit;
        showBrightnessBtn.listener -= __onShowBrightnessBtnClick;
        hideBrightnessBtn.listener -= __onHideBrightnessBtnClick;
        Libs.Utils.EventTriggerListener.Get(brightnessUp).onEnter -= __onBrightnessUpBtnEnter;
        Libs.Utils.EventTriggerListener.Get(brightnessUpSelect).onExit -= __onBrightnessUpBtnExit;
        Libs.Utils.EventTriggerListener.Get(brightnessDown).onEnter -= __onBrightnessDownBtnEnter;
        Libs.Utils.EventTriggerListener.Get(brightnessDownSelect).onExit -= __onBrightnessDownBtnExit;

        showBarrageBtn.listener -= __onShowBarrageBtnClick;
        hideBarrageBtn.listener -= __onHideBarrageBtnClick;

        showQualityBtn.listener -= __onShowQualityBtnClick;
        hideQualityBtn.listener -= __onHideQualityBtnClick;
        highQualityBtn.listener -= __onHighQualityBtnClick;
        originalQualityBtn.listener -= __onOriginalQualityBtnClick;

        showScaleBtn.listener -= __onShowScaleBtnClick;
        hideScaleBtn.listener -= __onHideScaleBtnClick;
        Libs.Utils.EventTriggerListener.Get(scaleTrigger).onExit -= __onScaleTriggerExit;
        standardScaleBtn.listener -= __onStandardBtnClick;
        largeScaleBtn.listener -= __onLargeBtnClick;
        cinemaScaleBtn.listener -= __onCinemaBtnClick;
        imaxScaleBtn.listener -= __onIMaxBtnClick;

        showRatioBtn.listener -= __onShowRatioBtnClick;
        hideRatioBtn.listener -= __onHideRatioBtnClick;
        Libs.Utils.EventTriggerListener.Get(ratioTrigger).onExit -= __onRatioTriggerExit;
        ratio169Btn.listener -= __on169BtnClick;
        ratio43Btn.listener -= __on43BtnClick;
        ratioOriginalBtn.listener -= __onOriginalBtnClick;

        showModeBtn.listener -= __onShowModeBtnClick;
        modeBackBtn.listener -= __onModeBackBtnClick;
        ThreeDMode.listener -= __onThreeDModeBtnClick;
        ThreeDUDMode.listener -= __onThreeDUDModeBtnClick;
        ThreeDLRMode.listener -= __onThreeDLRModeBtnClick;
        HalfMode.listener -= __onHalfModeBtnClick;
        HalfUDMode.listener -= __onHalfUDModeBtnClick;
        HalfLRMode.listener -= __onHalfLRModeBtnClick;
        PanoMode.listener -= __onPanoModeBtnClick;
        PanoUDMode.listener -= __onPanoUDModeBtnClick;
        PanoLRMode.listener -= __onPanoLRModeBtnClick;

        recommandPlay.listener -= __onPlayeRecommandVideo;

        collect.listener -= __onCollectBtnClick;
        cancelCollect.listener -= __onCancelCollectBtnClick;
        download.listener -= __onDownloadBtnClick;
        Libs.Utils.EventTriggerListener.Get(introduceRectTransform.gameObject).onEnter -= __onIntroduceEnter;
        Libs.Utils.EventTriggerListener.Get(introduceRectTransform.gameObject).onExit -= __onIntroduceExit;
        Libs.Utils.EventTriggerListener.Get(recommandRectTransform.gameObject).onEnter -= __onRecommandEnter;
        Libs.Utils.EventTriggerListener.Get(recommandRectTransform.gameObject).onExit -= __onRecommandeExit;


        playBtn.listener -= __onPlayBtnClick;
        pauseBtn.listener -= __onPauseBtnClick;
        playAgainBtn.listener -= __onPlayeAgainClick;
        lockPlayAgainBtn.listener -= __onlockPlayAgainClick;
        inputSliderTrigger.listener -= __onSeekPosition;

        showInfobarBtn.listener -= __onShowInfobarBtnClick;
        hideInfobarBtn.listener -= __onHideInfobarBtnClick;
        backInfobarBtn.listener -= __onBackInfobarBtnClick;
        lockInfobarBtn.listener -= __onLockInfobarBtnClick;
        unlockInfobarBtn.listener -= __onUnlockInfobarBtnClick;
        recenterBtn.listener -= __onRecenterBtnClick;
        videoPanel.onHeadRise -= __onRaiseHead;
        SingletonManager<VELTATIAManager>.Instance.OnNetworkChange -= __onNetworkChange;
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).goonBtn.GetComponent<TriggerController>().listener -= __onNoticeGoonBtnClick;
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).backBtn.GetComponent<TriggerController>().listener -= __onNoticeBackBtnClick;
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).downloadConfirm.GetComponent<TriggerController>().listener -= __onDownloadGoonBtnClick;
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).downloadCancel.GetComponent<TriggerController>().listener -= __onDownloadCancelBtnClick;
    }

    #region 视频播放器
    /// <summary>
    /// Requires Player from AddEvent. Buffering and playing events only change the player infobar
    /// state, and time changes only refresh the cached strings that Update then displays.
    /// </summary>
    public void AddPlayerEvent()
    {
        Player.OnPlaying += __onPlaying;
        Player.OnBuffering += __onBuffering;
        Player.OnTimeChange += __onTimeChange;
    }

    public void RemovePlayerEvent()
    {
        Player.OnPlaying -= __onPlaying;
        Player.OnBuffering -= __onBuffering;
        Player.OnTimeChange -= __onTimeChange;
    }
    #endregion
    #endregion

    #region 显示信息栏
    /// <summary>
    /// Stops the pending auto-hide countdown and forces the cursor on while the gaze is inside the
    /// pano region.
    /// </summary>
    public void __onPanoTriggerEnter(GameObject go)
    {
        __onPanoTriggerStopTimer(go);
        SingletonManager<UIManager>.Instance.isShowCursor = true;
    }

    /// <summary>
    /// Restarts the five-second countdown on every exit. The cursor is hidden only when the infobar
    /// is not shown and the video is neither ended nor not ready; in those three states it stays
    /// visible so the end or loading UI can still be aimed at.
    /// </summary>
    public void __onPanoTriggerExit(GameObject go)
    
    {
        __onPanoTriggerStartTimer(go);
        if (DisplayInfobarLayer.Instance.GetState() == DisplayEnum.Show || VideoPlayerInfobarLayer.Instance.GetState() == VideoPlayerInfobarEnum.End
            || VideoPlayerInfobarLayer.Instance.GetState() == VideoPlayerInfobarEnum.Notready)
        {
            return;
        }

        SingletonManager<UIManager>.Instance.isShowCursor = false;
    }

    /// <summary>
    /// Inverse of the pano region: entering the 3D region hides the cursor, except under the same
    /// three conditions that keep it visible.
    /// </summary>
    public void __onThreeDTriggerEnter(GameObject go)
    {
        if (DisplayInfobarLayer.Instance.GetState() == DisplayEnum.Show || VideoPlayerInfobarLayer.Instance.GetState() == VideoPlayerInfobarEnum.End
            || VideoPlayerInfobarLayer.Instance.GetState() == VideoPlayerInfobarEnum.Notready)
        {
            return;
        }

        SingletonManager<UIManager>.Instance.isShowCursor = false;
    }

    /// <summary>
    /// Leaving the 3D region always shows the cursor again.
    /// </summary>
    private void __onThreeDTriggerExit(GameObject go)
    {
        SingletonManager<UIManager>.Instance.isShowCursor = true;
    }

    /// <summary>
    /// In the locked region the cursor logic is reversed and unconditional: shown on enter, hidden
    /// on exit.
    /// </summary>
    private void __onLockThreeDTriggerEnter(GameObject go)
    {
        SingletonManager<UIManager>.Instance.isShowCursor = true;
    }

    private void __onLockThreeDTriggerExit(GameObject go)
    {
        SingletonManager<UIManager>.Instance.isShowCursor = false;
    }

    private void __onModeTriggerEnter(GameObject go)
    {
        // Cancels any pending auto-hide so the mode menu stays open while the gaze is on it.
        StopTimer();
        SingletonManager<UIManager>.Instance.isShowCursor = true;
    }

    /// <summary>
    /// Stopping first keeps a single HideTimer running, so the five seconds always count from the
    /// most recent exit rather than an earlier one.
    /// </summary>
    private void __onModeTriggerExit(GameObject go)
    {
        StopTimer();
        StartTimer();
    }

    /// <summary>
    /// Same stop-then-start restart as __onModeTriggerExit.
    /// </summary>
    public void __onPanoTriggerStartTimer(GameObject go)
    {
        StopTimer();
        StartTimer();
    }

    public void __onPanoTriggerStopTimer(GameObject go)
    {
        StopTimer();
    }

    #endregion

    #region 调整音量

    /// <summary>
    /// Opens the volume popup. The analytics branch treats every video type other than ThreeD as
    /// pano; the same split appears in the other handlers that report per type.
    /// </summary>
    private void __onShowVolumeBtnClick()
    {
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Volume);

        if (VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.ThreeD)
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DVolume();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImm3DVolume();
        }
        else
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImmPanoVolume();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImmPanoVolume();
        }
    }

    private void __onHideVolumeBtnClick()
    {
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Normal);
    }

    /// <summary>
    /// Gaze on the up or down arrow sets the volume-change layer to Up or Down, and leaving the
    /// Select object sets it back to Normal.
    /// </summary>
    private void __onVolumeUpBtnEnter(GameObject go)
    {
        currentVolumeChangeInfobarState = VolumeChangeInfobarLayer.Instance.ChangeState(VolumeChangeEnum.Up);
    }

    private void __onVolumeUpBtnExit(GameObject go)
    {
        currentVolumeChangeInfobarState = VolumeChangeInfobarLayer.Instance.ChangeState(VolumeChangeEnum.Normal);
    }

    private void __onVolumeDownBtnEnter(GameObject go)
    {
        currentVolumeChangeInfobarState = VolumeChangeInfobarLayer.Instance.ChangeState(VolumeChangeEnum.Down);
    }

    private void __onVolumeDownBtnExit(GameObject go)
    {
        currentVolumeChangeInfobarState = VolumeChangeInfobarLayer.Instance.ChangeState(VolumeChangeEnum.Normal);
    }

    private void __onVolumeTriggerExit(GameObject go)
    {
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Normal);
    }
    #endregion

    #region 调整亮度

    /// <summary>
    /// Brightness counterpart of __onShowVolumeBtnClick, with the same ThreeD-or-pano analytics
    /// split.
    /// </summary>
    private void __onShowBrightnessBtnClick()
    {
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Brightness);

        if (VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.ThreeD)
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DBrightness();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImm3DBrightness();
        }
        else
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImmPanoBrightness();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImmPanoBrightness();
        }
    }

    private void __onHideBrightnessBtnClick()
    {
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Normal);
    }

    /// <summary>
    /// Gaze on the brightness arrows drives the brightness-change layer exactly as the volume
    /// arrows drive theirs.
    /// </summary>
    private void __onBrightnessUpBtnEnter(GameObject go)
    {
        currentBrightnessChangeInfobarState = BrightnessChangeInfobarLayer.Instance.ChangeState(BrightnessChangeEnum.Up);
    }

    private void __onBrightnessUpBtnExit(GameObject go)
    {
        currentBrightnessChangeInfobarState = BrightnessChangeInfobarLayer.Instance.ChangeState(BrightnessChangeEnum.Normal);
    }

    private void __onBrightnessDownBtnEnter(GameObject go)
    {
        currentBrightnessChangeInfobarState = BrightnessChangeInfobarLayer.Instance.ChangeState(BrightnessChangeEnum.Down);
    }

    private void __onBrightnessDownBtnExit(GameObject go)
    {
        currentBrightnessChangeInfobarState = BrightnessChangeInfobarLayer.Instance.ChangeState(BrightnessChangeEnum.Normal);
    }

    private void __onBrightnessTriggerExit(GameObject go)
    {
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Normal);
    }
    #endregion

    #region 弹幕
    /// <summary>
    /// Tells VideoPanel to show barrages and reports it under the pano analytics names whatever the
    /// video type, then starts the one-second click cooldown on LCCoroutineManager, which owns that
    /// coroutine rather than this panel.
    /// </summary>
    private void __onShowBarrageBtnClick()
    {
        videoPanel.setBarrage(VideoBarrageEnum.Show, true);
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImmPanoShowBarrage();
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImmPanoShowBarrage();
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(BarrageDelay());
    }

    private void __onHideBarrageBtnClick()
    {
        videoPanel.setBarrage(VideoBarrageEnum.Hide, true);
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImmPanoHideBarrage();
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImmPanoHideBarrage();
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(BarrageDelay());
    }

    /// <summary>
    /// Turns off raycasting on both barrage toggles for one second so a repeated gaze click cannot
    /// flip the setting straight back; both are re-enabled together afterwards.
    /// </summary>
    IEnumerator BarrageDelay()
    {
        showBarrageBtn.GetComponent<Image>().raycastTarget = false;
        hideBarrageBtn.GetComponent<Image>().raycastTarget = false;
        yield return waitOneSecond;
        showBarrageBtn.GetComponent<Image>().raycastTarget = true;
        hideBarrageBtn.GetComponent<Image>().raycastTarget = true;
    }
    #endregion

    #region 清晰度
    /// <summary>
    /// Reports the quality menu under the pano analytics names only, then opens the quality
    /// selection.
    /// </summary>
    private void __onShowQualityBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImmPanoQuality();
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImmPanoQuality();

        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Quality);
    }

    private void __onHideQualityBtnClick()
    {
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Normal);
    }

    /// <summary>
    /// The URL-change flag on VideoManager is raised before setQuality runs, so it is already set
    /// by the time VideoPanel applies the new quality.
    /// </summary>
    private void __onHighQualityBtnClick()
    {
        SingletonManager<VideoManager>.Instance.isChangeVideoUrl = true;
        videoPanel.setQuality(VideoQualityEnum.High);
    }

    private void __onOriginalQualityBtnClick()
    {
        SingletonManager<VideoManager>.Instance.isChangeVideoUrl = true;
        videoPanel.setQuality(VideoQualityEnum.Original);
    }
    #endregion

    #region 缩放
    private void __onScaleTriggerExit(GameObject go)
    {
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Normal);
    }

    private void __onShowScaleBtnClick()
    {
        // Unlike volume and brightness, the scale and ratio menus always report under the 3D
        // analytics names.
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Scale);

        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DScale();
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImm3DScale();
    }

    private void __onHideScaleBtnClick()
    {
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Normal);
    }

    private void __onStandardBtnClick()
    {
        videoPanel.setVideoScale(VideoScaleEnum.Standard);
    }

    private void __onLargeBtnClick()
    {
        videoPanel.setVideoScale(VideoScaleEnum.Large);
    }

    private void __onCinemaBtnClick()
    {
        videoPanel.setVideoScale(VideoScaleEnum.Cinema);
    }

    private void __onIMaxBtnClick()
    {
        videoPanel.setVideoScale(VideoScaleEnum.iMax);
    }
    #endregion

    #region 比例

    private void __onRatioTriggerExit(GameObject go)
    {
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Normal);
    }

    /// <summary>
    /// Opens the ratio popup; leaving ratioTrigger or pressing hide returns the selection to
    /// Normal.
    /// </summary>
    private void __onShowRatioBtnClick()
    {
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Ratio);

        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DRatio();
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImm3DRatio();
    }

    private void __onHideRatioBtnClick()
    {
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Normal);
    }

    private void __on169BtnClick()
    {
        videoPanel.setVideoRatio(VideoRatioEnum.R169);
    }

    private void __on43BtnClick()
    {
        videoPanel.setVideoRatio(VideoRatioEnum.R43);
    }

    private void __onOriginalBtnClick()
    {
        videoPanel.setVideoRatio(VideoRatioEnum.Ori);
    }

    #endregion

    #region 模式选择

    private void __onShowModeBtnClick()
    {
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Mode);
    }

    /// <summary>
    /// Public because HideTimer reaches it through modeBackBtn.listener. Closing the mode menu also
    /// hides the whole infobar for pano videos, while for 3D the infobar stays shown.
    /// </summary>
    public void __onModeBackBtnClick()
    {
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Normal);
        if (VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.Pano)
        {
            currentDisplayInfobarState = DisplayInfobarLayer.Instance.ChangeState(DisplayEnum.Hide);
        }
    }

    /// <summary>
    /// Flag table written by the nine mode handlers: is3D is "2" for the flat variant, "3" for
    /// up-down and "1" for left-right; isOver is "0" only for the ThreeD family; is180 is "1" only
    /// for the Half family. For example, Half left-right writes is180 "1", isOver "1", is3D "1" and
    /// selects type Pano with mode _HalfLeftRight. In every handler the flags are written first,
    /// then the type, then the mode.
    /// </summary>
    private void __onThreeDModeBtnClick()
    {
        currentVideo.is180 = "0";
        currentVideo.isOver = "0";
        currentVideo.is3D = "2";
        videoPanel.setVideoType(VideoTypeEnum.ThreeD);
        videoPanel.setVideoMode(VideoPlayModeEnum._2D);
    }

    private void __onThreeDUDModeBtnClick()
    {
        currentVideo.is180 = "0";
        currentVideo.isOver = "0";
        currentVideo.is3D = "3";
        videoPanel.setVideoType(VideoTypeEnum.ThreeD);
        videoPanel.setVideoMode(VideoPlayModeEnum._3DUpDown);
    }

    private void __onThreeDLRModeBtnClick()
    {
        currentVideo.is180 = "0";
        currentVideo.isOver = "0";
        currentVideo.is3D = "1";
        videoPanel.setVideoType(VideoTypeEnum.ThreeD);
        videoPanel.setVideoMode(VideoPlayModeEnum._3DLeftRight);
    }

    /// <summary>
    /// Half modes count as Pano type for VideoPanel, so after one of them the back and raise-head
    /// handlers treat the video as pano.
    /// </summary>
    private void __onHalfModeBtnClick()
    {
        currentVideo.is180 = "1";
        currentVideo.isOver = "1";
        currentVideo.is3D = "2";
        videoPanel.setVideoType(VideoTypeEnum.Pano);
        videoPanel.setVideoMode(VideoPlayModeEnum._Half2D);
    }

    private void __onHalfUDModeBtnClick()
    {
        currentVideo.is180 = "1";
        currentVideo.isOver = "1";
        currentVideo.is3D = "3";
        videoPanel.setVideoType(VideoTypeEnum.Pano);
        videoPanel.setVideoMode(VideoPlayModeEnum._HalfUpDown);
    }

    private void __onHalfLRModeBtnClick()
    {
        currentVideo.is180 = "1";
        currentVideo.isOver = "1";
        currentVideo.is3D = "1";
        videoPanel.setVideoType(VideoTypeEnum.Pano);
        videoPanel.setVideoMode(VideoPlayModeEnum._HalfLeftRight);
    }

    private void __onPanoModeBtnClick()
    {
        currentVideo.is180 = "0";
        currentVideo.isOver = "1";
        currentVideo.is3D = "2";
        videoPanel.setVideoType(VideoTypeEnum.Pano);
        videoPanel.setVideoMode(VideoPlayModeEnum._PanoOriginal);
    }

    private void __onPanoUDModeBtnClick()
    {
        currentVideo.is180 = "0";
        currentVideo.isOver = "1";
        currentVideo.is3D = "3";
        videoPanel.setVideoType(VideoTypeEnum.Pano);
        videoPanel.setVideoMode(VideoPlayModeEnum._PanoUpDown);
    }

    private void __onPanoLRModeBtnClick()
    {
        currentVideo.is180 = "0";
        currentVideo.isOver = "1";
        currentVideo.is3D = "1";
        videoPanel.setVideoType(VideoTypeEnum.Pano);
        videoPanel.setVideoMode(VideoPlayModeEnum._PanoLeftRight);
    }

    #endregion

    #region 播放视频

    /// <summary>
    /// The infobar is switched to Playing before VideoManager.Play is called, so the play button
    /// changes immediately instead of waiting for the player's OnPlaying event.
    /// </summary>
    private void __onPlayBtnClick()
    {
        if (VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.ThreeD)
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DPlay();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImm3DPlay();
        }
        else
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImmPanoPlay();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImmPanoPlay();
        }

        videoPanel.setPlayerInfobarState(VideoPlayerInfobarEnum.Playing);
        SingletonManager<VideoManager>.Instance.Play();
    }

    /// <summary>
    /// Pause state is set before VideoManager.Pause; ShowVideoBarrageCoroutine polls this state to
    /// hold barrages on screen.
    /// </summary>
    private void __onPauseBtnClick()
    {
        if (VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.ThreeD)
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DPause();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImm3DPause();
        }
        else
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImmPanoPause();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImmPanoPause();
        }

        videoPanel.setPlayerInfobarState(VideoPlayerInfobarEnum.Pause);
        SingletonManager<VideoManager>.Instance.Pause();
    }

    /// <summary>
    /// Reset runs first, setting the player state to Notready when needStopVideo is true, and the
    /// emptied currentTime means the replay request carries no stored position for currentVideo.
    /// </summary>
    private void __onPlayeAgainClick()
    {
        Reset();
        currentVideo.currentTime = string.Empty;
        SingletonManager<VideoManager>.Instance.RequestPlay(currentVideo, false);
    }

    /// <summary>
    /// Locked-view replay: unlike __onPlayeAgainClick it does not reset the select, volume or
    /// brightness layers. Video type and display are forced back to LockedThreeD and Lock after
    /// RequestPlay, so the replay stays in the locked layout.
    /// </summary>
    private void __onlockPlayAgainClick()
    {
        if (needStopVideo)
        {
            currentVideoPlayerInfobarState = VideoPlayerInfobarLayer.Instance.ChangeState(VideoPlayerInfobarEnum.Notready);
        }
        currentRecommandInfobarState = RecommandInfobarLayer.Instance.ChangeState(RecommandEnum.No);
        currentVideo.currentTime = string.Empty;
        SingletonManager<VideoManager>.Instance.RequestPlay(currentVideo, false);
        videoPanel.setVideoType(VideoTypeEnum.LockedThreeD);
        currentDisplayInfobarState = DisplayInfobarLayer.Instance.ChangeState(DisplayEnum.Lock);
    }

    /// <summary>
    /// Player buffering shows the Loading state; the next OnPlaying event switches it back to
    /// Playing.
    /// </summary>
    private void __onBuffering()
    {
        videoPanel.setPlayerInfobarState(VideoPlayerInfobarEnum.Loading);
    }

    private void __onPlaying()
    {
        videoPanel.setPlayerInfobarState(VideoPlayerInfobarEnum.Playing);
    }

    /// <summary>
    /// time is the current position passed to CaclulateTimeStr, and Player.Length gives the total.
    /// Position is clamped so the sliders never leave 0..1: 1.02 becomes 1 and -0.1 becomes 0. The
    /// hand panel gets separately computed copies of the same three values, and nothing touches UI
    /// here; Update does that on the next frame.
    /// </summary>
    private void __onTimeChange(long time)
    {
        long currentTime = time;
        long totalTime = Player.Length;

        seekValue = Mathf.Clamp01(Player.Position);
        currentStringBuilder = SingletonManager<VideoManager>.Instance.CaclulateTimeStr(currentTime);
        totalStringBuilder = SingletonManager<VideoManager>.Instance.CaclulateTimeStr(totalTime);

        handPanel.seekValue = Mathf.Clamp01(Player.Position);
        handPanel.currentSb = SingletonManager<VideoManager>.Instance.CaclulateTimeStr(currentTime);
        handPanel.totalSb = SingletonManager<VideoManager>.Instance.CaclulateTimeStr(totalTime);
    }

    /// <summary>
    /// Analytics fire before the seek; the seek target is the input slider's current fraction, not
    /// a time value.
    /// </summary>
    private void __onSeekPosition()
    {
        if (VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.ThreeD)
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DSeek();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImm3DSeek();
        }
        else
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImmPanoSeek();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImmPanoSeek();
        }
        SingletonManager<VideoManager>.Instance.SetSeekBarValue(inputSlider.value);
    }
    #endregion

    #region 模式推荐
    /// <summary>
    /// Only acts when a next video is set: records the pano recommend analytics, resets all infobar
    /// layers and requests nextVideo from its start (false, as in play-again).
    /// </summary>
    private void __onPlayeRecommandVideo()
    {
        if (nextVideo != null)
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImmPanoRecommand();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImmPanoRecommand();
            Reset();
            SingletonManager<VideoManager>.Instance.RequestPlay(nextVideo, false);
        }
    }
    #endregion

    #region 3D影片推荐
    /// <summary>
    /// Logged-out users get the login notice on LockPanel and nothing else. Otherwise the buttons
    /// swap at once, before the network answer arrives; the success callback is empty and the
    /// failure callback only writes a log, so the buttons are not switched back on failure.
    /// </summary>
    private void __onCollectBtnClick()
    {
        if (!UserGlobal.USER_LOGIN)
        {
            SingletonManager<PanelManager>.Instance.GetPanel<LockPanel>(PanelType.LockPanel).SetLoginNotice();
            return;
        }
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DCollect();
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImm3DCollect();
        collect.gameObject.EMSetActive(false);
        cancelCollect.gameObject.EMSetActive(true);
        SingletonManager<NetworkManager>.Instance.addCollection(currentVideo.id, (string reuslt, string id) =>
        {
        }, () =>
        {
            Debug.Log("收藏影片失败!!!");
        });
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(CollectDelay());
    }

    /// <summary>
    /// Same login gate and immediate button swap as __onCollectBtnClick, calling delCollection for
    /// the current video id instead.
    /// </summary>
    private void __onCancelCollectBtnClick()
    {
        if (!UserGlobal.USER_LOGIN)
        {
            SingletonManager<PanelManager>.Instance.GetPanel<LockPanel>(PanelType.LockPanel).SetLoginNotice();
            return;
        }
        collect.gameObject.EMSetActive(true);
        cancelCollect.gameObject.EMSetActive(false);
        SingletonManager<NetworkManager>.Instance.delCollection(currentVideo.id, (string result, string id) =>
        {
        }, () =>
        {
            Debug.Log("取消影片收藏失败!!!");
        });
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(CollectDelay());
    }

    /// <summary>
    /// Two gates run in order: login first, then VELTATIAManager.CheckDownloadNetwork, which shows
    /// notice 13 and stops when it fails. Only after both does it record analytics, swap to the
    /// cancel button and start Download.
    /// </summary>
    private void __onDownloadBtnClick()
    {
        if (!UserGlobal.USER_LOGIN)
        {
            SingletonManager<PanelManager>.Instance.GetPanel<LockPanel>(PanelType.LockPanel).SetLoginNotice();
            return;
        }
        if (!SingletonManager<VELTATIAManager>.Instance.CheckDownloadNetwork())
        {
            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(13);
            return;
        }
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DDownload();
        download.gameObject.EMSetActive(false);
        canceldownload.gameObject.EMSetActive(true);
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.Download(currentVideo);
    }

    /// <summary>
    /// Confirm path from the NoticePanel: it repeats the download start without the login or
    /// network checks and also issues the SetNotice(2) call that the other notice-button handlers
    /// use.
    /// </summary>
    private void __onDownloadGoonBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DDownload();
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(2);
        download.gameObject.EMSetActive(false);
        canceldownload.gameObject.EMSetActive(true);
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.Download(currentVideo);
    }

    /// <summary>
    /// Declining the download only issues SetNotice(2); the download buttons are left unchanged.
    /// </summary>
    private void __onDownloadCancelBtnClick()
    {
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(2);
    }

    /// <summary>
    /// One-second raycast lock on both collect buttons, run on LCCoroutineManager like
    /// BarrageDelay, so rapid gaze clicks cannot send add and delete requests back to back.
    /// </summary>
    IEnumerator CollectDelay()
    {
        collect.GetComponent<Image>().raycastTarget = false;
        cancelCollect.GetComponent<Image>().raycastTarget = false;
        yield return waitOneSecond;
        collect.GetComponent<Image>().raycastTarget = true;
        cancelCollect.GetComponent<Image>().raycastTarget = true;
    }

    #endregion

    #region 推荐信息栏
    /// <summary>
    /// Hover changes only apply while the layer is not No; since both exit handlers set it to No,
    /// later enters do nothing until another part of the program puts the layer back into a non-No
    /// state.
    /// </summary>
    private void __onIntroduceEnter(GameObject go)
    {
        if (RecommandInfobarLayer.Instance.GetState() != RecommandEnum.No)
        {
            currentRecommandInfobarState = RecommandInfobarLayer.Instance.ChangeState(RecommandEnum.Introduce);
        }
    }

    private void __onIntroduceExit(GameObject go)
    {
        if (RecommandInfobarLayer.Instance.GetState() != RecommandEnum.No)
        {
            currentRecommandInfobarState = RecommandInfobarLayer.Instance.ChangeState(RecommandEnum.No);
        }
    }

    private void __onRecommandEnter(GameObject go)
    {
        if (RecommandInfobarLayer.Instance.GetState() != RecommandEnum.No)
        {
            currentRecommandInfobarState = RecommandInfobarLayer.Instance.ChangeState(RecommandEnum.Video);
        }
    }

    private void __onRecommandeExit(GameObject go)
    {
        if (RecommandInfobarLayer.Instance.GetState() != RecommandEnum.No)
        {
            currentRecommandInfobarState = RecommandInfobarLayer.Instance.ChangeState(RecommandEnum.No);
        }
    }
    #endregion

    #region 联网

    /// <summary>
    /// Latest network state seen by __onNetworkChange, read back by NoNetworkDelay one second
    /// later.
    /// </summary>
    VELTATIAManager.NetworkState cacheNetworkState = VELTATIAManager.NetworkState.None;

    /// <summary>
    /// Every state is cached first. NoNetwork and Data act only when the video is streamed
    /// (IsLocalEnum.Network), and Unknown always shows notice 0. Wifi clears the data-allow flag,
    /// issues SetNotice(2) and, for a streamed video that has not ended, restarts playback with
    /// Stop then Play, setting isEnterAgain and clearing isAppPausePaused first. Any other value,
    /// such as the initial None, falls through with no action.
    /// </summary>
    void __onNetworkChange(VELTATIAManager.NetworkState networkState)
    {
        cacheNetworkState = networkState;
        switch (networkState)
        {
            case VELTATIAManager.NetworkState.NoNetwork:
                {
                    if (IsLocalInfobarLayer.Instance.GetState() == IsLocalEnum.Network)
                    {
                        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(NoNetworkDelay());
                    }
                    break;
                }
            case VELTATIAManager.NetworkState.Data:
                {
                    if (IsLocalInfobarLayer.Instance.GetState() == IsLocalEnum.Network)
                    {
                        // On mobile data a streamed video is paused and notice 1 is shown; its
                        // continue button leads to __onNoticeGoonBtnClick.
                        SingletonManager<VideoManager>.Instance.Pause();
                        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(1);
                    }
                    break;
                }
            case VELTATIAManager.NetworkState.Unknown:
                {
                    SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(0);
                    break;
                }
            case VELTATIAManager.NetworkState.Wifi:
                {
                    SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.SetNetworkDataAllow(0);
                    SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(2);
                    if (IsLocalInfobarLayer.Instance.GetState() == IsLocalEnum.Network)
                    {
                        if (VideoPlayerInfobarLayer.Instance.GetState() != VideoPlayerInfobarEnum.End)
                        {
                            SingletonManager<VideoManager>.Instance.isAppPausePaused = false;

                            SingletonManager<VideoManager>.Instance.isEnterAgain = true;
                            SingletonManager<VideoManager>.Instance.Stop();
                            SingletonManager<VideoManager>.Instance.Play();
                        }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Debounces loss of network: notice 0 appears only if the cached state is still NoNetwork
    /// after one second. For example, NoNetwork followed by Wifi within half a second shows no
    /// no-network notice.
    /// </summary>
    IEnumerator NoNetworkDelay()
    {
        yield return new WaitForSeconds(1);
        if (cacheNetworkState == VELTATIAManager.NetworkState.NoNetwork)
        {
            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(0);
        }
    }

    /// <summary>
    /// Continue on the mobile-data notice: issues SetNotice(2), sets the data-allow flag to 1 and
    /// resumes a streamed, unfinished video with Play only, without the Stop that the Wifi case
    /// performs.
    /// </summary>
    void __onNoticeGoonBtnClick()
    {
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(2);
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.SetNetworkDataAllow(1);
        if (IsLocalInfobarLayer.Instance.GetState() == IsLocalEnum.Network)
        {
            if (VideoPlayerInfobarLayer.Instance.GetState() != VideoPlayerInfobarEnum.End)
            {
                SingletonManager<VideoManager>.Instance.isAppPausePaused = false;
                SingletonManager<VideoManager>.Instance.Play();
            }
        }
    }

    /// <summary>
    /// Reuses the infobar back behaviour by invoking backInfobarBtn's delegate directly; that
    /// delegate has to hold a handler (AddEvent adds one), because invoking a null delegate throws.
    /// </summary>
    void __onNoticeBackBtnClick()
    {
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(2);
        backInfobarBtn.listener();
    }
    #endregion

    #region 信息栏
    /// <summary>
    /// Showing the infobar also closes any open popup and clears volume and brightness hover, so it
    /// always opens in its plain layout.
    /// </summary>
    private void __onShowInfobarBtnClick()
    {
        if (VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.ThreeD)
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DShowInfobar();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImm3DShowInfobar();
        }
        else
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImmPanoShowInfobar();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImmPanoShowInfobar();
        }
        currentDisplayInfobarState = DisplayInfobarLayer.Instance.ChangeState(DisplayEnum.Show);
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Normal);
        currentVolumeChangeInfobarState = VolumeChangeInfobarLayer.Instance.ChangeState(VolumeChangeEnum.Normal);
        currentBrightnessChangeInfobarState = BrightnessChangeInfobarLayer.Instance.ChangeState(BrightnessChangeEnum.Normal);
    }

    /// <summary>
    /// Ignored once the video has ended, so the end-of-video infobar cannot be hidden; otherwise it
    /// mirrors the show handler with Hide.
    /// </summary>
    private void __onHideInfobarBtnClick()
    {
        if (VideoPlayerInfobarLayer.Instance.GetState() != VideoPlayerInfobarEnum.End)
        {
            if (VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.ThreeD)
            {
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DHideInfobar();
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImm3DHideInfobar();
            }
            else
            {
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImmPanoHideInfobar();
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImmPanoHideInfobar();
            }
            currentDisplayInfobarState = DisplayInfobarLayer.Instance.ChangeState(DisplayEnum.Hide);
            currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Normal);
            currentVolumeChangeInfobarState = VolumeChangeInfobarLayer.Instance.ChangeState(VolumeChangeEnum.Normal);
            currentBrightnessChangeInfobarState = BrightnessChangeInfobarLayer.Instance.ChangeState(BrightnessChangeEnum.Normal);
        }
    }

    /// <summary>
    /// The timer is stopped before the panel closes, so a pending HideTimer cannot invoke hide
    /// handlers after leaving.
    /// </summary>
    private void __onBackInfobarBtnClick()
    {
        StopTimer();
        if (VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.ThreeD)
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DBack();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImm3DBack();
        }
        else
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImmPanoBack();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImmPanoBack();
        }
        SingletonManager<PanelManager>.Instance.HidePanel(false);
    }

    /// <summary>
    /// Lock is reported as 3D only; the video type changes to LockedThreeD before the display layer
    /// switches to Lock.
    /// </summary>
    private void __onLockInfobarBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DLock();
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImm3DLock();
        videoPanel.setVideoType(VideoTypeEnum.LockedThreeD);
        currentDisplayInfobarState = DisplayInfobarLayer.Instance.ChangeState(DisplayEnum.Lock);
    }

    /// <summary>
    /// Public reverse of the lock handler, restoring type ThreeD and the shown infobar.
    /// </summary>
    public void __onUnlockInfobarBtnClick()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DUnLock();
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImm3DUnlock();
        videoPanel.setVideoType(VideoTypeEnum.ThreeD);
        currentDisplayInfobarState = DisplayInfobarLayer.Instance.ChangeState(DisplayEnum.Show);
    }

    /// <summary>
    /// 3D videos use UIManager.Recenter and every other type uses DoRencenter; each path records
    /// its own analytics.
    /// </summary>
    private void __onRecenterBtnClick()
    {
        if (VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.ThreeD)
        {
            SingletonManager<UIManager>.Instance.Recenter();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DRecenter();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImm3DRecenter();
        }
        else
        {
            SingletonManager<UIManager>.Instance.DoRencenter();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImmPanoRecenter();
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImmPanoRecenter();
        }
    }

    /// <summary>
    /// Raising the head hides the infobar and closes any popup, except after the video has ended,
    /// where the end UI stays up.
    /// </summary>
    private void __onRaiseHead()
    {
        if (VideoPlayerInfobarLayer.Instance.GetState() != VideoPlayerInfobarEnum.End)
        {
            currentDisplayInfobarState = DisplayInfobarLayer.Instance.ChangeState(DisplayEnum.Hide);
            currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Normal);
        }
    }
    #endregion

    #region OTHER
    /// <summary>
    /// Runs every frame and reads Player, so AddEvent must have run before this component updates.
    /// The preview time is the slider fraction times the length: Length 120000 with slider 0.25
    /// gives 30000 for CaclulateTimeStr. When Length is 0 or less the previous input string is
    /// kept.
    /// </summary>
    void Update()
    {
        if (Player.Length > 0)
        {
            long inputValue = (long)(Player.Length * inputSlider.value);
            inputStringBuilder = SingletonManager<VideoManager>.Instance.CaclulateTimeStr(inputValue);
        }
        // These StringBuilders are only assigned in __onTimeChange and the block above. Until the
        // first time-change event fires they hold their empty initial values.
        currentTimeText.text = currentStringBuilder.ToString();
        inputTimeText.text = inputStringBuilder.ToString();
        totalTimeText.text = totalStringBuilder.ToString();
        timeSlider.value = seekValue;
    }

    /// <summary>
    /// Returns every layer to its idle state in this order: brightness, volume, select, display
    /// hidden, player Notready only when needStopVideo is true, and recommend No. Play-again and
    /// the recommend button call it before requesting a new video.
    /// </summary>
    public void Reset()
    {
        currentBrightnessChangeInfobarState = BrightnessChangeInfobarLayer.Instance.ChangeState(BrightnessChangeEnum.Normal);
        currentVolumeChangeInfobarState = VolumeChangeInfobarLayer.Instance.ChangeState(VolumeChangeEnum.Normal);
        currentSelectInfobarState = SelectInfobarLayer.Instance.ChangeState(SelectEnum.Normal);
        currentDisplayInfobarState = DisplayInfobarLayer.Instance.ChangeState(DisplayEnum.Hide);
        if (needStopVideo)
        {
            currentVideoPlayerInfobarState = VideoPlayerInfobarLayer.Instance.ChangeState(VideoPlayerInfobarEnum.Notready);
        }
        currentRecommandInfobarState = RecommandInfobarLayer.Instance.ChangeState(RecommandEnum.No);
    }

    /// <summary>
    /// Intentionally empty override: this panel keeps its state in the singleton layers, which
    /// Reset handles instead.
    /// </summary>
    public override void SetDefault()
    {
    }

    /// <summary>
    /// Defaults to true; when cleared, Reset and lock play-again leave the player infobar state
    /// untouched instead of forcing Notready.
    /// </summary>
    [HideInInspector]
    public bool needStopVideo = true;
    #endregion

    #region 弹幕
    /// <summary>
    /// Takes an item from the pool, parents it under barrageCanvas, forces scale 1 and fills its
    /// content, position and user id before a one-second DOTween fade-in. It stays for 3 s plus 0.2
    /// s per character (10 characters gives 5 s), then waits frame by frame for as long as the
    /// player is paused, fades out over 1 s and goes back to the pool. A null barrageContent throws
    /// at Length.
    /// </summary>
    public IEnumerator ShowVideoBarrageCoroutine(BarrageVO barrageVO)
    {
        GameObject barrageObj = SingletonManager<LCPoolManager>.Instance.GetPool<VideoBarrageItemPool>(LCPoolManager.PoolType.VideoBarrageItem).GetObject();

        SingletonManager<LCPoolManager>.Instance.SetObject(barrageObj, barrageCanvas.transform, false);
        barrageObj.transform.localScale = new Vector3(1, 1, 1);
        barrageObj.GetComponent<VideoBarrageItem>().Content = barrageVO.barrageContent;
        barrageObj.GetComponent<VideoBarrageItem>().BarragePosition = barrageVO.barragePosition;
        barrageObj.GetComponent<VideoBarrageItem>().UserId = barrageVO.userid;
        barrageObj.GetComponent<CanvasGroup>().DOFade(1, 1);
        yield return new WaitForSeconds(3 + barrageVO.barrageContent.Length * 0.2f);
        while (VideoPlayerInfobarLayer.Instance.GetState() == VideoPlayerInfobarEnum.Pause)
        {
            yield return new WaitForEndOfFrame();
        }
        barrageObj.GetComponent<CanvasGroup>().DOFade(0, 1);
        yield return new WaitForSeconds(1);
        SingletonManager<LCPoolManager>.Instance.GetPool<VideoBarrageItemPool>(LCPoolManager.PoolType.VideoBarrageItem).ReturnObject(barrageObj);

    }

    /// <summary>
    /// The children are copied into a list first so the loop does not depend on barrageCanvas's
    /// child list staying the same while items are returned to the pool.
    /// </summary>
    public void ClearAllVideoBarrage()
    {
        Debug.Log("VR清空所有弹幕");
        List<GameObject> barrageObjList = new List<GameObject>();
        for (int i = 0; i < barrageCanvas.transform.childCount; i++)
        {
            barrageObjList.Add(barrageCanvas.transform.GetChild(i).gameObject);
        }

        foreach (var item in barrageObjList)
        {
            SingletonManager<LCPoolManager>.Instance.GetPool<VideoBarrageItemPool>(LCPoolManager.PoolType.VideoBarrageItem).ReturnObject(item);
        }
    }
    #endregion

    #region 信息栏消失倒计时

    /// <summary>
    /// Cached five-second wait reused by every HideTimer run.
    /// </summary>
    WaitForSeconds waitForFiveSecond = new WaitForSeconds(5);

    /// <summary>
    /// Started by name so that StopTimer's StopCoroutine("HideTimer") can stop it; Unity only stops
    /// string-started coroutines by name.
    /// </summary>
    public void StartTimer()
    {
        StartCoroutine("HideTimer");
    }

    public void StopTimer()
    {
        StopCoroutine("HideTimer");
    }

    /// <summary>
    /// After five seconds an open mode menu is closed through its back handler, which also hides a
    /// pano infobar; otherwise a shown infobar is hidden unless the video has ended. Hidden or
    /// locked infobars are left alone.
    /// </summary>
    IEnumerator HideTimer()
    {
        yield return waitForFiveSecond;
        if (SelectInfobarLayer.Instance.GetState() == SelectEnum.Mode)
        {
            modeBackBtn.listener();
        }
        else if (DisplayInfobarLayer.Instance.GetState() == DisplayEnum.Show && VideoPlayerInfobarLayer.Instance.GetState() != VideoPlayerInfobarEnum.End)
        {
            Debug.Log("VideoPlayerInfobarLayerState : " + VideoPlayerInfobarLayer.Instance.GetState());
            hideInfobarBtn.listener();
        }
    }
    #endregion
}
