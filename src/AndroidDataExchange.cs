/*
 * Routes Unity-side requests to an Android host by calling Java methods by name on objects fetched
 * from JavaDataProvider, with one AbstractDataExchange override per request. Almost every method
 * reads JavaDataProvider.CurrentJavaActivity afresh and invokes a host method with its arguments.
 * GetLocalList, GetDownloadList and GetLoginInfo go through JavaDataProvider.TalkToUnityObject
 * instead. Values come back only through the typed Call<T> overloads, such as volume, brightness,
 * login info, movie positions and preferences, while the void calls pass data one way. A few
 * overrides answer locally with fixed values or do nothing, and two regions forward analytics
 * events to the host as fixed labels.
 */
using UnityEngine;

/// <summary>
/// No fields are kept. Each method fetches its Java object from JavaDataProvider at call time, so a
/// replaced activity is used on the next call without any reset here. Host methods are found at run
/// time by name and argument signature, so a renamed Java method or a changed parameter type
/// surfaces only when the call runs.
/// </summary>
public class AndroidDataExchange : AbstractDataExchange
{
    /// <summary>
    /// Construction does not touch JavaDataProvider, so an instance can exist before any Java
    /// object is available; the lookups happen inside each call.
    /// </summary>
    public AndroidDataExchange()
    {
    }

    /// <summary>
    /// Restores Unity-side display state, then hands off: the camera render image is re-enabled and
    /// the shader float _darkness on GvrUnlitTexture is set to 0. Both updates run before exitUnity
    /// is sent, so they are already applied when the host receives the call.
    /// </summary>
    public override void ExitUnity()
    {
		SingletonManager<VELTATIAManager>.Instance.CameraRenderImg.enabled = true;
		SingletonManager<VeltaTiaResourceManager>.Instance.GvrUnlitTexture.SetFloat ("_darkness", 0);
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("exitUnity");
    }

    public override void GetLocalList()
    {
        // This route uses TalkToUnityObject, not the activity, so getLocalList must exist on that
        // object. Nothing is returned here, and the caller gets no result from this call.
        AndroidJavaObject talkToUnityObject = JavaDataProvider.TalkToUnityObject;
        talkToUnityObject.Call("getLocalList");
    }

    public override void GetDownloadList()
    {
        // Same route as GetLocalList; only the host method name differs.
        AndroidJavaObject talkToUnityObject = JavaDataProvider.TalkToUnityObject;
        talkToUnityObject.Call("getDownloadList");
    }

    /// <summary>
    /// Empty on Android: the name passed in is dropped and nothing reaches the host.
    /// </summary>
    public override void UmengMovieName(string name)
    {
    }

    /// <summary>
    /// The host method is isLogin, but its String result is returned unchanged as the login info.
    /// No parsing or checking happens here, so callers must interpret whatever string the host
    /// produces.
    /// </summary>
    public override string GetLoginInfo()
    {
        AndroidJavaObject talkToUnityObject = JavaDataProvider.TalkToUnityObject;    
        return talkToUnityObject.Call<string>("isLogin");
    }

