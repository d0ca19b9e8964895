/*
 * Bridges device and host-app events into the Unity scene. String handlers parse battery, network,
 * clock, keyboard, volume and brightness updates and push them to panels or to the public Action
 * events. Movie, local-movie, live-room, chat and command payloads are turned into value objects
 * and forwarded to VideoManager, PanelManager or LCMessageCenter. SendNetWorkStatus and
 * CheckNetWork share network state through wifiType and newWifiType. SendScreenOrientation sets
 * orientation and VR mode, fades in, applies a one-time stereo setup guarded by isReady, enables
 * network checks and opens the main page.
 */
using DG.Tweening;
using Libs.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VELTATIAManager : SingletonManager<VELTATIAManager>
{
    /// <summary>
    /// SendNetWorkStatus maps codes -1, 0, 1 and 2 to Unknown, NoNetwork, Data and Wifi; any other
    /// code yields None.
    /// </summary>
    public enum NetworkState
    {
        Unknown,
        NoNetwork,
        Data,
        Wifi,
        None
    }

    [HideInInspector]
    public bool isReady;

    [HideInInspector]
    public bool onCharging;

    /// <summary>
    /// Stays at 1 until SendDeviceBatteryLevel stores a parsed level.
    /// </summary>
    [HideInInspector]
    public int batterylevel = 1;

    /// <summary>
    /// Holds the last network code acted on. Because it starts at 2, the Wifi code, a first report
    /// of 2 raises no change event, and download checks pass until another code arrives.
    /// </summary>
    [HideInInspector]
    public int wifiType = 2;

    /// <summary>
    /// Holds the latest network code received; CheckNetWork copies it into wifiType whenever
    /// wifiType is not 2.
    /// </summary>
    [HideInInspector]
    public int newWifiType = 2;

    [HideInInspector]
    public bool isShowReward = false;

    public MainCameraRenderImg CameraRenderImg;

    /// <summary>
    /// Maps the action field of a command JSON to its handler; InitCmdMessage builds it lazily.
    /// </summary>
    private Dictionary<string, BaseCmdMessage> cmdMessageDic;

    [HideInInspector]
    public bool canGetData = true;

    [HideInInspector]
    public bool canGetSelectedData = true;

    [HideInInspector]
    public string currentMovieId = string.Empty;

    [HideInInspector]
    public string ShouldAutorotate = string.Empty;  // 是横屏还是竖屏   "0" 竖屏    "1" 横屏

    /// <summary>
    /// These cached yield instructions are reused by NetworkChangeDelay and DarknessFade instead of
    /// allocating a new one on each wait.
    /// </summary>
    private WaitForSeconds waitForSecond = new WaitForSeconds(1f);
    private WaitForEndOfFrame waitforEndOfFrame = new WaitForEndOfFrame();

    /// <summary>
    /// Sent as the payload of the success message when DidJoinedRoomWithState reports state 1.
    /// </summary>
    public RoomVO nextRoomVO;

    /// <summary>
    /// True for one second after each non-empty live message, as set by JustEnterTimer.
    /// </summary>
    public bool isJustEnter = false;

    public Action<NetworkState> OnNetworkChange;  //网络状态监听

    public Action<string> OnKeyboardValueChange;  //键盘文字改变

    public Action OnKeyboardConfirm;  //键盘确定

    public Action OnKeyboardCancel;   //键盘取消

    public Action<float> OnVolumeChange;  //声音广播

    public Action<float> OnBrightnessChange; //亮度广播

    public Action<string> OnDownloadStateChange; //下载状态变化

    IEnumerator FillTimeInfo()
    {
        while (true)
        {
            // Formats local time on a 24-hour clock, e.g. 14:05, and pushes it to the phone-info
            // panel. The first push happens as soon as Start runs the coroutine, then once every
            // 60 seconds.
            string time = DateTime.Now.ToString("HH:mm");
            SendDeviceSystemTime(time);
            yield return new WaitForSeconds(60f);
        }
    }

    void Start() {
        StartCoroutine(FillTimeInfo());
    }

    private void Update()
    {
    }

    private void SendLocalData(string jsonTxt)
    {
        SingletonWithoutMono<ModuleManager>.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule).AnalyzeLocalVideoData(jsonTxt);
    }

    private void SendDownloadData(string jsonTxt)
    {
        SingletonWithoutMono<ModuleManager>.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule).AnalyzeDownloadVideoData(jsonTxt);
    }

    private void SendDeviceBatteryLevel(string level)
    {
        // int.Parse throws on a non-numeric level, leaving batterylevel and the panel unchanged.
        batterylevel = int.Parse(level);
        SingletonManager<PanelManager>.Instance.GetPanel<PhoneInfoPanel>(PanelType.PhoneInfoPanel).SetBattery(batterylevel);
    }

    private void SendDeviceBatteryState(string level)
    {
        // Only the string 1 means charging; any other value, including empty, clears the flag.
        if (level == "1")
        {
            onCharging = true;
        }
        else
        {
            onCharging = false;
        }
        SingletonManager<PanelManager>.Instance.GetPanel<PhoneInfoPanel>(PanelType.PhoneInfoPanel).SetBatteryCharging(onCharging);
    }

    private void SendDeviceSystemTime(string t)
    {
        SingletonManager<PanelManager>.Instance.GetPanel<PhoneInfoPanel>(PanelType.PhoneInfoPanel).SetTime(t);
    }

    private void SendExitUnity(string msg)
    {
        Debug.Log("========================================== Send Exit Unity ==========================================");
        // Passing false keeps Quit from calling ExitUnity on the data environment, while panels
        // are still reset to main by default.
        SingletonManager<MainManager>.Instance.Quit(false);
    }


    private void SendLogin()
    {
        // The login view is refreshed only when the main page is showing; otherwise the call has
        // no effect.
        if (SingletonManager<PanelManager>.Instance.GetPanel<MainPagePanel>(PanelType.MainPgePanel).gameObject.activeSelf)
        {
            SingletonManager<PanelManager>.Instance.GetPanel<MainPagePanel>(PanelType.MainPgePanel).RefreshLoginView(true);
        }
    }
    /// <summary>
    /// 接收直播间聊天信息
    /// </summary>
    public void ReceiveLiveMessage(string message)
    {
        Debug.Log("聊天信息 : " + message);
        if (!string.IsNullOrEmpty(message))
        {
            // Fields are level, type, nickname and comment, separated by [*]. The limit of 4 keeps
            // later separators inside the comment, so 12[*]0[*]nick[*]a[*]b gives level 12,
            // UserChat, nickname nick and comment a[*]b. Indexing expects at least four fields.
            string[] dataArray = message.Split(new string[] { "[*]" }, 4, StringSplitOptions.None);
            ChatVO chatVO = new ChatVO();
            // An empty level field leaves userLevel at its default; a non-numeric one makes
            // Convert.ToInt32 throw.
            if (!string.IsNullOrEmpty(dataArray[0]))
            {
                chatVO.userLevel = System.Convert.ToInt32(dataArray[0]);
                Debug.Log(chatVO.userLevel);
            }
            // Type codes 0 and 8 both count as user chat; unlisted codes become ChatType.None but
            // are still forwarded.
            switch (dataArray[1])  //消息类型
            {
                case "101":
                    chatVO.chatType = ChatType.AnchorChat;
                    break;
                case "0":
                case "8":
                    chatVO.chatType = ChatType.UserChat;
                    break;
                case "103":
                    chatVO.chatType = ChatType.SystemNotice;
                    break;
                case "104":
                    chatVO.chatType = ChatType.RoomNotice;
                    break;
                case "105":
                    chatVO.chatType = ChatType.GiftInfo;
                    break;
                case "7":
                    chatVO.chatType = ChatType.UserGuardChat;
                    break;
                default:
                    chatVO.chatType = ChatType.None;
                    break;
            }
            Debug.Log(chatVO.chatType);
            chatVO.nickName = dataArray[2];
            Debug.Log(chatVO.nickName);
            chatVO.comment = dataArray[3];
            Debug.Log(chatVO.comment);
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage(LCCommandMessage.COMMAND_GET_COMMENT, chatVO);
        }
    }

    private void InitCmdMessage()
    {
        // The table is built only on first use, so later calls reuse the same handler instances.
        // Each key must be unique or Dictionary.Add would throw.
        if (cmdMessageDic == null)
        {
            cmdMessageDic = new Dictionary<string, BaseCmdMessage>();
            cmdMessageDic.Add("member_add", new MemberAddCmdMessage());
            cmdMessageDic.Add("gift", new NormalGiftSendCmdMessage());
            cmdMessageDic.Add("op_kick", new KickCmdMessage());
            cmdMessageDic.Add("op_mute", new MuteCmdMessage());
            cmdMessageDic.Add("op_block", new BlockCmdMessage());
            cmdMessageDic.Add("live_stop", new LiveStopCmdMessage());
            cmdMessageDic.Add("live_start", new LiveStartCmdMessage());
            cmdMessageDic.Add("live_replay", new LiveReplayCmdMessage());

        }
    }

    /// <summary>
    /// 接收直播间透传CMD命令
    /// </summary>
    public void ReceiveLiveCmdMessage(string message)
    {
        // Runs before the empty check so the table exists for every later call.
        InitCmdMessage();
        Debug.Log("透传信息 ： " + message);
        if (!string.IsNullOrEmpty(message))
        {
            try
            {
                // If the text is not a JSON object, the as cast yields null and ContainsKey
                // throws. That exception and any handler exception are caught and logged below.
                Dictionary<string, object> dic = MiniJson.Deserialize(message) as Dictionary<string, object>;
                if (dic.ContainsKey("action"))
                {
                    string cmdType = System.Convert.ToString(dic["action"]);
                    // Actions without a registered handler are ignored silently.
                    if (cmdMessageDic.ContainsKey(cmdType))
                    {
                        cmdMessageDic[cmdType].HandleMessage(dic);
                    }

                }
            }
            catch (Exception e)
            {
                Debug.LogError(" *** ReceiveLiveCmdMessageError ***\n" + e.ToString());
            }
        }
    }

    private void LoginStatedidChange(string message)
    {
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage(LCCommandMessage.COMMAND_LOGINSTATE_CHANGE, message);
    }

    /// <summary>
    /// 成员离开房间
    /// </summary>
    /// <param name="message"></param>
    private void MemberLeaveFromLiveRoom(string message)
    {
        Debug.Log("用户离开房间");
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage(LCCommandMessage.COMMAND_MEMBER_LEAVE, null);
    }

    /// <summary>
    /// 外部禁言
    /// </summary>
    private void AbleSendMessageInLiveRoom(string message)
    {
        Debug.Log("外部禁言 ：" + message);
        // The anchor id is left empty and the raw message becomes the mute value; nothing is sent
        // for an empty message.
        MuteVO vo = new MuteVO();
        vo.anchorId = string.Empty;
        vo.isMute = message;
        if (!string.IsNullOrEmpty(message))
        {
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_OP_MUTE", vo);
        }
    }

    private void SeekReplayPositionToUnity(string position)
    {
        if (!string.IsNullOrEmpty(position))
        {
            // long.Parse runs twice on the same text and throws on non-numeric input, which is not
            // caught here.
            Debug.Log("ParsePosition" + long.Parse(position));
            SingletonManager<LCLiveManager>.Instance.seekPosition = long.Parse(position);
        }
    }

    /// <summary>
    /// 已经加入聊天室
    /// </summary>
    public void DidJoinedRoomWithState(string state)
    {
        // State 1 means success and forwards nextRoomVO; any other value sends the failure message
        // with no payload.
        if (state == "1")
        {
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage(LCViewMessage.VIEW_CHANGE_ROOM_CALLBACK_SUCCESS, nextRoomVO);
        }
        else
        {
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage(LCViewMessage.VIEW_CHANGE_ROOM_CALLBACK_FAIL, null);
        }

    }
    //屏蔽成功
    private void DidInblock()
    {
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_OP_BLOCK", null);
    }

    private void SendLiveError(string error)
    {
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(error);
    }

    IEnumerator JustEnterTimer()
    {
        // Opens a one-second window. SendLiveMessage stops and restarts this coroutine by name, so
        // each new message restarts the full second.
        isJustEnter = true;
        yield return new WaitForSeconds(1);
        isJustEnter = false;
    }


    private void SendNetWorkStatus(string state)
    {
        // The code is parsed before the comparison, so the panel icon below updates on every
        // report while the delayed event fires only on a change. For example, wifiType 2 and state
        // 1 store 1 and raise Data after one second.
        newWifiType = int.Parse(state);
        if (wifiType != newWifiType)
        {
            NetworkState n = NetworkState.None;
            wifiType = newWifiType;
            switch (wifiType)
            {
                case -1:
                    n = NetworkState.Unknown;
                    break;
                case 0:
                    n = NetworkState.NoNetwork;
                    break;
                case 1:
                    n = NetworkState.Data;
                    break;
                case 2:
                    n = NetworkState.Wifi;
                    break;
            }
            // Each change starts its own delayed notice, so two quick changes both deliver an
            // event.
            StartCoroutine(NetworkChangeDelay(n));
        }
        SingletonManager<PanelManager>.Instance.GetPanel<PhoneInfoPanel>(PanelType.PhoneInfoPanel).SetWifi(newWifiType);
    }

    IEnumerator NetworkChangeDelay(NetworkState networkState)
    {
        yield return waitForSecond;
        // After the one-second wait, the event is dropped if VideoManager is not checking the
        // network at that moment.
        if (!SingletonManager<VideoManager>.Instance.isNeedToCheckNetwork)
            yield break;
        if (OnNetworkChange != null) OnNetworkChange(networkState);
    }

    public bool CheckNetWork()
    {
        // Returns true only when the stored code is 2. Otherwise it syncs wifiType from
        // newWifiType and raises OnNetworkChange at once, without the delay or the
        // isNeedToCheckNetwork check; a code outside -1, 0 and 1 is reported as None.
        if (wifiType != 2)
        {
            NetworkState n = NetworkState.None;
            wifiType = newWifiType;
            switch (wifiType)
            {
                case -1:
                    n = NetworkState.Unknown;
                    break;
                case 0:
                    n = NetworkState.NoNetwork;
                    break;
                case 1:
                    n = NetworkState.Data;
                    break;
            }
            if (OnNetworkChange != null) OnNetworkChange(n);
            return false;
        }
        else
        {
            return true;
        }
    }

    public bool CheckDownloadNetwork()
    {
        // Unlike CheckNetWork, this only reads wifiType and raises no event.
        if (wifiType != 2)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    void KeyboardValueChange(string text)
    {
        // The keyboard handlers forward text and confirm or cancel signals to any attached
        // listeners, and do nothing when there are none.
        if (OnKeyboardValueChange != null)
            OnKeyboardValueChange(text);
    }

    void KeyboardConfirm()
    {
        if (OnKeyboardConfirm != null)
            OnKeyboardConfirm();
    }

    void KeyboardCancel()
    {
        if (OnKeyboardCancel != null)
            OnKeyboardCancel();
    }

    void VolumeBoardcast(string current, string maxValue)
    {
        float f = float.Parse(current);
        float max = float.Parse(maxValue);
        // Converts the raw level to a 0 to 1 ratio. For example, current 7 and max 15 give about
        // 0.467, shown as 46% because the cast truncates. float.Parse throws on non-numeric input.
        float result = Mathf.Clamp01(f / max);

        SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel).volumeText.text = ((int)(result * 100)).ToString() + "%";
        // The lock panel is left alone while the infobar's volume control is selected, though the
        // percentage text above is still updated.
        if (SelectInfobarLayer.Instance.GetState() == SelectEnum.Volume)
            return;
        SingletonManager<PanelManager>.Instance.GetPanel<LockPanel>(PanelType.LockPanel).SetVolume(result);
    }

    void BrightnessBoardcast(string current, string maxValue)
    {
        float f = float.Parse(current);
        float max = float.Parse(maxValue);
        // Uses the same ratio and truncated percentage as the volume handler, applied only to the
        // brightness label.
        float result = Mathf.Clamp01(f / max);
        SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel).brightnessText.text = ((int)(result * 100)).ToString() + "%";
        if (SelectInfobarLayer.Instance.GetState() == SelectEnum.Brightness)
            return;
    }

    public void SendVolume(string v)
    {
        // Takes a value already in the 0 to 1 range and clamps it, so 0.5 shows as 50% and 1.3 as
        // 100%.
        float curVolume = Mathf.Clamp01(float.Parse(v));
        SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel).volumeText.text = ((int)(curVolume * 100)).ToString() + "%";
        if (SelectInfobarLayer.Instance.GetState() == SelectEnum.Volume)
            return;
        SingletonManager<PanelManager>.Instance.GetPanel<LockPanel>(PanelType.LockPanel).SetVolume(curVolume);
    }

    public void SendBrightness(string v)
    {
        // Works like SendVolume, but only the brightness label is updated.
        float curBrightness = Mathf.Clamp01(float.Parse(v));
        SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel).brightnessText.text = ((int)(curBrightness * 100)).ToString() + "%";
        if (SelectInfobarLayer.Instance.GetState() == SelectEnum.Brightness)
            return;

    }

    public void DownloadMovieError()
    {
    }

    public void SendDownloadState(string state)
    {
        // Passes the raw state string through without parsing.
        if (OnDownloadStateChange != null)
            OnDownloadStateChange(state);
    }


    public void isShowRewardWhenEndPlaying(string s)
    {
        Debug.Log("***** isShowRewardWhenEndPlaying" + s);
        // Only 1 enables the reward flag; any other string clears it.
        if (s == "1")
        {
            isShowReward = true;
        }
        else
        {
            isShowReward = false;
        }
    }

    /// <summary>
    /// 切入 Unity
    /// </summary>
    /// <param name="s">0 VR, 1 铺满.</param>
    private void SendScreenOrientation(string s)
    {
        Debug.Log("=============== Enter Unity ==================");
        // The data environment is told initialization is done, and VR mode is cleared before the
        // orientation branch sets it again.
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UnityInitDone();
        GvrViewer.Instance.VRModeEnabled = false;
        // Code 0 selects landscape-left with VR mode on; any other value selects portrait with VR
        // mode off. The orientation change runs on LCCoroutineManager, so it is not tied to this
        // object's coroutines.
        if (s == "0")
        {
            SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(SingletonManager<LCCoroutineManager>.Instance.ChangeOri(ScreenOrientation.LandscapeLeft));
            GvrViewer.Instance.VRModeEnabled = true;
        }
        else
        {
            SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(SingletonManager<LCCoroutineManager>.Instance.ChangeOri(ScreenOrientation.Portrait));
            GvrViewer.Instance.VRModeEnabled = false;
        }
        StartCoroutine(DarknessFade());

        // The stereo scale and StereoController update run only on the first call, since isReady
        // is set right after and never cleared here.
        if (!isReady)
        {

            GvrViewer.Instance.StereoScreenScale = 1.6f;
            Camera.main.GetComponent<StereoController>().UpdateStereoValues();
        }
        isReady = true;
        // Network checks are enabled before the cached-page reset and CheckNetWork, so a non-Wi-Fi
        // state is reported as soon as this method runs.
        SingletonManager<VideoManager>.Instance.isNeedToCheckNetwork = true;
        SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.VIDEO_LIST, "RESET_CACHED_PAGE", null);
        if (SingletonManager<VideoManager>.Instance.isNeedToCheckNetwork)
            CheckNetWork();
        EnterMainPage(string.Empty);
    }

    /// <summary>
    /// 进入Unity的时候直接进入主页
    /// </summary>
    /// <param name="message">Message.</param>
    void EnterMainPage(string message)
    {
        // The message argument is not read; the main page always fetches its selected data and
        // then shows the logged-in view.
        var panel = SingletonManager<PanelManager>.Instance.GetPanel<MainPagePanel>(PanelType.MainPgePanel);
        panel.GetSelectedData();
        panel.RefreshLoginView(true);
    }

    /// <summary>
    /// Sends the movie message.
    /// </summary>
    /// <param name="message">json representing the movie message.</param>
    private void SendMovieMessage(string message)
    {
        try
        {
            // The login view is switched off before parsing. Malformed JSON then throws into the
            // catch below and is only logged, leaving that view off.
            SingletonManager<PanelManager>.Instance.GetPanel<MainPagePanel>(PanelType.MainPgePanel).RefreshLoginView(false);
            Debug.Log("==========Movie Message is : " + message);
            MovieMessageJson movie = JsonUtility.FromJson<MovieMessageJson>(message);  //模型化
            VideoVo vo = new VideoVo();
            vo.id = movie.id;
            vo.is3D = movie.is3D;
            vo.is180 = movie.is180;
            vo.isOver = movie.isOver;
            vo.videoName = movie.videoName;
            ShouldAutorotate = movie.shouldAutorotate;

            SingletonManager<PanelManager>.Instance.ResetToMain();

            // Only a network-allow value of exactly 1 passes true to RequestPlay; any other value
            // passes false. ResetToMain runs before playback is requested.
            bool c = SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.GetNetworkDataAllow() == 1 ? true : false;
            Debug.Log("CheckNetwrok : " + c);
            SingletonManager<VideoManager>.Instance.RequestPlay(vo, c);
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

    private void SendMoviePlayURL(string json)
    {
        Debug.Log("SendMoviePlayURL : " + json);
        LocalMovieMessageJson movie = JsonUtility.FromJson<LocalMovieMessageJson>(json);
        SingletonManager<PanelManager>.Instance.GetPanel<MainPagePanel>(PanelType.MainPgePanel).RefreshLoginView(false);
        VideoVo vo = new VideoVo();
        // Source 0 gets one fixed id and every other source gets the other, and RequestPlay always
        // receives true. This method has no try block, so a parse failure propagates to the
        // caller.
        if (movie.source == "0")
        {
            vo.id = "本地";
        }
        else
        {
            vo.id = "缓存";
        }
        vo.is180 = movie.is180;
        vo.videoName = movie.videoName;
        vo.url = movie.url;
        vo.is3D = movie.is3D;
        vo.isOver = movie.isOver;
        ShouldAutorotate = movie.shouldAutorotate;
        SingletonManager<PanelManager>.Instance.ResetToMain();
        SingletonManager<VideoManager>.Instance.RequestPlay(vo, true);
    }

    /// <summary>
    /// Sends the live message.
    /// </summary>
    /// <param name="message">json representing the live message.</param>
    private void SendLiveMessage(string message)
    {
        Debug.Log("Live Message : " + message);
        if (!string.IsNullOrEmpty(message))
        {
            // StopCoroutine with a name only stops coroutines started by name, so the timer is
            // started with a string; restarting it resets the one-second window.
            StopCoroutine("JustEnterTimer");
            StartCoroutine("JustEnterTimer");
            // The timer restart and login-info request happen before parsing, so they still run
            // when isValid is 2 and the message is dropped.
            SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.USER, "GET_LOGIN_INFO", null);
            var live = JsonUtility.FromJson<LiveMessageJson>(message);  //模型化
            if (live.isValid == "2") {
                return;
            }
            AnchorVO vo = new AnchorVO();
            vo.anchorId = live.anchorId;
            vo.anchorName = live.anchorName;
            vo.headImg = live.anchorHeadImg;
            vo.liveUrl = live.anchorLiveUrl;
            vo.post = live.anchorPost;
            // Convert.ToInt32 turns a null string into 0 and throws on non-numeric text, which is
            // not caught here.
            vo.stat = System.Convert.ToInt32(live.anchorStat);
            vo.mode = System.Convert.ToInt32(live.anchorMode);
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage(LCCommandMessage.COMMAND_START_PLAY_LIVE_CAST, vo);
        }
    }

    private void SendHandPanoMovieMessage(string json)
    {
        Debug.Log("========== Hand ==========");
        try
        {
            // The hand variants call HandRequestPlay, leave ShouldAutorotate unchanged and catch
            // parse errors. Empty input returns before anything changes.
            if (string.IsNullOrEmpty(json))
                return;
            MovieMessageJson movie = JsonUtility.FromJson<MovieMessageJson>(json);  //模型化
            SingletonManager<PanelManager>.Instance.GetPanel<MainPagePanel>(PanelType.MainPgePanel).RefreshLoginView(false);
            VideoVo vo = new VideoVo();
            vo.id = movie.id;
            vo.is3D = movie.is3D;
            vo.is180 = movie.is180;
            vo.isOver = movie.isOver;
            vo.videoName = movie.videoName;
            SingletonManager<PanelManager>.Instance.ResetToMain();
            SingletonManager<VideoManager>.Instance.HandRequestPlay(vo);
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }


    private void SendHandPanoLocalMovieMessage(string json)
    {
        Debug.Log("========== Hand Local ==========");
        try
        {
            if (string.IsNullOrEmpty(json))
                return;
            LocalMovieMessageJson movie = JsonUtility.FromJson<LocalMovieMessageJson>(json);
            SingletonManager<PanelManager>.Instance.GetPanel<MainPagePanel>(PanelType.MainPgePanel).RefreshLoginView(false);
            VideoVo vo = new VideoVo();
            // The cached-file id is used whatever the source field says.
            vo.id = "缓存";
            vo.is180 = movie.is180;
            vo.url = movie.url;
            vo.is3D = movie.is3D;
            vo.isOver = movie.isOver;
            vo.videoName = movie.videoName;
            SingletonManager<PanelManager>.Instance.ResetToMain();
            SingletonManager<VideoManager>.Instance.HandRequestPlay(vo);
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

    /// <summary>
    /// 淡入
    /// </summary>
    IEnumerator DarknessFade()
    {
        CameraRenderImg.enabled = true;
        // The hand canvas is hidden and the camera render image shown for the fade; both are
        // reversed once it ends, and then the view is recentered.
        SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel).handCanvas.GetComponent<CanvasGroup>().alpha = 0;
        // The fade runs 50 frames while speed falls by 4 from 200 to 0. Darkness is 1.5 minus
        // speed/100, clamped, so it stays 0 until speed drops below 150 (148 gives 0.02) and
        // reaches 1 once speed is 48 or lower, ramping over about 25 frames.
        int speed = 200;
        float total = 100;
        while (speed > 0)
        {
            speed -= 4;
            SingletonManager<VeltaTiaResourceManager>.Instance.GvrUnlitTexture.SetFloat("_darkness", Mathf.Clamp01(1.5f - speed / total));
            yield return waitforEndOfFrame;
        }
        CameraRenderImg.enabled = false;
        SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel).handCanvas.GetComponent<CanvasGroup>().alpha = 1;
        SingletonManager<UIManager>.Instance.FirstRecenter();
    }
}
