/*
 * Runs the landscape live-stream room. On entry it wires the button listeners once, starts the
 * current anchor's stream, resets every UI section, joins the chat and gift systems, and sends
 * requests for user, room, anchor, user-count and follow data through LCMessageCenter. On exit it
 * unloads the player, restores the home skybox, camera clearing and neighbouring panels, and
 * clears those systems again. Replies come back through public methods such as FillAnchorInfo,
 * ChangeAnchor, FollowAnchor, Mute and the Live* calls. Update runs every frame: it shows or hides
 * the rank paging arrows, reparents the video screens according to isLock, and maps Escape to
 * unlock or exit.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Unity adds a CanvasGroup automatically when this panel component is attached.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class LCLandscapePanel : BasePanel
{
    #region Status

    // Rank
    public int rankCurrentPage = 1;
    /// <summary>
    /// rankRequestPage is the page the arrow buttons last asked for. rankCurrentPage drives the
    /// periodic refresh and the arrow visibility in Update. ChangeAnchor resets both to 1.
    /// </summary>
    public int rankRequestPage = 1;
    /// <summary>
    /// Starts at int.MaxValue so the forward arrow stays visible until a real total is stored.
    /// Update hides that arrow once rankTotalPage &lt;= rankCurrentPage.
    /// </summary>
    public int rankTotalPage = int.MaxValue;

    // Gift
    public int giftCurrentPage = 1;

    // User
    [HideInInspector]
    public string currentUserId = string.Empty;
    
    /// <summary>
    /// One cached yield instruction, reused for every end-of-frame wait in PrepareCoroutine, so no
    /// new object is allocated per wait.
    /// </summary>
    private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    /// <summary>
    /// Last state passed to __onNetworkChange. NoNetworkDelay reads it after its one-second wait to
    /// check whether NoNetwork is still the latest state.
    /// </summary>
    private VELTATIAManager.NetworkState cacheNetworkState = VELTATIAManager.NetworkState.None;
    /// <summary>
    /// Shared 15-second wait used by ChangeAnchorTimer as the timeout for a room change.
    /// </summary>
    private WaitForSeconds changeAnchorTimerDelay = new WaitForSeconds(15f);

    #endregion


    #region Var

    // Video
    public RawImage ImgLeft;
    /// <summary>
    /// Together with ImgLeft, shows flat video. ChangeSkyboxAndPlaymode sets their sizes and UV
    /// rectangles, and PrepareCoroutine enables them when isFishEye is false.
    /// </summary>
    public RawImage ImgRight;
    /// <summary>
    /// The fish-eye renderers are enabled instead of the raw images when isFishEye is true. In
    /// fish-eye modes their materials get _isMirror set to 1.
    /// </summary>
    public Renderer fishEyeLeft;
    public Renderer fishEyeRight;

    // Common
    public GameObject livecastManager;

    // Landscape UI

    [Header("整体UI")]
    public GameObject LandScapeUIContainer;

    [Header("排行榜")]
    public GameObject Rank;
    public GameObject RankTitle;
    public Text currentUser;
    public GameObject RankContainer;
    /// <summary>
    /// Next and previous rank page buttons. Update sets their active state every frame from the
    /// page counters, so SetDefault_Rank's values only hold until the next frame.
    /// </summary>
    public TriggerController rankUp;
    public TriggerController rankBack;

    [Header("关注")]
    public GameObject Follow;
    public RectTransform FollowBG;
    public RawImage anchorHeadImg;
    public Text anchorName;
    public Text anchorId;
    /// <summary>
    /// Follow checkbox. It is hidden and made non-clickable through its CanvasGroup rather than
    /// deactivated; FollowAnchor decides whether it shows.
    /// </summary>
    public TriggerController followAnchor;
    public RawImage anchorPost;
    /// <summary>
    /// Fallback texture that postFail puts on anchorPost when the poster image fails to load.
    /// </summary>
    public Texture2D defaultPost;


    [Header("礼物")]
    public GameObject Gift;

    public GameObject btnNoticeContainer;
    public GameObject giftNotice;
    public TriggerController giftBtn;
    public GameObject giftPanel;
    public GameObject giftContainer;

    public GameObject balancePanel;
    public GameObject SeedImg;
    public Text SeedBalance;
    public GameObject SunshineImg;
    public Text SunshineBalance;

    public TriggerController giftBack;
    public TriggerController giftLeft;
    public TriggerController giftRight;

    /// <summary>
    /// Written only by ChangeGuard.
    /// </summary>
    public bool isGuard = false;


    [Header("语音")]
    public GameObject Voice;
    public TriggerController voiceBtn;
    public GameObject voicePanel;
    public GameObject voiceImg;
    public Text voiceTxt;
    public Text voiceCallbackTxt;
    public TriggerController voiceBack;
    public TriggerController voiceSend;
    public TriggerController voiceRecord;

    /// <summary>
    /// False while a room change is waiting for a reply. If ChangeAnchorTimer still finds it false
    /// after 15 seconds, it runs ChangeAnchorFail.
    /// </summary>
    private bool isChangeCallback = false;

    [Header("聊天")]
    public GameObject Chat;
    public CanvasGroup chatContainer;
    public TriggerController shortMessageBtn;
    public GameObject ChatRoom;
    public GameObject UserEnter;
    public GameObject EnterTxt; 
    public GameObject ShortMessagePanel;
    public GameObject ShortMessageContainer;
    public TriggerController shortMessageBack;

    /// <summary>
    /// Set through Mute. While true, the short-message button shows a mute notice instead of
    /// opening the message infobar.
    /// </summary>
    public bool m_isMute = false;

    /// <summary>
    /// Set true when the voice button sends a voice request, and cleared by SetDefault_Voice.
    /// </summary>
    public bool isEffectiveVoiceCallback = false;


    [Header("按钮")]
    public TriggerController exitBtn;
    public TriggerController changeRoomBtn;

    [Header("回放状态")]
    public GameObject isPlayback;

    [Header("播放器界面")]
    public GameObject VRPlayerScreen;
    /// <summary>
    /// Both screen roots are reparented every frame in Update: under Head while locked, under
    /// VRPlayerContainer otherwise.
    /// </summary>
    public GameObject FishEyePlayerScreen;
    public Transform Head;
    public Transform VRPlayerContainer;
    public Image videoLoadingImg;

    [Header("天空盒界面")]
    public Renderer skyboxSphere;

    /// <summary>
    /// When true, Update parents the video to Head and hides the skybox sphere and poster. The
    /// loading spinner moves to the LockPanel, and Escape unlocks instead of exiting.
    /// </summary>
    [HideInInspector]
    public bool isLock = false;

    /// <summary>
    /// True when the anchor is live: stat 2 in FillAnchorInfo, or a LiveStart call. LiveStop,
    /// LiveReplay and any other stat set it false.
    /// </summary>
    [HideInInspector]
    public bool isLive = false;

    /// <summary>
    /// Set when the user follows during this visit. ExitFunc then calls ChangeFollowState once and
    /// clears the flag.
    /// </summary>
    private bool needToChangeFollowState = false;

    public Camera leftCamera;
    /// <summary>
    /// Both eye cameras clear to solid black while the room is shown. ExitFunc switches them back
    /// to Skybox clearing.
    /// </summary>
    public Camera rightCamera;


    // 当前聊天框状态
    public BaseChatInfobarState currentChatInfobarState = null;

    // 当前礼物框状态
    public BaseGiftInfobarState currentGiftInfobarState = null;

    // 当前主播
    public AnchorVO currentAnchorVO = null;

    // 记录是否3D视频
    public bool isThreeDVideo = false;

    // 记录是否鱼眼视频
    public bool isFishEye = false;

    // 锁定画面的声音UI
    private LockPanel lockPanel;


    #region FishEyeShader

    //天空盒
    public Material fishEyeSkyBox;
    /// <summary>
    /// Skybox sphere material for modes 2 and 3. fishEyeSkyBox is used for mode 1 and for any
    /// unrecognised mode id.
    /// </summary>
    public Material normalSkyBox;

    #endregion FishEyeShader

    #endregion


    #region BasePanel

    /// <summary>
    /// Both entry paths, animated and immediate, run the base transition and then the same
    /// EnterFunc, so entry behaviour changes belong there.
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
        EnterFunc();
    }

    public override void OnEnterImmediate()
    {
        base.OnEnterImmediate();
        EnterFunc();
    }

    /// <summary>
    /// InitListener adds anonymous delegates with += that are never removed, so the isFirstEnter
    /// guard keeps them from stacking on later entries. AddEvent, in contrast, runs on every entry
    /// and is paired with RemoveEvent in ExitFunc.
    /// </summary>
    private void EnterFunc()
    {
        // 只执行一次
        if (isFirstEnter)
        {
            isFirstEnter = false;

            InitListener();

            // 添加播放器事件
            SingletonManager<LCLiveManager>.Instance.AddPlayerEvent();
        }

        // Playback starts only if an anchor was assigned before entry. Both video outputs are
        // disabled and the 3D and fish-eye flags cleared first; PrepareCoroutine later enables one
        // set of outputs.
        if (currentAnchorVO != null)
        {
            SetPlayerImgInactive();

            SingletonManager<UIManager>.Instance.DoRencenter();

            SingletonManager<LCLiveManager>.Instance.Play(currentAnchorVO.liveUrl);
        }

        //初始化状态
        InitUI();


        // 绑定事件
        AddEvent();

        // 加入聊天室
        livecastManager.GetComponent<LCChatRoom>().ChatRoomEnter();

        // 开启礼物系统
        livecastManager.GetComponent<LCGiftSystem>().GiftSystemEnter();


        // Swaps which notice container is visible and clickable by setting CanvasGroup alpha and
        // raycast blocking, not by deactivating objects.
        HandPanel handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);
        VideoPanel videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
        videoPanel.vrNoticeContainer.alpha = 1f;
        videoPanel.vrNoticeContainer.blocksRaycasts = true;
        handPanel.handNoticeContainer.alpha = 0f;
        handPanel.handNoticeContainer.blocksRaycasts = false;



        // Both infobars start hidden, and the returned state objects are kept in the public state
        // fields.
        currentChatInfobarState = SingletonWithoutMono<ChatInfobarLayer>.Instance.ChangeState(ChatStateEnum.Hide);

        currentGiftInfobarState = SingletonWithoutMono<GiftInfobarLayer>.Instance.ChangeState(GiftStateEnum.Hide);

        // A black solid background replaces the skybox clear for both eyes while in the room.
        leftCamera.clearFlags = CameraClearFlags.SolidColor;
        leftCamera.backgroundColor = Color.black;

        rightCamera.clearFlags = CameraClearFlags.SolidColor;
        rightCamera.backgroundColor = Color.black;

        // 初始化礼物Model
        SingletonManager<LCModelManager>.Instance.getModel<GiftModel>(LCModelType.Gift).InitGift();

        // These requests are sent without waiting for replies; their order here is the order they
        // are posted to the message center.
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_INIT_USER_INFO", null);
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_ROOM_LIST", null);
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_ANCHOR_INFO", null);
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_USER_COUNT", null);
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_CHECK_FOLLOW", null);

        // Moves the cursor to z = -0.39 and shrinks it and the loading image to this room's scale.
        SingletonManager<UIManager>.Instance.cursor.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, -0.39f);
        SingletonManager<UIManager>.Instance.cursor.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0.025f, 0.025f);

        SingletonManager<VeltaTiaResourceManager>.Instance.loadImg.GetComponent<RectTransform>().sizeDelta = new Vector2(0.04f, 0.04f);

        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentADEnvironment.showLiveAD();
    }

    public override void OnExit()
    {
        base.OnExit();
        ExitFunc();
    }

    public override void OnExitImmediate()
    {
        base.OnExitImmediate();
        ExitFunc();
    }

    /// <summary>
    /// Undoes EnterFunc: player, UI defaults, network and notice events, panels, rank refresh,
    /// skybox, the chat, gift and rank systems, follow sync, infobars, cameras and ads.
    /// </summary>
    private void ExitFunc()
    {
        // Sets the same stereo scale InitUI uses, followed by UpdateStereoValues on the main
        // camera's StereoController.
        GvrViewer.Instance.StereoScreenScale = 1.6f;
        Camera.main.GetComponent<StereoController>().UpdateStereoValues();

        //关闭播放器
        SingletonManager<LCLiveManager>.Instance.UnloadAndClearSeekPosition();

        SingletonManager<LCLiveManager>.Instance.currentUrl = string.Empty;

        //恢复初始化开关
        SetDefault();

        // 取消绑定事件
        RemoveEvent();


        // 重置landscapeInfoPanel
        SingletonManager<PanelManager>.Instance.GetPanel<LCInfoPanel>(PanelType.LivecastInfoPanel).SetDefault();

        //关闭直播间信息
        SingletonManager<PanelManager>.Instance.GetPanel<LCInfoPanel>(PanelType.LivecastInfoPanel).gameObject.SetActive(false);

        SingletonManager<PanelManager>.Instance.GetPanel<PhoneInfoPanel>(PanelType.PhoneInfoPanel).gameObject.SetActive(true);


        // 禁用排行榜刷新
        StopCoroutine("RefreshRankList");

        // VR天空盒
        RenderSettings.skybox = SingletonManager<VeltaTiaResourceManager>.Instance.skyboxHome;
        // Restores exposure to 1 after InitUI set it to 0 for the room.
        SingletonManager<VeltaTiaResourceManager>.Instance.skyboxHome.SetFloat("_Exposure", 1f);

        // 断开聊天室连接
        livecastManager.GetComponent<LCChatRoom>().Clear();

        // 关闭礼物系统
        livecastManager.GetComponent<LCGiftSystem>().Clear();

        // 关闭排行系统
        livecastManager.GetComponent<LCRankSystem>().Clear();

        // 退出聊天室
        livecastManager.GetComponent<LCChatRoom>().ChatRoomExit();

        //退出礼物系统
        livecastManager.GetComponent<LCGiftSystem>().GiftSystemExit();
        

        // Syncs the follow state only if the user followed during this visit, then clears the flag
        // so it happens once.
        if (needToChangeFollowState)
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.ChangeFollowState();
            needToChangeFollowState = false;
        }

        // Each infobar is switched to Hide only if its layer currently reports Show, and the
        // stored state field is updated only in that case.
        if (SingletonWithoutMono<GiftInfobarLayer>.Instance.GetState() == GiftStateEnum.Show)
        {
            currentGiftInfobarState = SingletonWithoutMono<GiftInfobarLayer>.Instance.ChangeState(GiftStateEnum.Hide);
        }


        if (SingletonWithoutMono<ChatInfobarLayer>.Instance.GetState() == ChatStateEnum.Show)
        {
            currentChatInfobarState = SingletonWithoutMono<ChatInfobarLayer>.Instance.ChangeState(ChatStateEnum.Hide);
        }
        

        // Returns both eye cameras to skybox clearing, undoing the solid black set in EnterFunc.
        leftCamera.clearFlags = CameraClearFlags.Skybox;
        rightCamera.clearFlags = CameraClearFlags.Skybox;

        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentADEnvironment.hideLiveAD();
    }

    /// <summary>
    /// Resets every section through SetDefaultInternal and then deactivates this GameObject. In
    /// Unity that also stops all coroutines running on this component, including ChangeAnchorTimer
    /// and PrepareCoroutine; InitUI reactivates the object on the next entry.
    /// </summary>
    public override void SetDefault()
    {
        SetDefaultInternal();

        gameObject.SetActive(false);

        // SetDefault_Chat has just activated UserEnter, so it is hidden here through its
        // CanvasGroup instead.
        UserEnter.GetComponent<CanvasGroup>().alpha = 0;
        UserEnter.GetComponent<CanvasGroup>().blocksRaycasts = false;

        VRPlayerScreen.gameObject.SetActive(false);
        FishEyePlayerScreen.SetActive(false);

        isPlayback.SetActive(false);

        videoLoadingImg.EMSetEnable(false);
        SingletonManager<PanelManager>.Instance.GetPanel<LockPanel>(PanelType.LockPanel).videoLoadImg.EMSetEnable(false);

        skyboxSphere.gameObject.SetActive(false);
    }

    #endregion

    #region SetDefault

    #region LandscapeUI

    /// <summary>
    /// Update recomputes both arrows every frame from the page counters, so these two arrow
    /// settings last at most one frame while the panel is active.
    /// </summary>
    private void SetDefault_Rank()
    {
        Rank.gameObject.SetActive(true);
        RankTitle.gameObject.SetActive(true);
        currentUser.gameObject.SetActive(true);
        RankContainer.gameObject.SetActive(true);
        rankUp.gameObject.SetActive(true);
        rankBack.gameObject.SetActive(false);
    }

    /// <summary>
    /// The follow checkbox starts transparent and non-clickable. Only FollowAnchor(false, ...)
    /// makes it visible again.
    /// </summary>
    private void SetDefault_Follow()
    {
        Follow.gameObject.SetActive(true);
        FollowBG.gameObject.SetActive(true);
        anchorHeadImg.gameObject.SetActive(true);
        anchorName.gameObject.SetActive(true);
        anchorId.gameObject.SetActive(true);
        followAnchor.gameObject.SetActive(true);
        followAnchor.GetComponent<CanvasGroup>().alpha = 0f;
        followAnchor.GetComponent<CanvasGroup>().blocksRaycasts = false;

        
    }

    /// <summary>
    /// Clears the balance texts to empty and starts with the gift panel closed and the notice
    /// container visible.
    /// </summary>
    private void SetDefault_Gift()
    {
        Gift.gameObject.SetActive(true);
        btnNoticeContainer.gameObject.SetActive(true);
        btnNoticeContainer.GetComponent<CanvasGroup>().alpha = 1f;
        btnNoticeContainer.GetComponent<CanvasGroup>().blocksRaycasts = true;
        giftNotice.gameObject.SetActive(true);
        giftBtn.gameObject.SetActive(true);
        giftPanel.gameObject.SetActive(false);
        giftContainer.gameObject.SetActive(true);
        balancePanel.gameObject.SetActive(true);
        SeedImg.gameObject.SetActive(true);
        SeedBalance.gameObject.SetActive(true);
        SeedBalance.text = string.Empty;
        SunshineImg.gameObject.SetActive(true);
        SunshineBalance.gameObject.SetActive(true);
        SunshineBalance.text = string.Empty;
        giftBack.gameObject.SetActive(true);
        giftLeft.gameObject.SetActive(true);
        giftRight.gameObject.SetActive(true);
    }

    /// <summary>
    /// The voice root starts inactive while its children are prepared for the next time it opens.
    /// raycastTarget on voiceBtn is turned back on because the voice button's listener turns it
    /// off.
    /// </summary>
    private void SetDefault_Voice()
    {
        Voice.gameObject.SetActive(false);
        voiceBtn.gameObject.SetActive(true);
        voicePanel.gameObject.SetActive(false);
        voiceBtn.GetComponent<Image>().raycastTarget = true;
        voiceImg.gameObject.SetActive(true);
        voiceTxt.gameObject.SetActive(true);
        voiceCallbackTxt.gameObject.SetActive(true);
        voiceBack.gameObject.SetActive(true);
        voiceSend.gameObject.SetActive(false);
        voiceRecord.gameObject.SetActive(false);
        isEffectiveVoiceCallback = false;
    }

    /// <summary>
    /// Ends with Mute(false), which clears m_isMute. It also hides the short-message panel and
    /// shows chat, but only when the user is not logged in.
    /// </summary>
    private void SetDefault_Chat()
    {
        Chat.GetComponent<CanvasGroup>().alpha = 1f;
        Chat.GetComponent<CanvasGroup>().blocksRaycasts = true;
        chatContainer.GetComponent<CanvasGroup>().alpha = 1f;
        chatContainer.GetComponent<CanvasGroup>().blocksRaycasts = true;
        ChatRoom.gameObject.SetActive(true);
        UserEnter.SetActive(true);
        EnterTxt.gameObject.SetActive(true);
        ShortMessagePanel.gameObject.SetActive(true);
        ShortMessagePanel.GetComponent<CanvasGroup>().alpha = 0f;
        ShortMessagePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        Mute(false);
    }


    /// <summary>
    /// Shared by SetDefault on exit and by ChangeAnchor after a successful room switch, so it
    /// resets only the UI. It must not deactivate the panel or touch playback.
    /// </summary>
    public void SetDefaultInternal()
    {
        LandScapeUIContainer.gameObject.SetActive(true);

        SetDefault_Rank();
        SetDefault_Follow();
        SetDefault_Gift();
        SetDefault_Voice();
        SetDefault_Chat();

        exitBtn.gameObject.SetActive(true);
        changeRoomBtn.gameObject.SetActive(true);
        changeRoomBtn.GetComponent<Image>().raycastTarget = true;

        // Clearing isLock makes the next Update move the screens back under VRPlayerContainer.
        isLock = false;

        isPlayback.GetComponent<CanvasGroup>().alpha = 1f;
        isPlayback.GetComponent<CanvasGroup>().blocksRaycasts = true;

        SingletonManager<UIManager>.Instance.isShowCursor = true;
    }

    #endregion

    #region FishEyePlayer

    /// <summary>
    /// Enables the flat video images; PrepareCoroutine picks this or SetFishEyeActive from
    /// isFishEye.
    /// </summary>
    public void SetPlayerImgActive()
    {
        ImgLeft.enabled = true;
        ImgRight.enabled = true;
    }

    public void SetFishEyeActive()
    {
        fishEyeLeft.enabled = true;
        fishEyeRight.enabled = true;
    }

    /// <summary>
    /// Hides all four video outputs and clears both flags. ChangeSkyboxAndPlaymode sets the flags
    /// again from the anchor's mode.
    /// </summary>
    public void SetPlayerImgInactive()
    {
        ImgLeft.enabled = false;
        ImgRight.enabled = false;

        fishEyeLeft.enabled = false;
        fishEyeRight.enabled = false;

        isThreeDVideo = false;

        Debug.Log("ResetFishEye");
        isFishEye = false;
    }


    /// <summary>
    /// Subscribes delegates for the panel's buttons and for player events. Most are anonymous and
    /// cannot be detached later, which is why EnterFunc calls this only on the first entry.
    /// </summary>
    public void InitListener()
    {
        rankUp.listener += delegate
        {
            // Only rankRequestPage changes here; rankCurrentPage, which the arrows and the
            // periodic refresh use, is left as it is. Example: from page 1, a click sends page 2
            // while the arrows still reflect page 1.
            rankRequestPage += 1;
            
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_RANK_CURRENT", rankRequestPage);
        };

        rankBack.listener += delegate
        {
            rankRequestPage -= 1;
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_RANK_CURRENT", rankRequestPage);
        };

        followAnchor.GetComponent<FollowCheckBox>().CheckChangeListener += __onFollowAnchoBtnClick;

        giftBtn.listener += __onGiftBtnClick;

        giftBack.listener += delegate
        {
            currentGiftInfobarState = SingletonWithoutMono<GiftInfobarLayer>.Instance.ChangeState(GiftStateEnum.Hide);
        };

        giftLeft.listener += delegate
        {
            // The page counter is changed before sending, so the request carries the new page:
            // from page 3, a left press requests page 2.
            giftCurrentPage -= 1;
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_GIFT_LIST", giftCurrentPage);
        };

        giftRight.listener += delegate
        {
            giftCurrentPage += 1;
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_GIFT_LIST", giftCurrentPage);
        };

        // Turns off its own raycasts so it cannot fire again while the voice panel is open;
        // voiceBack and voiceSend turn them back on. It also hides the short-message panel and
        // marks the voice callback as active before sending the request.
        voiceBtn.listener += delegate
        {
            voiceBtn.GetComponent<Image>().raycastTarget = false;
            voiceTxt.text = "正在发言";
            voiceCallbackTxt.text = "请说...";
            voicePanel.SetActive(true);
            voiceSend.gameObject.SetActive(false);
            voiceRecord.gameObject.SetActive(false);
            ShortMessagePanel.GetComponent<CanvasGroup>().alpha = 0f;
            ShortMessagePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            isEffectiveVoiceCallback = true;
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_SEND_VOICE_REQUEST", null);
        };
        

        voiceBack.listener += delegate
        {
            voiceBtn.GetComponent<Image>().raycastTarget = true;
            voiceSend.gameObject.SetActive(false);
            voiceRecord.gameObject.SetActive(false);
            voicePanel.SetActive(false);
        };

        // Closes the voice panel and sends the current text of voiceCallbackTxt as a comment.
        voiceSend.listener += delegate
        {
            voiceBtn.GetComponent<Image>().raycastTarget = true;
            voicePanel.SetActive(false);
            voiceSend.gameObject.SetActive(false);
            voiceRecord.gameObject.SetActive(false);

            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_SEND_COMMENT", voiceCallbackTxt.text);
        };


        // Resets the prompt texts and hides send and record. Unlike voiceBtn, it sends no new
        // voice request.
        voiceRecord.listener += delegate
        {
            voiceTxt.text = "正在发言";
            voiceCallbackTxt.text = "请说...";
            voiceSend.gameObject.SetActive(false);
            voiceRecord.gameObject.SetActive(false);
        };

        shortMessageBtn.listener += __onShortMessageBtnClick;

        shortMessageBack.listener += delegate
        {
            currentChatInfobarState = SingletonWithoutMono<ChatInfobarLayer>.Instance.ChangeState(ChatStateEnum.Hide);
        };


        // A chosen preset message is logged and sent as a comment, and the view switches from the
        // preset list back to the chat container.
        ShortMessageContainer.GetComponent<LCShortMessageContainer>().onSelectChange += delegate (object data)
        {
            Debug.Log(data.ToString());
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_SEND_COMMENT", data);
            ShortMessagePanel.GetComponent<CanvasGroup>().alpha = 0f;
            ShortMessagePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            chatContainer.GetComponent<CanvasGroup>().alpha = 1f;
            chatContainer.GetComponent<CanvasGroup>().blocksRaycasts = true;
        };

        // Reports the exit and then quits through MainManager. Escape, the notice back button,
        // Kick, Block and LoginChangeDelay all call this same listener.
        exitBtn.listener += delegate
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengLiveExit();
            SingletonManager<MainManager>.Instance.Quit(true, false);
        };

        // Blocks further presses until ChangeAnchor or ChangeAnchorFail turns raycastTarget back
        // on. The timer is stopped before it is restarted, so only one 15-second timeout is
        // pending; both calls use the string name, which StopCoroutine needs in order to find it.
        changeRoomBtn.listener += delegate
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengLiveChangeRoom();
            changeRoomBtn.GetComponent<Image>().raycastTarget = false;
            isChangeCallback = false;
            StopCoroutine("ChangeAnchorTimer");
            StartCoroutine("ChangeAnchorTimer");
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_CHANGE_ROOM", null);
        };


        // Restarts PrepareCoroutine on every prepare event, so a newer prepare cancels a pending
        // one.
        SingletonManager<LCLiveManager>.Instance.OnPrepare += delegate
        {
            StopCoroutine("PrepareCoroutine");
            StartCoroutine("PrepareCoroutine");
        };

        // The buffering spinner is shown in exactly one place: on the LockPanel while locked, on
        // this panel otherwise. lockPanel is fetched lazily in case Update has not run yet.
        SingletonManager<LCLiveManager>.Instance.OnBuffer += delegate
        {
            if(isLock)
            {
                videoLoadingImg.EMSetEnable(false);

                if (lockPanel == null)
                {
                    lockPanel = SingletonManager<PanelManager>.Instance.GetPanel<LockPanel>(PanelType.LockPanel);
                }
                lockPanel.videoLoadImg.EMSetEnable(true);
            }
            else
            {
                videoLoadingImg.EMSetEnable(true);

                if(lockPanel == null)
                {
                    lockPanel = SingletonManager<PanelManager>.Instance.GetPanel<LockPanel>(PanelType.LockPanel);
                }
                lockPanel.videoLoadImg.EMSetEnable(false);
            }
        };

        // Playing hides the spinner in both places.
        SingletonManager<LCLiveManager>.Instance.OnPlaying += delegate
        {
            videoLoadingImg.EMSetEnable(false);

            if (lockPanel == null)
            {
                lockPanel = SingletonManager<PanelManager>.Instance.GetPanel<LockPanel>(PanelType.LockPanel);
            }
            lockPanel.videoLoadImg.EMSetEnable(false);
        };

    }

    /// <summary>
    /// Waits five end-of-frame yields, then reads the player's width and height and logs their
    /// ratio. It then enables the fish-eye renderers or the flat images according to isFishEye.
    /// </summary>
    IEnumerator PrepareCoroutine()
    {
        yield return waitForEndOfFrame;
        yield return waitForEndOfFrame;
        yield return waitForEndOfFrame;
        yield return waitForEndOfFrame;
        yield return waitForEndOfFrame;

        int videoWidth = SingletonManager<LCLiveManager>.Instance.player.Width;
        int videoHeight = SingletonManager<LCLiveManager>.Instance.player.Height;

        // Float division: a zero height gives Infinity or NaN rather than an exception, and the
        // ratio is only logged.
        float ratio = (float)videoWidth / videoHeight;
        Debug.Log("视频长宽比 : " + ratio);


        if (isFishEye)
        {
            Debug.Log("FishEye");
            SetFishEyeActive();
        }
        else
        {
            Debug.Log("16 : 9");
            SetPlayerImgActive();
        }
    }

    /// <summary>
    /// Mode 1 and any unrecognised id use the fish-eye skybox and mirrored fish-eye materials. Mode
    /// 2 is side-by-side 3D: each 432x243 image samples one horizontal half. Mode 3 is flat 2D with
    /// full UVs on both eyes.
    /// </summary>
    public void ChangeSkyboxAndPlaymode(int id)
    {
        switch (id)
        {
            //鱼眼视频方式
            case 1:
                Debug.Log("Mode : 1");
                skyboxSphere.sharedMaterial = fishEyeSkyBox;
                // Reading .material gives each renderer its own material instance in Unity, so
                // this change does not alter the shared material asset.
                fishEyeLeft.material.SetInt("_isMirror", 1);
                fishEyeRight.material.SetInt("_isMirror", 1);
                isThreeDVideo = true;
                isFishEye = true;
                break;
            case 2:
                Debug.Log("Mode : 2");
                skyboxSphere.sharedMaterial = normalSkyBox;
                // 432/243 = 16/9. The left eye samples u 0 to 0.5 and the right eye u 0.5 to 1 of
                // the same frame.
                ImgLeft.GetComponent<RectTransform>().sizeDelta = new Vector2(432.0f, 243.0f);
                ImgRight.GetComponent<RectTransform>().sizeDelta = new Vector2(432.0f, 243.0f);
                ImgLeft.uvRect = new Rect(0, 0, 0.5f, 1);
                ImgRight.uvRect = new Rect(0.5f, 0, 0.5f, 1);
                isThreeDVideo = true;
                isFishEye = false;
                break;
            case 3:
                Debug.Log("Mode : 3");
                skyboxSphere.sharedMaterial = normalSkyBox;
                // 136.6875/243 = 0.5625 = 9/16, a portrait frame at the same height, with both
                // eyes showing the whole texture.
                ImgLeft.GetComponent<RectTransform>().sizeDelta = new Vector2(136.6875f, 243.0f);
                ImgRight.GetComponent<RectTransform>().sizeDelta = new Vector2(136.6875f, 243.0f);
                ImgLeft.uvRect = new Rect(0, 0, 1, 1);
                ImgRight.uvRect = new Rect(0, 0, 1, 1);
                isThreeDVideo = false;
                isFishEye = false;
                break;
            default:
                Debug.Log("Mode : Default");
                skyboxSphere.sharedMaterial = fishEyeSkyBox;
                fishEyeLeft.material.SetInt("_isMirror", 1);
                fishEyeRight.material.SetInt("_isMirror", 1);
                isThreeDVideo = true;
                isFishEye = true;
                break;
        }
    }

    /// <summary>
    /// Invokes the giftBack delegate directly, so closing from outside behaves exactly like
    /// pressing back.
    /// </summary>
    public void CloseGiftPanel()
    {
        giftBack.listener.Invoke();
    }

    #endregion

    #endregion

    #region AddEvent

    /// <summary>
    /// Unlike InitListener, these use named methods so RemoveEvent can detach them. They are added
    /// on every entry, so every exit must remove them, or handlers pile up on the shared
    /// singletons.
    /// </summary>
    public void AddEvent()
    {

        SingletonManager<VELTATIAManager>.Instance.OnNetworkChange += __onNetworkChange;

        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).goonBtn.GetComponent<TriggerController>().listener += __onNoticeGoonBtnClick;
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).backBtn.GetComponent<TriggerController>().listener += __onNoticeBackBtnClick;
    }

    /// <summary>
    /// Mirrors AddEvent handler for handler. ExitFunc calls it on every exit.
    /// </summary>
    public void RemoveEvent()
    {
        SingletonManager<VELTATIAManager>.Instance.OnNetworkChange -= __onNetworkChange;

        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).goonBtn.GetComponent<TriggerController>().listener -= __onNoticeGoonBtnClick;
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).backBtn.GetComponent<TriggerController>().listener -= __onNoticeBackBtnClick;
    }

    #region Handler

    /// <summary>
    /// Turns off raycasts on the checkbox first, so repeated clicks are ignored while a request is
    /// in flight. A logged-out user gets a login notice and the checkbox is flipped back. Only
    /// checking sends a follow request; unchecking does nothing further here.
    /// </summary>
    private void __onFollowAnchoBtnClick(bool isCheck)
    {
        followAnchor.GetComponent<CanvasGroup>().blocksRaycasts = false;

        if (!UserGlobal.USER_LOGIN)
        {
            // 用户没登录，登录
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_LOGIN_NOTICE", null);
            isCheck = !isCheck;
            followAnchor.GetComponent<FollowCheckBox>().CheckChange(isCheck);
            return;
        }
        if (isCheck)
        {
            // 关注
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengLiveFollow();
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_FOLLOW_ANCHOR", null);
            // Runs the tweened hide of the checkbox and the narrower background.
            // needToChangeFollowState then makes ExitFunc sync the follow state.
            FollowAnchor(isCheck, true);
            needToChangeFollowState = true;
        }
    }

    /// <summary>
    /// A logged-in user opens the gift infobar and the action is reported. Anyone else gets the
    /// login notice and nothing is reported.
    /// </summary>
    private void __onGiftBtnClick()
    {
        if (UserGlobal.USER_LOGIN)
        {
            currentGiftInfobarState = SingletonWithoutMono<GiftInfobarLayer>.Instance.ChangeState(GiftStateEnum.Show);
        }
        else
        {
            // 用户没登录，登录
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_LOGIN_NOTICE", null);
            return;
        }

        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengLiveGift();
    }

    /// <summary>
    /// The mute check comes before the login check, so a muted user sees the mute notice even when
    /// logged out.
    /// </summary>
    private void __onShortMessageBtnClick()
    {
        if (m_isMute)
        {
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_MUTE_NOTICE", null);
            return;
        }
        if (UserGlobal.USER_LOGIN)
        {
            currentChatInfobarState = SingletonWithoutMono<ChatInfobarLayer>.Instance.ChangeState(ChatStateEnum.Show);
        }
        else
        {
            // 用户没登录，登录
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_LOGIN_NOTICE", null);
            return;
        }
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengLiveShortMessage();
    }

    /// <summary>
    /// The state is cached first so NoNetworkDelay can check later whether NoNetwork persisted.
    /// Unknown shows notice 0 at once, Data unloads the player and shows notice 1, and Wifi shows
    /// notice 2 and resumes Play. States not listed are ignored.
    /// </summary>
    private void __onNetworkChange(VELTATIAManager.NetworkState networkState)
    {
        cacheNetworkState = networkState;

        switch (networkState)
        {
            case VELTATIAManager.NetworkState.Unknown:
                SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(0);
                break;
            case VELTATIAManager.NetworkState.NoNetwork:
                // The delay runs on LCCoroutineManager, not on this panel, so deactivating the
                // panel does not cancel it.
                SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(NoNetworkDelay());
                break;
            case VELTATIAManager.NetworkState.Data:
                SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(1);
                SingletonManager<LCLiveManager>.Instance.Unload();
                break;
            case VELTATIAManager.NetworkState.Wifi:
                SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(2);
                SingletonManager<LCLiveManager>.Instance.Play();
                break;
        }
    }

    IEnumerator NoNetworkDelay()
    {
        yield return new WaitForSeconds(1f);
        if (cacheNetworkState == VELTATIAManager.NetworkState.NoNetwork)
        {
            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(0);
        }
    }

    /// <summary>
    /// Continue shows notice 2 and resumes playback without a URL, the same as the Wifi case.
    /// </summary>
    private void __onNoticeGoonBtnClick()
    {
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(2);
        SingletonManager<LCLiveManager>.Instance.Play();
    }

    /// <summary>
    /// Back shows notice 2 and then leaves through the shared exit listener.
    /// </summary>
    private void __onNoticeBackBtnClick()
    {
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(2);
        exitBtn.listener();
    }

    #endregion

    #endregion

    #region Init

    /// <summary>
    /// Applies the stereo scale, shows this panel and the info panel, and hides the phone info
    /// panel. It then enables the screens and the skybox sphere and starts the rank refresh.
    /// Setting exposure to 0 darkens the home skybox, which stays assigned to RenderSettings.
    /// </summary>
    public void InitUI()
    {
        GvrViewer.Instance.StereoScreenScale = 1.6f;
        Camera.main.GetComponent<StereoController>().UpdateStereoValues();

        // Must run before StartCoroutine below: Unity will not start coroutines on an inactive
        // GameObject, and SetDefault leaves this one inactive.
        gameObject.SetActive(true);
        SingletonManager<PanelManager>.Instance.GetPanel<LCInfoPanel>(PanelType.LivecastInfoPanel).gameObject.SetActive(true);
        SingletonManager<PanelManager>.Instance.GetPanel<PhoneInfoPanel>(PanelType.PhoneInfoPanel).gameObject.SetActive(false);

        VRPlayerScreen.SetActive(true);
        FishEyePlayerScreen.SetActive(true);
        // The rank refresh below is started by string name, so ExitFunc's
        // StopCoroutine("RefreshRankList") can find and stop it.
        skyboxSphere.gameObject.SetActive(true);

        // 开启排行榜刷新
        StartCoroutine("RefreshRankList");


        #region Init_VR

        RenderSettings.skybox = SingletonManager<VeltaTiaResourceManager>.Instance.skyboxHome;
        SingletonManager<VeltaTiaResourceManager>.Instance.skyboxHome.SetFloat("_Exposure", 0f);

        #endregion

    }

    /// <summary>
    /// Success reply for a room change. It clears RoomBeforeChange and marks the reply received, so
    /// ChangeAnchorTimer will not run the failure path, and re-enables the change button. It then
    /// resets rank paging to page 1, clears the gift, chat and rank systems, and requests fresh
    /// anchor, follow, rank, user-count and mute data before resetting the UI without deactivating
    /// the panel.
    /// </summary>
    public void ChangeAnchor()
    {
        Debug.Log("进入房间成功");
        SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).RoomBeforeChange = null;
        isChangeCallback = true;
        changeRoomBtn.GetComponent<Image>().raycastTarget = true;

        rankRequestPage = 1;
        rankCurrentPage = 1;

        livecastManager.GetComponent<LCGiftSystem>().Clear();
        livecastManager.GetComponent<LCChatRoom>().Clear();
        livecastManager.GetComponent<LCRankSystem>().Clear();

        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_ANCHOR_INFO", null);
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_CHECK_FOLLOW", null);
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_RANK_CURRENT", rankCurrentPage);
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_USER_COUNT", null);
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAD_CHECK_MUTE", null);

        LandScapeUIContainer.GetComponent<CanvasGroup>().alpha = 1f;
        LandScapeUIContainer.GetComponent<CanvasGroup>().blocksRaycasts = true;
        SetDefaultInternal();
    }

    /// <summary>
    /// Failure path, reached from a failed reply or from the timeout. It calls RestoreRoom on the
    /// anchor model, marks the reply received, re-enables the change button and shows notice 12.
    /// </summary>
    public void ChangeAnchorFail()
    {
        Debug.Log("进入房间失败");
        SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).RestoreRoom();
        isChangeCallback = true;
        changeRoomBtn.GetComponent<Image>().raycastTarget = true;
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(12);
    }

    #endregion

    // 更换主播超时计时器
    IEnumerator ChangeAnchorTimer()
    {
        // Runs the failure path if no reply arrived within 15 seconds. A reply that comes after
        // the timeout still runs ChangeAnchor.
        yield return changeAnchorTimerDelay;
        if(!isChangeCallback)
        {
            Debug.Log("超时");
            ChangeAnchorFail();
        }
    }

    #region Update

    /// <summary>
    /// Runs every frame while the panel is active. lockPanel is fetched here because the spinner
    /// block below uses it without a null check.
    /// </summary>
    void Update()
    {
        if(lockPanel == null)
        {
            lockPanel = SingletonManager<PanelManager>.Instance.GetPanel<LockPanel>(PanelType.LockPanel);
        }

        // Example: page 1 of 3 shows only rankUp, and page 3 of 3 shows only rankBack. Before any
        // total arrives, int.MaxValue keeps rankUp visible.
        if (rankCurrentPage == 1)
        {
            rankBack.gameObject.SetActive(false);
        }
        else
        {
            rankBack.gameObject.SetActive(true);
        }

        if (rankTotalPage <= rankCurrentPage)
        {
            rankUp.gameObject.SetActive(false);
        }
        else
        {
            rankUp.gameObject.SetActive(true);
        }



        // Reparenting and resetting the local transforms happen every frame, not only when isLock
        // changes. While locked, both screens follow Head: the flat screen 160 units ahead, the
        // fish-eye screen at the head's origin, with the skybox sphere and poster hidden.
        if (isLock)
        {
            VRPlayerScreen.transform.SetParent(Head);
            FishEyePlayerScreen.transform.SetParent(Head);
            VRPlayerScreen.transform.SetAsFirstSibling();

            VRPlayerScreen.transform.localRotation = Quaternion.Euler(0, 0, 0);
            VRPlayerScreen.transform.localPosition = new Vector3(0, 0, 160f);

            FishEyePlayerScreen.transform.localRotation = Quaternion.Euler(0, 0, 0);
            FishEyePlayerScreen.transform.localPosition = new Vector3(0, 0, 0f);

            skyboxSphere.enabled = false;

            anchorPost.enabled = false;
        }
        else
        {

            // Unlocked, the screens sit in VRPlayerContainer: the flat screen 160 units ahead, the
            // fish-eye screen at (0, -30, 120), with the skybox sphere and poster shown.
            VRPlayerScreen.transform.SetParent(VRPlayerContainer);
            FishEyePlayerScreen.transform.SetParent(VRPlayerContainer);
            VRPlayerScreen.transform.SetAsFirstSibling();

            VRPlayerScreen.transform.localRotation = Quaternion.Euler(0, 0, 0); ;
            VRPlayerScreen.transform.localPosition = new Vector3(0, 0, 160f);

            FishEyePlayerScreen.transform.localRotation = Quaternion.Euler(0, 0, 0);
            FishEyePlayerScreen.transform.localPosition = new Vector3(0, -30, 120);

            skyboxSphere.enabled = true;

            anchorPost.enabled = true;
        }



        // Until the player reports prepare complete, the spinner is forced on every frame in the
        // place that matches isLock, overriding any hide from OnPlaying.
        if (!SingletonManager<LCLiveManager>.Instance.isOnPrepareComplete)
        {
            if (isLock)
            {
                videoLoadingImg.EMSetEnable(false);
                lockPanel.videoLoadImg.EMSetEnable(true);
            }
            else
            {
                videoLoadingImg.EMSetEnable(true);
                lockPanel.videoLoadImg.EMSetEnable(false);
            }
        }


        // Escape unlocks first when locked, so leaving from a locked view takes two presses.
        if (Input.GetKeyDown(KeyCode.Escape) && isLock)
        {
            Debug.Log("LiveLockBack");
            //返回键，解除锁定
            SingletonManager<PanelManager>.Instance.GetPanel<LCInfoPanel>(PanelType.LivecastInfoPanel).unlockBtn.listener();
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("LiveBack");
            //返回键，退出直播间
            exitBtn.listener();
        }
    }
    #endregion

    #region Coroutine

    /// <summary>
    /// Sends rankCurrentPage, not rankRequestPage, once right away and then every 60 seconds. It
    /// loops until stopped by name or until the GameObject is deactivated.
    /// </summary>
    IEnumerator RefreshRankList()
    {
        while(true)
        {
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_RANK_CURRENT", rankCurrentPage);
            yield return new WaitForSeconds(60.0f);
        }
    }

    /// <summary>
    /// Requests the user count right away and then every 10 seconds, looping until stopped.
    /// </summary>
    IEnumerator RefreshUserCurrent()
    {
        while (true)
        {
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_USER_COUNT", null);
            yield return new WaitForSeconds(10.0f);
        }
    }

    #endregion

    #region LCHandler

    /// <summary>
    /// Failure callback passed to LoadImg for the poster; it ignores its argument.
    /// </summary>
    private void postFail(object obj)
    {
        anchorPost.texture = defaultPost;
    }


    /// <summary>
    /// Loads the head and poster images and writes the ID and name as rich text. It then sizes the
    /// follow bar to the name, sets the live or playback state, and applies the video mode last.
    /// </summary>
    public void FillAnchorInfo(string headUrl, string post, string m_anchorName, string m_anchorId, int stat, int mode)
    {
        //清除渲染器缓存
        anchorPost.texture = null;

        SingletonManager<NetworkManager>.Instance.LoadImg(anchorHeadImg, headUrl);
        SingletonManager<NetworkManager>.Instance.LoadImg(anchorPost, post, null, postFail);

        anchorId.text = "<color=#a3a3a3>ID : " + m_anchorId + "</color>";

        // Names longer than 8 characters are cut: a 12-character name becomes its first 8
        // characters plus "...".
        if (m_anchorName.Length > 8)
        {
            m_anchorName = m_anchorName.Substring(0, 8) + "...";
        }

        anchorName.text = "<color=#ffffff>" + m_anchorName + "</color>";

        //更新ui
        LayoutRebuilder.ForceRebuildLayoutImmediate(anchorName.GetComponent<RectTransform>());

        // The layout rebuild just above makes sizeDelta reflect the new name this frame. A width
        // over 160 gives a background of 200 + width (180 gives 380); otherwise it is 360.
        if (anchorName.GetComponent<RectTransform>().sizeDelta.x > 160f)
        {
            FollowBG.sizeDelta = new Vector3(200f + anchorName.GetComponent<RectTransform>().sizeDelta.x, FollowBG.sizeDelta.y);
        }
        else
        {
            FollowBG.sizeDelta = new Vector3(360f, FollowBG.sizeDelta.y);
        }

        Follow.GetComponent<RectTransform>().sizeDelta = FollowBG.sizeDelta;

        // stat 2 counts as live and hides the playback marker; any other value shows it.
        if (stat != 2)
        {
            isPlayback.SetActive(true);
            isLive = false;
        }
        else
        {
            isPlayback.SetActive(false);
            isLive = true;
        }

        ChangeSkyboxAndPlaymode(mode);
    }

    /// <summary>
    /// Coroutine overload that waits three end-of-frame yields, then fills the same fields as the
    /// void overload. It does not clear the poster or apply a play mode.
    /// </summary>
    IEnumerator FillAnchorInfo(string headUrl, string post, string m_anchorName, string m_anchorId, int stat, object o)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        SingletonManager<NetworkManager>.Instance.LoadImg(anchorHeadImg, headUrl);
        SingletonManager<NetworkManager>.Instance.LoadImg(anchorPost, post, null, postFail);

        anchorId.text = "<color=#a3a3a3>ID : " + m_anchorId + "</color>";

        if (m_anchorName.Length > 8)
        {
            m_anchorName = m_anchorName.Substring(0, 8) + "...";
        }

        anchorName.text = "<color=#ffffff>" + m_anchorName + "</color>";

        //更新ui
        LayoutRebuilder.ForceRebuildLayoutImmediate(anchorName.GetComponent<RectTransform>());

        if (anchorName.GetComponent<RectTransform>().sizeDelta.x > 160f)
        {
            FollowBG.sizeDelta = new Vector3(200f + anchorName.GetComponent<RectTransform>().sizeDelta.x, FollowBG.sizeDelta.y);
        }
        else
        {
            FollowBG.sizeDelta = new Vector3(360f, FollowBG.sizeDelta.y);
        }

        Follow.GetComponent<RectTransform>().sizeDelta = FollowBG.sizeDelta;

        if (stat != 2)
        {
            isPlayback.SetActive(true);
            isLive = false;
        }
        else
        {
            isPlayback.SetActive(false);
            isLive = true;
        }


    }



    /// <summary>
    /// Followed state hides the checkbox and narrows the background by 60: 140 + width or 300,
    /// against 200 + width or 360 when not followed. Example: a name 180 wide gives 380 when not
    /// followed and 320 when followed. With needTween, the fade starts after 1 second and lasts 0.5
    /// seconds, then the resize starts 0.4 seconds later and also lasts 0.5 seconds.
    /// </summary>
    public void FollowAnchor(bool isFollow, bool needTween)
    {
        if (isFollow)
        {
            if (needTween)
            {
                // blocksRaycasts is set false only when the fade completes;
                // __onFollowAnchoBtnClick has already turned it off before this call.
                followAnchor.GetComponent<CanvasGroup>().DOFade(0.0f, 0.5f).SetDelay(1.0f).OnComplete(delegate
                {
                    followAnchor.GetComponent<CanvasGroup>().blocksRaycasts = false;

                    if (anchorName.GetComponent<RectTransform>().sizeDelta.x > 160f)
                    {
                        FollowBG.DOSizeDelta(new Vector2(140f + anchorName.GetComponent<RectTransform>().sizeDelta.x, FollowBG.sizeDelta.y), 0.5f).SetDelay(0.4f);
                    }
                    else
                    {
                        FollowBG.DOSizeDelta(new Vector3(300f, FollowBG.sizeDelta.y), 0.5f).SetDelay(0.4f);
                    }
                });
            }
            else
            {
                followAnchor.GetComponent<CanvasGroup>().alpha = 0f;
                followAnchor.GetComponent<CanvasGroup>().blocksRaycasts = false;

                if (anchorName.GetComponent<RectTransform>().sizeDelta.x > 160f)
                {
                    FollowBG.sizeDelta = new Vector3(140f + anchorName.GetComponent<RectTransform>().sizeDelta.x, FollowBG.sizeDelta.y);
                }
                else
                {
                    FollowBG.sizeDelta = new Vector3(300f, FollowBG.sizeDelta.y);
                }
            }
        }
        else
        {
            followAnchor.GetComponent<CanvasGroup>().alpha = 1f;
            followAnchor.GetComponent<CanvasGroup>().blocksRaycasts = true;

            //更新ui
            if (anchorName.GetComponent<RectTransform>().sizeDelta.x > 160f)
            {
                FollowBG.sizeDelta = new Vector3(200f + anchorName.GetComponent<RectTransform>().sizeDelta.x, FollowBG.sizeDelta.y);
            }
            else
            {
                FollowBG.sizeDelta = new Vector3(360f, FollowBG.sizeDelta.y);
            }

            Follow.GetComponent<RectTransform>().sizeDelta = FollowBG.sizeDelta;

        }
    }

    /// <summary>
    /// Stores the flag. When muted or logged out, it closes the preset message panel and shows
    /// chat; unmuting while logged in changes no panel.
    /// </summary>
    public void Mute(bool isMute)
    {
        m_isMute = isMute;

        if (isMute || !UserGlobal.USER_LOGIN)
        {
            ShortMessagePanel.GetComponent<CanvasGroup>().alpha = 0f;
            ShortMessagePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            chatContainer.GetComponent<CanvasGroup>().alpha = 1f;
            chatContainer.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }

    /// <summary>
    /// Kick and Block both leave the room through the shared exit listener.
    /// </summary>
    public void Kick()
    {
        exitBtn.listener();
    }

    public void Block()
    {
        exitBtn.listener();
    }

    public void LiveStart()
    {
        isPlayback.SetActive(false);
        isLive = true;
    }

    /// <summary>
    /// Shows the playback marker and the notice and marks the room as not live.
    /// </summary>
    public void LiveStop()
    {


        isPlayback.SetActive(true);
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice("主播已下线，并自动退出房间");
        isLive = false;
        
    }

    public void LiveReplay()
    {
        isPlayback.SetActive(true);

        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice("主播已下线，正在进入回放");
        isLive = false;
    }

    /// <summary>
    /// The notice is shown at once and the exit follows one second later through the exit listener.
    /// Type "1" selects notice 10; any other value selects notice 9.
    /// </summary>
    public void LoginStateChange(string type)
    {
        StartCoroutine(LoginChangeDelay(type));
    }

    IEnumerator LoginChangeDelay(string type)
    {
        if (type == "1")
        {
            //登陆
            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(10);
        }
        else
        {
            //退出
            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(9);
        }
        yield return new WaitForSeconds(1f);
        exitBtn.listener();
    }

    /// <summary>
    /// Stores the id as given.
    /// </summary>
    public void InitUserId(string id)
    {
        currentUserId = id;
    }

    /// <summary>
    /// Stores the guard flag in isGuard.
    /// </summary>
    public void ChangeGuard(bool m_isGuard)
    {
        isGuard = m_isGuard;
    }

    #endregion
}
