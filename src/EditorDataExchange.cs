/*
 * Implements AbstractDataExchange for runs inside the Unity editor. Most overrides have empty
 * bodies or only write a log line, and the rest return fixed values, so no native host is needed.
 * Three overrides reach other singletons. ExitUnity resets the "_darkness" float on the shared
 * unlit texture material. UnitySendRoomId reports a joined room to VELTATIAManager. ShowLoginView
 * opens the notice panel. VeltaTiaEnvironment creates this class when SetEnvironment is called
 * with EnvironmentEnum.Editor.
 */
using UnityEngine;

public class EditorDataExchange : AbstractDataExchange
{
    public override void ExitUnity()
    {
        // Only resets the material's "_darkness" value to 0. Unlike the iOS version, it does not
        // unload assets, re-enable the camera image or change screen orientation, so editor exits
        // skip those steps.
        SingletonManager<VeltaTiaResourceManager>.Instance.GvrUnlitTexture.SetFloat("_darkness", 0);
        Debug.Log("退出");
    }
    /// <summary>
    /// GetLocalList and GetDownloadList have empty bodies, so no local or download list is
    /// requested or delivered in the editor.
    /// </summary>
    public override void GetLocalList()
    {
    }

    public override void GetDownloadList()
    {

    }

    public override void UmengMovieName(string name)
    {

    }

    /// <summary>
    /// Fixed JSON login payload so code that parses login info sees every field, with isVeltatiaVip
    /// false, when running in the editor.
    /// </summary>
    public override string GetLoginInfo()
    {
        return "{\"Avatar\":\"a\",\"NickName\":\"aa\",\"UserId\":\"aaa\",\"SessId\":\"aaaa\",\"isVeltatiaVip\":false}";
    }

    public override void SeekReplayPosition(float position)
    {

    }

    /// <summary>
    /// Both strid and authority are ignored. The join is reported straight away with state "1", so
    /// code that reacts to a joined room runs in the editor without a real room.
    /// </summary>
    public override void UnitySendRoomId(string strid,int authority)
    {
        SingletonManager<VELTATIAManager>.Instance.DidJoinedRoomWithState("1");
    }
    public override void ChangeFollowState()
    {

    }

    /// <summary>
    /// giftVO must be non-null, because its giftId is read for the log line; nothing is sent
    /// anywhere.
    /// </summary>
    public override void UnitySendGift(GiftVO giftVO)
    {
        Debug.Log(giftVO.giftId);
    }

    public override void UnitySendText(string comment)
    {

    }

    public override void UnityWriteBarrage()
    {
        Debug.Log("Editor写弹幕");
    }

    public override void UnityHideKeyboard(bool res)
    {
        Debug.Log("Editor隐藏键盘" + res);
    }
    public override void ShareVideo(RecommandVO recommandVO)
    {
        Debug.Log("Editor分享");
    }

    public override void VolumeUp()
    {

    }

    public override void VolumeDown()
    {

    }

    /// <summary>
    /// Returns 0 regardless of earlier VolumeUp or VolumeDown calls, since those overrides are
    /// empty; GetBrightness below behaves the same way.
    /// </summary>
    public override float GetVolume()
    {
        return 0;
    }

    public override void BrightnessUp()
    {
        
    }

    public override void BrightnessDown()
    {
        
    }

    public override float GetBrightness()
    {
        return 0;
    }

    public override void Reward(RecommandVO recommandVO)
    {
        Debug.Log("打赏");
    }

    public override void UnityShowSoftKeyboard()
    {
    }
    public override void UnityNavToUpmaster(RecommandVO recommandVO)
    {
        Debug.Log("显示播主信息");
    }

    public override void UnityInitDone()
    {

    }

    public override void Download(VideoVo videoVO)
    {
        Debug.Log("下载");
    }

    public override void CheckDownload(VideoVo videoVO)
    {
        Debug.Log("检查是否下载");
    }

    /// <summary>
    /// A fixed scale of 3 for every editor run; the iOS implementation returns 1 instead.
    /// </summary>
    public override int getScreenScale()
    {
        return 3;
    }

    /// <summary>
    /// The quality setting comes back as the string "0", the same value iOSDataExchange returns, so
    /// callers must parse text rather than receive an int.
    /// </summary>
    public override string getVideoQualitySettings()
    {
        return "0";
    }

    /// <summary>
    /// Both position getters return 0 and both savers only log, so nothing is stored. A video
    /// played again in the editor always starts from position 0.
    /// </summary>
    public override int getMoviePositionNet(VideoVo videoVO)
    {
        Debug.Log("网络视频获取位置");
        return 0;
    }

