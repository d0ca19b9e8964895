/*
 * Implements AbstractDataExchange for iOS. ExitUnity does real cleanup, then runs a coroutine that
 * guards the UI while the screen returns to portrait. Nearly every other override is empty or
 * returns a fixed value such as 0, an empty string or "iOSDevice". The constructor builds a table
 * from integer play modes to GLASS_MODE values.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class iOSDataExchange : AbstractDataExchange
{
    /// <summary>
    /// Maps integer play modes 0 to 8 to GLASS_MODE values stored as ints. Two keys share one
    /// value: 1 and 3 both map to GLASS_MODE_VR_2D_CLASSIC. For example, key 5 gives
    /// (int)GLASS_MODE_IMMERSIVE_3D_SIDE_BY_SIDE.
    /// </summary>
    private Dictionary<int, int> androidIOSPlayModeDic;

    public iOSDataExchange()
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        dic.Add(0, (int)GLASS_MODE.GLASS_MODE_DEFAULT);
        dic.Add(1, (int)GLASS_MODE.GLASS_MODE_VR_2D_CLASSIC);
        dic.Add(2, (int)GLASS_MODE.GLASS_MODE_VR_SIDE_BY_SIDE);
        dic.Add(3, (int)GLASS_MODE.GLASS_MODE_VR_2D_CLASSIC);
        dic.Add(4, (int)GLASS_MODE.GLASS_MODE_IMMERSIVE_3D);
        dic.Add(5, (int)GLASS_MODE.GLASS_MODE_IMMERSIVE_3D_SIDE_BY_SIDE);
        dic.Add(6, (int)GLASS_MODE.GLASS_MODE_IMMERSIVE_360);
        dic.Add(7, (int)GLASS_MODE.GLASS_MODE_IMMERSIVE_360_SIDE_BY_SIDE);
        dic.Add(8, (int)GLASS_MODE.GLASS_MODE_FACTORY);
        this.androidIOSPlayModeDic = dic;
    }

    //退出播放详情
    public override void ExitUnity()
    {
        // Unloads unused assets, re-enables the camera render image and resets the "_darkness"
        // float, all on this frame. The orientation work is then handed to LCCoroutineManager's
        // StartCoroutine, so ExitUnity returns before that work finishes.
        Resources.UnloadUnusedAssets();
        SingletonManager<VELTATIAManager>.Instance.CameraRenderImg.enabled = true;
        SingletonManager<VeltaTiaResourceManager>.Instance.GvrUnlitTexture.SetFloat("_darkness", 0);
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(ExitUnityCoroutine());
    }

	IEnumerator ExitUnityCoroutine()
    {
        // ExitProtect stays true from here until the last step, so UIManager sees it set for at
        // least two frame ends and for the whole rotation.
        SingletonManager<UIManager>.Instance.ExitProtect = true;
        yield return new WaitForEndOfFrame();
        // This is a string comparison, so any value other than "1", including null, takes the
        // portrait path.
        if (SingletonManager<VELTATIAManager>.Instance.ShouldAutorotate != "1")
        {
            // Waits for the ChangeOri(Portrait) coroutine to complete before setting
            // Screen.orientation, so the orientation is set only after that coroutine has run to
            // its end.
            yield return SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(SingletonManager<LCCoroutineManager>.Instance.ChangeOri(ScreenOrientation.Portrait));
            Screen.orientation = ScreenOrientation.Portrait;
        }
        yield return new WaitForEndOfFrame();
        // Clearing the flag is the final step; if the coroutine is stopped before this line,
        // ExitProtect stays true.
        SingletonManager<UIManager>.Instance.ExitProtect = false;
    }

    public override void GetLocalList()
    {

    }

    public override void GetDownloadList()
    {

    }

    public override void UmengMovieName(string name)
    {

	}

    public override string GetLoginInfo()
    {

        // Returns an empty string rather than the JSON payload the editor version provides, so
        // parsers of login info receive no fields here.
        return string.Empty;
    }

    public override void SeekReplayPosition(float position)
    {

    }

    public override void UnitySendRoomId(string strid, int authority)
    {

    }

    public override void ChangeFollowState()
    {

    }

    public override void UnitySendGift(GiftVO giftVO)
    {
        
    }

    public override void UnitySendText(string comment)
    {
        
    }

    public override void UnityWriteBarrage()
    {

    }

    public override void UnityHideKeyboard(bool res)
    {
    }
    public override void ShareVideo(RecommandVO recommandVO)
    {
    }

    public override void VolumeUp()
    {
    }

    public override void VolumeDown()
    {
    }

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
    }

    public override void UnityShowSoftKeyboard()
    {
    }
    public override void UnityNavToUpmaster(RecommandVO recommandVO)
    {

    }

    public override void UnityInitDone()
    {
    }

    public override void Download(VideoVo videoVO)
    {
    }

    public override void CheckDownload(VideoVo videoVO)
    {
    }

    public override int getScreenScale()
    {
        // A fixed scale of 1; the editor returns 3.
        return 1;
    }

    public override string getVideoQualitySettings()
    {
        return "0";
    }

    public override int getMoviePositionNet(VideoVo videoVO)
    {
        return 0;
    }

    public override int getMoviePositionLoc(VideoVo videoVO)
    {
        return 0;
    }

    public override void saveMoviePositionNet(int position, VideoVo videoVO)
    {

    }

    public override void saveMoviePositionLoc(int position, VideoVo videoVO)
    {

    }

    public override string getDeviceName()
    {
        return "iOSDevice";
    }

    public override void ShowLoginView()
    {
        Debug.Log("iOS呼出登录界面");
        // Shows the same NoticePanel with code -2 as the editor version does.
        SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(-2);

    }

    public override int getViveADMainPageEnable()
    {
        // Both ad flags are 0 on iOS, including the scene flag that the editor sets to 7.
        int data = 0;
        Debug.Log("首页广告 ：" + data.ToString());

        return data;
    }

    public override int getViveADSceneEnable()
    {
        int data = 0;
        Debug.Log("场景广告 ：" + data.ToString());

        return data;
    }

    public override bool checkIsGameRoom(int stat, int type)
    {
        return false;

    }


    public override string getSkyboxUrl()
    {

        return String.Empty;

    }

    public override int getViveAD(string key)
    {
        // Returns 0 for every key, unlike the editor's 7 for "videoChipPic" and "homeMenuPic".
        return 0;
    }

    public override void putPlayModeSP(int mode)
    {

    }

    public override int GetNetworkDataAllow()
    {
        // Always 0. SetNetworkDataAllow is empty, so stored permission never changes.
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
    /// Every Sta* override from here has an empty body, so statistics calls do nothing on iOS.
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
    /// The Umeng* overrides from here to the class end are empty as well.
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
    /// The live-room Umeng* overrides take no action on iOS.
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