    /// <summary>
    /// The float position is passed as-is to the host method SeekReplayPositionToiOS. The Java side
    /// must accept a float for the signature lookup to match.
    /// </summary>
    public override void SeekReplayPosition(float position)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("SeekReplayPositionToiOS", position);
    }

    /// <summary>
    /// Logs the room id and authority, then forwards both, with authority going across as a Java
    /// int.
    /// </summary>
    public override void UnitySendRoomId(string strid, int authority)
    {
        Debug.Log("SendRoomId : "+strid+" "+authority);
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnitySendRoomId", strid, authority);
    }

    public override void ChangeFollowState()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("changeFollowState");
    }

    /// <summary>
    /// Pairs the gift with the current anchor id held by the AnchorModel in LCModelManager. When
    /// that id is null or empty, nothing is sent and no error is raised, so a gift given with no
    /// current anchor is dropped silently.
    /// </summary>
    public override void UnitySendGift(GiftVO giftVO)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        string id = SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).CurrentAnchorId;
		if (!string.IsNullOrEmpty(id))
		{
			// Argument order is gift id, anchor id, price, type; the Java signature must take them
			// in this order, with the field types GiftVO declares.
			unityPlayer.Call ("UnitySendGift", giftVO.giftId, id, giftVO.giftPrice, giftVO.giftType);
		}
    }

    /// <summary>
    /// The comment text is forwarded unchanged, with no empty or length check on this side.
    /// </summary>
    public override void UnitySendText(string comment)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnitySendText", comment);
    }

    /// <summary>
    /// Logs a fixed marker, then calls the host with no arguments. Unlike UnitySendText, no text is
    /// supplied from Unity.
    /// </summary>
    public override void UnityWriteBarrage()
    {
        Debug.Log("安卓写弹幕");
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityWriteBarrage");
    }

    /// <summary>
    /// The bool is passed through untouched; what true and false mean is decided by the host
    /// method.
    /// </summary>
    public override void UnityHideKeyboard(bool res)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityHideKeyboard", res);
    }

    /// <summary>
    /// Four RecommandVO fields go across in the order videoId, crossImgUrl, summary, videoName.
    /// None of them is checked before the call.
    /// </summary>
    public override void ShareVideo(RecommandVO recommandVO)
    {
        Debug.Log("安卓分享");
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityShareVideo", recommandVO.videoId, recommandVO.crossImgUrl, recommandVO.summary, recommandVO.videoName);
    }

    /// <summary>
    /// VolumeUp and VolumeDown only ask the host to step the volume and get nothing back. GetVolume
    /// is the way to read the result.
    /// </summary>
    public override void VolumeUp()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityVolumeUp");

    }

    public override void VolumeDown()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityVolumeDown");

    }

    /// <summary>
    /// Reads the volume through Call&lt;float&gt;, so the Java method must return a float; the
    /// range of the value is whatever the host uses.
    /// </summary>
    public override float GetVolume()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        return unityPlayer.Call<float>("UnityGetVolume");

    }

    /// <summary>
    /// Brightness mirrors the volume trio: two one-way steps here and below, plus a float read
    /// through GetBrightness.
    /// </summary>
    public override void BrightnessUp()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBrightnessUp");
    }

    public override void BrightnessDown()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBrightnessDown");
    }

    public override float GetBrightness()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        // As with GetVolume, the returned float is not clamped or scaled on this side.
        return unityPlayer.Call<float>("UnityGetBrightness");
    }

    /// <summary>
    /// Sends anchorid, avatar and videoId of the RecommandVO, in that order.
    /// </summary>
    public override void Reward(RecommandVO recommandVO)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityVideoReward", recommandVO.anchorid, recommandVO.avatar, recommandVO.videoId);
    }

    public override void UnityShowSoftKeyboard()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityShowSoftKeyboard");
    }

    /// <summary>
    /// Only the anchorid field of the RecommandVO is used; the rest of the object is ignored.
    /// </summary>
    public override void UnityNavToUpmaster(RecommandVO recommandVO)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityNavToUpmaster",recommandVO.anchorid);
    }

    /// <summary>
    /// Sends no arguments and receives no acknowledgement.
    /// </summary>
    public override void UnityInitDone()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityInitDone");
    }

    /// <summary>
    /// Download sends five VideoVo fields, with id first and the two flags last. CheckDownload
    /// sends only the id, so the id is the value both host calls share.
    /// </summary>
    public override void Download(VideoVo videoVO)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityDownload",videoVO.id,videoVO.videoName,videoVO.crossImageUrl,videoVO.is3D,videoVO.isOver);
    }

    public override void CheckDownload(VideoVo videoVO)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityCheckDownload",videoVO.id);
    }

    /// <summary>
    /// The scale arrives as a Java int through Call&lt;int&gt;; no fallback is applied if the host
    /// returns 0.
    /// </summary>
    public override int getScreenScale()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        return unityPlayer.Call<int>("getScreenScale");
    }

    /// <summary>
    /// Answered locally with the fixed string "0"; the host is not asked.
    /// </summary>
    public override string getVideoQualitySettings()
    {
        return "0";
    }

    /// <summary>
    /// Both movie-position reads call the same host method, UnityGetMoviePosition, and differ only
    /// in the key: network videos use videoName, local ones use url. For a VideoVo whose videoName
    /// is A and whose url is B, getMoviePositionNet asks for A and getMoviePositionLoc asks for B.
    /// A position saved under one key is therefore not found by the other read.
    /// </summary>
    public override int getMoviePositionNet(VideoVo videoVO)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        return unityPlayer.Call<int>("UnityGetMoviePosition", videoVO.videoName);
    }

    /// <summary>
    /// Local read, keyed by url so that it pairs with saveMoviePositionLoc.
    /// </summary>
    public override int getMoviePositionLoc(VideoVo videoVO)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        return unityPlayer.Call<int>("UnityGetMoviePosition", videoVO.url);
    }

    /// <summary>
    /// Writes through UnitySaveMoviePostion with the position first and videoName second, the same
    /// key getMoviePositionNet reads with.
    /// </summary>
    public override void saveMoviePositionNet(int position, VideoVo videoVO)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnitySaveMoviePostion", position, videoVO.videoName);
    }

    /// <summary>
    /// Local counterpart of saveMoviePositionNet. It is keyed by url, so a save and a later
    /// getMoviePositionLoc must use a VideoVo with the same url.
    /// </summary>
    public override void saveMoviePositionLoc(int position, VideoVo videoVO)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnitySaveMoviePostion", position, videoVO.url);
    }

    /// <summary>
    /// Returns the host string unchanged, without logging or a default value.
    /// </summary>
    public override string getDeviceName()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        return unityPlayer.Call<string>("UnityGetDeviceName");
    }

    /// <summary>
    /// One-way request with no arguments; login state is read separately through GetLoginInfo.
    /// </summary>
    public override void ShowLoginView()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityShowLoginView");
    }

    /// <summary>
    /// Answered locally with 0, as is getViveADSceneEnable below. Of the three ad-related reads,
    /// only getViveAD asks the host.
    /// </summary>
    public override int getViveADMainPageEnable()
    {
		return 0;
    }

    public override int getViveADSceneEnable()
    {
		return 0;
    }

    /// <summary>
    /// stat and type go across as Java ints, and the host alone decides the bool that comes back.
    /// </summary>
    public override bool checkIsGameRoom(int stat,int type)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        return unityPlayer.Call<bool>("UnityCheckIsGameRoom", stat,type);
    }

    /// <summary>
    /// Reads the URL from the host and logs it before returning it unchanged.
    /// </summary>
    public override string getSkyboxUrl()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        string skyboxUrl = unityPlayer.Call<string>("UnityGetSkyboxUrl");
        Debug.Log("skyboxUrl : " + skyboxUrl);
        return skyboxUrl;
    }

    /// <summary>
    /// Two-step read: the host flag isShowAd is checked first, and the per-key value is fetched
    /// only when the flag is true. If the flag was never stored, the false default passed below is
    /// used and 0 is returned without calling UnityGetViveAD. A 0 result can therefore come from
    /// the flag or from the host's value for the key.
    /// </summary>
    public override int getViveAD(string key)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        bool isShowAd = unityPlayer.Call<bool>("UnityGetBooleanSp", "isShowAd", false);
        if (!isShowAd)
        {
            return 0;
        }
        // The log line has the form "ADResult : k 1" for key k and a host result of 1.
        int result = unityPlayer.Call<int>("UnityGetViveAD", key);
        Debug.Log("ADResult : " + key + " " + result);
        return result;
    }

    /// <summary>
    /// Mode 8 is stored as 6, and every other mode is stored unchanged: putPlayModeSP(8) writes 6
    /// and putPlayModeSP(3) writes 3. Nothing in this class reads key_sp_render_mode back, and a
    /// later reader sees 6 for both 6 and 8.
    /// </summary>
    public override void putPlayModeSP(int mode)
    {
        int realMode = mode;
        if (realMode == 8)
        {
            realMode = 6;
        }
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityPutIntSp", "key_sp_render_mode", realMode);
    }

    /// <summary>
    /// Turns the stored bool into the int form this API uses: true gives 1, and false or an unset
    /// key gives 0.
    /// </summary>
    public override int GetNetworkDataAllow()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        // The "Veltatia" preference store used here is a separate host method from the one "isShowAd"
        // is read through. The key must be read and written through the matching pair,
        // UnityGetBooleanVeltatiaSp and UnityPutBooleanVeltatiaSp.
        bool allow = unityPlayer.Call<bool>("UnityGetBooleanVeltatiaSp", "key_sp_enable_4g_play", false);
        return allow ? 1 : 0;
    }

    /// <summary>
    /// Only exactly 1 stores true; 0, 2 or -1 all store false, so GetNetworkDataAllow reports them
    /// as 0. The write targets the same key and preference store that GetNetworkDataAllow reads.
    /// </summary>
    public override void SetNetworkDataAllow(int allow)
    {
        bool b = allow == 1 ? true : false;
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityPutBooleanVeltatiaSp", "key_sp_enable_4g_play", b);
    }

	/// <summary>
	/// Empty on Android; no host call is made.
	/// </summary>
	public override void videoWillStop()
	{
	}

    /// <summary>
    /// isComplete goes across as a Java boolean and beanNum as an unparsed string.
    /// </summary>
    public override void UnitySendDanMuStatistics(bool isComplete,string beanNum)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnitySendDanMuStatistics", isComplete, beanNum);
    }

    /// <summary>
    /// Whole seconds sent as a Java int with no other data.
    /// </summary>
    public override void UnitySendWatchDuration(int seconds)
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnitySendWatchDuration", seconds);
    }

    #region 百度统计
    /// <summary>
    /// Each handheld event calls UnityBaiduStatisticsHand with one fixed label, and the label is
    /// the entire payload. Editing a label's text changes what the host receives for that event.
    /// </summary>
    public override void StaPlay()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsHand", "手持播放");
    }

    public override void StaPause()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsHand", "手持暂停");
    }

    public override void StaShowBarrage()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsHand", "手持开弹幕");
    }

    public override void StaHideBarrage()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsHand", "手持关弹幕");
    }

    public override void StaWriteBarrage()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsHand", "手持弹幕发送");
    }

    /// <summary>
    /// Sends two events in order: the handheld label, then a second label through
    /// UnityBaiduStaticsImmersion. That host method name is separate from
    /// UnityBaiduStatisticsImmersion3D and UnityBaiduStatisticsImmersionPano used further down.
    /// </summary>
    public override void StaHandVR()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsHand", "手持沉浸模式");
        unityPlayer.Call("UnityBaiduStaticsImmersion", "全景视频播放页");
    }

    public override void StaShare()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsHand", "手持分享");
    }

    public override void StaMoreVideo()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsHand", "手持更多视频");
    }

    public override void StaRecenter()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsHand", "手持重定位");
    }

    public override void StaQuality()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsHand", "手持清晰度");
    }

    /// <summary>
    /// Like every event here, the seek event carries no playback position, only its label.
    /// </summary>
    public override void StaSeek()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsHand", "手持拖动时间轴");
    }

    public override void StaBack()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsHand", "手持返回");
    }

    public override void StaReplay()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsHand", "手持重播");
    }

    public override void StaUpmaster()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsHand", "手持头像");
    }

    public override void StaReward()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsHand", "手持打赏");
    }

	public override void StaFollow()
	{
		AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
		unityPlayer.Call("UnityBaiduStatisticsHand", "手持关注");
	}

    /// <summary>
    /// 3D-immersion events go through UnityBaiduStatisticsImmersion3D, one fixed label each. The
    /// labels share the prefix 沉浸-3D, and new 3D events follow the same single-label pattern.
    /// </summary>
    public override void StaImm3DShowInfobar()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D展开infobar");
    }

    public override void StaImm3DHideInfobar()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D收起infobar");
    }

    public override void StaImm3DRecenter()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D定位");
    }

    public override void StaImm3DCollect()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D收藏");
    }

    public override void StaImm3DDownload()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D下载");
    }

    public override void StaImm3DRecommand()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D推荐视频");
    }

    public override void StaImm3DVolume()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D音量");
    }

    public override void StaImm3DBrightness()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D亮度");
    }

    public override void StaImm3DPlay()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D播放");
    }

    public override void StaImm3DPause()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D暂停");
    }

    public override void StaImm3DScale()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D荧幕大小");
    }

    public override void StaImm3DRatio()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D屏幕设置");
    }

    public override void StaImm3DLock()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D锁定");
    }

    public override void StaImm3DUnLock()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D解锁");
    }

    public override void StaImm3DBack()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D返回");
    }

    /// <summary>
    /// The seek event for 3D carries no position value, only the label.
    /// </summary>
    public override void StaImm3DSeek()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersion3D", "沉浸-3D进度条");
    }

    /// <summary>
    /// Panorama-immersion events use UnityBaiduStatisticsImmersionPano, with labels sharing the
    /// prefix 沉浸-全景. There are no collect, download, scale, ratio or lock events in this group,
    /// unlike the 3D group.
    /// </summary>
    public override void StaImmPanoShowInfobar()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersionPano", "沉浸-全景展开infobar");
    }

    public override void StaImmPanoHideInfobar()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersionPano", "沉浸-全景收起infobar");
    }

    public override void StaImmPanoRecenter()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersionPano", "沉浸-全景定位");
    }

    public override void StaImmPanoRecommand()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersionPano", "沉浸-全景推荐视频");
    }

    public override void StaImmPanoVolume()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersionPano", "沉浸-全景音量");
    }

    public override void StaImmPanoBrightness()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersionPano", "沉浸-全景亮度");
    }

    public override void StaImmPanoPlay()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersionPano", "沉浸-全景播放");
    }

    public override void StaImmPanoPause()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersionPano", "沉浸-全景暂停");
    }

    public override void StaImmPanoShowBarrage()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersionPano", "沉浸-全景开弹幕");
    }

    public override void StaImmPanoHideBarrage()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersionPano", "沉浸-全景关弹幕");
    }

    public override void StaImmPanoQuality()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersionPano", "沉浸-全景清晰度");
    }

    public override void StaImmPanoBack()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersionPano", "沉浸-全景返回");
    }

    /// <summary>
    /// Last panorama event; like the rest, it sends a label and no playback data.
    /// </summary>
    public override void StaImmPanoSeek()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityBaiduStatisticsImmersionPano", "沉浸-全景进度条");
    }
    #endregion

    #region 友盟统计
    /// <summary>
    /// Each handheld event here calls UnityUmengStatistics with event id PanPlayer and two string
    /// arrays of equal length: the keys state and operation, and then their values. The state value
    /// 在线 or 缓存 matches the Online or Cache part of the method name, and the second value names the
    /// operation.
    /// </summary>
    public override void UmengHandOnlinePlay()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "在线", "播放" });
    }

    public override void UmengHandCachePlay()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "缓存", "播放" });
    }

    public override void UmengHandOnlinePause()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "在线", "暂停" });
    }

    public override void UmengHandCachePause()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "缓存", "暂停" });
    }

    /// <summary>
    /// The barrage, share, more-video and quality events send only the 在线 state value; none has a
    /// Cache variant in this class.
    /// </summary>
    public override void UmengHandShowBarrage()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "在线", "弹幕-开" });
    }

    public override void UmengHandHideBarrage()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "在线", "弹幕-关" });
    }

    public override void UmengHandSendBarrage()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "在线", "弹幕发送" });
    }

    /// <summary>
    /// The online and cache VR events differ only in the first value of the second array.
    /// </summary>
    public override void UmengHandOnlineVR()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "在线", "沉浸模式" });
    }

    public override void UmengHandCacheVR()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "缓存", "沉浸模式" });
    }

    public override void UmengHandShare()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "在线", "分享" });
    }

    public override void UmengHandMoreVideo()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "在线", "更多视频" });
    }

    public override void UmengHandOnlineRecenter()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "在线", "视角重定位" });
    }

    public override void UmengHandCacheRecenter()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "缓存", "视角重定位" });
    }

    public override void UmengHandQuality()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "在线", "清晰度" });
    }

    public override void UmengHandOnlineSeek()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "在线", "拖动时间轴" });
    }

    public override void UmengHandCacheSeek()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "缓存", "拖动时间轴" });
    }

    public override void UmengHandOnlineBack()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "在线", "返回" });
    }

    public override void UmengHandCacheBack()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "缓存", "返回" });
    }

    public override void UmengHandOnlineReplay()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "在线", "重播" });
    }

    public override void UmengHandCacheReplay()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "PanPlayer", new string[] { "state", "operation" }, new string[] { "缓存", "重播" });
    }

    /// <summary>
    /// Immersive 3D events use event id Unity3DPlayer with the single key operation, so both arrays
    /// have length one and no state is sent.
    /// </summary>
    public override void UmengImm3DShowInfobar()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "Unity3DPlayer", new string[] { "operation" }, new string[] { "展开" });
    }

    public override void UmengImm3DHideInfobar()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "Unity3DPlayer", new string[] { "operation" }, new string[] { "收起" });
    }

    public override void UmengImm3DRecenter()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "Unity3DPlayer", new string[] { "operation" }, new string[] { "定位" });
    }

    public override void UmengImm3DCollect()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "Unity3DPlayer", new string[] { "operation" }, new string[] { "收藏" });
    }

    public override void UmengImm3DRecommand()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "Unity3DPlayer", new string[] { "operation" }, new string[] { "推荐视频" });
    }

    public override void UmengImm3DVolume()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "Unity3DPlayer", new string[] { "operation" }, new string[] { "音量" });
    }

    public override void UmengImm3DBrightness()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "Unity3DPlayer", new string[] { "operation" }, new string[] { "亮度" });
    }

    public override void UmengImm3DPlay()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "Unity3DPlayer", new string[] { "operation" }, new string[] { "播放" });
    }

    public override void UmengImm3DPause()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "Unity3DPlayer", new string[] { "operation" }, new string[] { "暂停" });
    }

    public override void UmengImm3DScale()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "Unity3DPlayer", new string[] { "operation" }, new string[] { "屏幕大小" });
    }

    public override void UmengImm3DRatio()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "Unity3DPlayer", new string[] { "operation" }, new string[] { "视频比例" });
    }

    public override void UmengImm3DLock()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "Unity3DPlayer", new string[] { "operation" }, new string[] { "锁定" });
    }

    public override void UmengImm3DUnlock()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "Unity3DPlayer", new string[] { "operation" }, new string[] { "解锁" });
    }

    public override void UmengImm3DBack()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "Unity3DPlayer", new string[] { "operation" }, new string[] { "返回" });
    }

    /// <summary>
    /// Last 3D event; a new one keeps the one-key, one-value array shape.
    /// </summary>
    public override void UmengImm3DSeek()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "Unity3DPlayer", new string[] { "operation" }, new string[] { "进度条" });
    }

    /// <summary>
    /// Panorama events use event id UnityPanPlayer, which differs from the handheld PanPlayer, and
    /// the same one-key shape as the 3D events. Several operation values repeat those of the 3D
    /// group, so the event id alone separates them.
    /// </summary>
    public override void UmengImmPanoShowInfobar()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityPanPlayer", new string[] { "operation" }, new string[] { "展开" });
    }

    public override void UmengImmPanoHideInfobar()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityPanPlayer", new string[] { "operation" }, new string[] { "收起" });
    }

    public override void UmengImmPanoRecenter()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityPanPlayer", new string[] { "operation" }, new string[] { "定位" });
    }

    public override void UmengImmPanoRecommand()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityPanPlayer", new string[] { "operation" }, new string[] { "推荐视频" });
    }

    public override void UmengImmPanoVolume()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityPanPlayer", new string[] { "operation" }, new string[] { "音量" });
    }

    public override void UmengImmPanoBrightness()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityPanPlayer", new string[] { "operation" }, new string[] { "亮度" });
    }

    public override void UmengImmPanoPlay()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityPanPlayer", new string[] { "operation" }, new string[] { "播放" });
    }

    public override void UmengImmPanoPause()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityPanPlayer", new string[] { "operation" }, new string[] { "暂停" });
    }

    /// <summary>
    /// These barrage values, and the quality value below, are worded differently from the handheld
    /// PanPlayer values for the same actions.
    /// </summary>
    public override void UmengImmPanoShowBarrage()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityPanPlayer", new string[] { "operation" }, new string[] { "开启弹幕" });
    }

    public override void UmengImmPanoHideBarrage()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityPanPlayer", new string[] { "operation" }, new string[] { "隐藏弹幕" });
    }

    public override void UmengImmPanoQuality()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityPanPlayer", new string[] { "operation" }, new string[] { "清晰度选择" });
    }

    public override void UmengImmPanoBack()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityPanPlayer", new string[] { "operation" }, new string[] { "返回" });
    }

    public override void UmengImmPanoSeek()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityPanPlayer", new string[] { "operation" }, new string[] { "进度条" });
    }

    /// <summary>
    /// Live-room events use event id UnityLivePlayer, and each sends one operation value with
    /// nothing identifying the room.
    /// </summary>
    public override void UmengLiveHideUI()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityLivePlayer", new string[] { "operation" }, new string[] { "隐藏" });
    }

    public override void UmengLiveRecenter()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityLivePlayer", new string[] { "operation" }, new string[] { "复位" });
    }

    public override void UmengLiveLock()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityLivePlayer", new string[] { "operation" }, new string[] { "锁定" });
    }

    public override void UmengLiveChangeRoom()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityLivePlayer", new string[] { "operation" }, new string[] { "换一间" });
    }

    public override void UmengLiveExit()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityLivePlayer", new string[] { "operation" }, new string[] { "退出" });
    }

    public override void UmengLiveGift()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityLivePlayer", new string[] { "operation" }, new string[] { "礼物" });
    }

    public override void UmengLiveShortMessage()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityLivePlayer", new string[] { "operation" }, new string[] { "快捷消息" });
    }

    /// <summary>
    /// Last live event; a new one follows the same one-key, one-value array shape.
    /// </summary>
    public override void UmengLiveFollow()
    {
        AndroidJavaObject unityPlayer = JavaDataProvider.CurrentJavaActivity;
        unityPlayer.Call("UnityUmengStatistics", "UnityLivePlayer", new string[] { "operation" }, new string[] { "关注" });
    }
    #endregion

}