    public override int getMoviePositionLoc(VideoVo videoVO)
    {
        Debug.Log("本地视频获取位置");
        return 0;
    }

    public override void saveMoviePositionNet(int position, VideoVo videoVO)
    {
        Debug.Log("网络视频保存位置");
    }

    public override void saveMoviePositionLoc(int position, VideoVo videoVO)
    {
        Debug.Log("本地视频保存位置");
    }

    /// <summary>
    /// This fixed name separates editor runs from the "iOSDevice" value that iOSDataExchange
    /// returns.
    /// </summary>
    public override string getDeviceName()
    {
        return "EditorDevice";
    }

    public override void ShowLoginView()
    {
        Debug.Log("呼出登录界面");
        // Asks PanelManager for the NoticePanel and passes code -2 to SetNotice.
        // iOSDataExchange.ShowLoginView makes the same call, so both platforms show the same
        // notice.
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(-2);
    }

    public override int getViveADMainPageEnable()
    {

        // The main-page ad flag is fixed at 0 and logged before it is returned.
        int result = 0;

        Debug.Log("首页广告 ：" + result.ToString());
        return result;
    }

    public override int getViveADSceneEnable()
    {

        // The scene ad flag is fixed at 7 here, while iOSDataExchange returns 0 for the same
        // query, so ad-dependent paths can differ between editor and iOS runs.
        int result = 7;

        Debug.Log("场景广告 ：" + result.ToString());
        return result;
    }

    public override bool checkIsGameRoom(int stat, int type)
    {
        // Returns false for every stat and type pair, so any game-room branch is never taken in
        // the editor.
        return false;
    }


    public override string getSkyboxUrl()
    {
        // Returns an empty string rather than null, so callers that test for an empty string are
        // told there is no skybox URL.
        return string.Empty;
    }

    public override int getViveAD(string key)
    {
        // The comparison is exact and case-sensitive. getViveAD("homeMenuPic") returns 7, while
        // getViveAD("HomeMenuPic"), any other key or null falls to the else branch and returns 0.
        if (key == "videoChipPic" || key == "homeMenuPic")
        {
            return 7;
        }
        else
        {
            return 0;
        }
    }

    public override void putPlayModeSP(int mode)
    {
    }

    public override int GetNetworkDataAllow()
    {
        // Always 0. SetNetworkDataAllow below is empty, so a value passed to it never changes what
        // this getter returns.
        return 0;
    }

    public override void SetNetworkDataAllow(int allow)
    {

    }

    public override void videoWillStop()
    {
    }

    public override void UnitySendDanMuStatistics(bool isComplete, string beanNum)
    {
    }

    public override void UnitySendWatchDuration(int seconds)
    {
    }

    /// <summary>
    /// From here down, every Sta* override has an empty body, so statistics calls from shared
    /// playback code have no effect in the editor.
    /// </summary>
    public override void StaPlay()
    {
    }

    public override void StaPause() 
    {
    }

    public override void StaShowBarrage() 
    {
    }

    public override void StaHideBarrage() 
    {
    }

    public override void StaWriteBarrage() 
    {
    }

    public override void StaHandVR() 
    {
    }

    public override void StaShare() 
    {
    }

    public override void StaMoreVideo() 
    {
    }

    public override void StaRecenter() 
    {
    }

    public override void StaQuality() 
    {
    }

    public override void StaSeek() 
    {
    }

    public override void StaBack() 
    {
    }

    public override void StaReplay() 
    {
    }

    public override void StaUpmaster() 
    {
    }

    public override void StaReward() 
    {
    }

    public override void StaFollow() 
    {
    }

    public override void StaImm3DShowInfobar() 
    {
    }

    public override void StaImm3DHideInfobar() 
    {
    }

    public override void StaImm3DRecenter() 
    {
    }

    public override void StaImm3DCollect() 
    {
    }

    public override void StaImm3DDownload() 
    {
    }

    public override void StaImm3DRecommand() 
    {
    }

    public override void StaImm3DVolume() 
    {
    }

    public override void StaImm3DBrightness() 
    {
    }

    public override void StaImm3DPlay() 
    {
    }

    public override void StaImm3DPause() 
    {
    }

    public override void StaImm3DScale() 
    {
    }

    public override void StaImm3DRatio() 
    {
    }

    public override void StaImm3DLock() 
    {
    }

    public override void StaImm3DUnLock() 
    {
    }

    public override void StaImm3DBack() 
    {
    }

    public override void StaImm3DSeek() 
    {
    }

    public override void StaImmPanoShowInfobar() 
    {
    }

    public override void StaImmPanoHideInfobar() 
    {
    }

    public override void StaImmPanoRecenter() 
    {
    }

    public override void StaImmPanoRecommand() 
    {
    }

    public override void StaImmPanoVolume() 
    {
    }

    public override void StaImmPanoBrightness() 
    {
    }

    public override void StaImmPanoPlay() 
    {
    }

    public override void StaImmPanoPause() 
    {
    }

    public override void StaImmPanoShowBarrage() 
    {
    }

    public override void StaImmPanoHideBarrage() 
    {
    }

    public override void StaImmPanoQuality() 
    {
    }


    public override void StaImmPanoBack() 
    {
    }

    public override void StaImmPanoSeek() 
    {
    }

    /// <summary>
    /// The Umeng* overrides from here to the end also have empty bodies; calling them only
    /// satisfies the abstract base.
    /// </summary>
    public override void UmengHandOnlinePlay() 
    {
    }

    public override void UmengHandCachePlay() 
    {
    }

    public override void UmengHandOnlinePause() 
    {
    }

    public override void UmengHandCachePause() 
    {
    }

    public override void UmengHandShowBarrage() 
    {
    }

    public override void UmengHandHideBarrage() 
    {
    }

    public override void UmengHandSendBarrage() 
    {
    }

    public override void UmengHandOnlineVR() 
    {
    }

    public override void UmengHandCacheVR() 
    {
    }

    public override void UmengHandShare() 
    {
    }

    public override void UmengHandMoreVideo() 
    {
    }

    public override void UmengHandOnlineRecenter() 
    {
    }

    public override void UmengHandCacheRecenter() 
    {
    }

    public override void UmengHandQuality() 
    {
    }

    public override void UmengHandOnlineSeek() 
    {
    }

    public override void UmengHandCacheSeek() 
    {
    }

    public override void UmengHandOnlineBack() 
    {
    }

    public override void UmengHandCacheBack() 
    {
    }

    public override void UmengHandOnlineReplay() 
    {
    }

    public override void UmengHandCacheReplay() 
    {
    }
    
    /// <summary>
    /// The immersive 3D and panorama Umeng* overrides below are empty too, so mode switches in the
    /// editor produce no events.
    /// </summary>
    public override void UmengImm3DShowInfobar() 
    {
    }

    public override void UmengImm3DHideInfobar() 
    {
    }

    public override void UmengImm3DRecenter() 
    {
    }

    public override void UmengImm3DCollect() 
    {
    }

    public override void UmengImm3DRecommand() 
    {
    }

    public override void UmengImm3DVolume() 
    {
    }

    public override void UmengImm3DBrightness() 
    {
    }

    public override void UmengImm3DPlay() 
    {
    }

    public override void UmengImm3DPause() 
    {
    }

    public override void UmengImm3DScale() 
    {
    }

    public override void UmengImm3DRatio() 
    {
    }

    public override void UmengImm3DLock() 
    {
    }

    public override void UmengImm3DUnlock() 
    {
    }

    public override void UmengImm3DBack() 
    {
    }

    public override void UmengImm3DSeek() 
    {
    }

    public override void UmengImmPanoShowInfobar() 
    {
    }

    public override void UmengImmPanoHideInfobar() 
    {
    }

    public override void UmengImmPanoRecenter() 
    {
    }

    public override void UmengImmPanoRecommand() 
    {
    }

    public override void UmengImmPanoVolume() 
    {
    }

    public override void UmengImmPanoBrightness() 
    {
    }

    public override void UmengImmPanoPlay() 
    {
    }

    public override void UmengImmPanoPause() 
    {
    }

    public override void UmengImmPanoShowBarrage() 
    {
    }

    public override void UmengImmPanoHideBarrage() 
    {
    }

    public override void UmengImmPanoQuality() 
    {
    }

    public override void UmengImmPanoBack() 
    {
    }

    public override void UmengImmPanoSeek() 
    {
    }

    /// <summary>
    /// The live-room Umeng* overrides from here to the class end take no action in the editor.
    /// </summary>
    public override void UmengLiveHideUI() 
    {
    }

    public override void UmengLiveRecenter() 
    {
    }

    public override void UmengLiveLock() 
    {
    }

    public override void UmengLiveChangeRoom() 
    {
    }

    public override void UmengLiveExit() 
    {
    }

    public override void UmengLiveGift() 
    {
    }

    public override void UmengLiveShortMessage() 
    {
    }

    public override void UmengLiveFollow()
    {
    }
}
