/*
 * Tests of the device-facing jobs, run against the booted scene that JobScene provides. Each test
 * starts with Boot or Enter, sends host messages by name with Send, and moves time with Run,
 * Until, Key or Engine.Step. It then checks panel objects and the shared Log text, where host
 * calls appear as "[host] ..." and player calls as "[player] ...". Enter (Boot, then orientation
 * "0", then a wait for FirstRecenter) is the usual start. PlayFilm adds the DeepSea movie on top
 * of it. Gaze reaches a button through the path of its object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace VeltaTia.Tests
{
    /// <summary>
    /// Entering and leaving Unity, the phone's status bar, the notices, the lock overlay, the crash
    /// log, recentering and the ad slots, as the start runs them: the start's scene, the host's
    /// messages to VELTATIAManager, the start's gaze command, the content server in-process.
    /// </summary>
    public class DeviceJobsTests : JobScene
    {
        /// <summary>
        /// The movie message used by PlayFilm and the ad test. Every field is a string, flags
        /// included. Id "101" is what the later "/startPlayMovie?id=101" check looks for, and
        /// videoName is the title the first test expects on the main page's first item.
        /// </summary>
        const string DeepSea = "{\"id\":\"101\",\"videoName\":\"深海迷踪\",\"is3D\":\"1\",\"is180\":\"0\",\"isOver\":\"0\",\"shouldAutorotate\":\"1\"}";
        /// <summary>
        /// A template for LiveMessage. {0} and {1} are filled with plain Replace, because
        /// string.Format would throw on the JSON's own braces. In these tests anchorStat "1" is the
        /// stream that reports its position on leaving and "2" is the one that does not.
        /// </summary>
        const string Live = "{\"anchorId\":\"9101\",\"anchorName\":\"小桃子\",\"anchorHeadImg\":\"\",\"anchorLiveUrl\":\"{0}/live/501.flv\",\"anchorPost\":\"\",\"anchorStat\":\"{1}\",\"anchorMode\":\"3\",\"isValid\":\"1\"}";

        #region Jobs

        [Fact]
        public void EnteringTellsTheHostFadesInRecentersAndFillsTheMainPage()
        {
            Boot();
            Transform head = UnityEngine.Object.FindObjectOfType<GvrHead>().transform;
            // The head is turned away first, so the identity check at the end shows that entering
            // recentred it.
            head.localRotation = Quaternion.Euler(-20, 45, 0);
            Material fade = SingletonManager<VeltaTiaResourceManager>.Instance.GvrUnlitTexture;
            MainPagePanel main = Panel<MainPagePanel>(PanelType.MainPgePanel);

            // "0" is the orientation that enters in VR and landscape;
            // AnyOtherOrientationEntersInPortraitWithoutVR shows "" giving portrait without VR.
            Send("SendScreenOrientation", "0");
            Assert.Contains("[host] UnityInitDone()", Log);
            Assert.True(GvrViewer.Instance.VRModeEnabled);
            Assert.Equal(1.6f, GvrViewer.Instance.StereoScreenScale);
            // Waits for both the first recenter and the main page's first item, whose title
            // matches DeepSea's videoName.
            Assert.True(Until(() => Log.Contains("FirstRecenter") && main.selectItems[0].movieName.text == "深海迷踪"));
            Assert.Equal(1f, fade.GetFloat("_darkness"));
            Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
            Assert.True(Quaternion.identity == head.localRotation);
            Assert.True(main.gameObject.activeInHierarchy);
        }

        [Fact]
        public void BackKeyLeavesUnityAndTheHostsExitLeavesWithoutCallingBack()
        {
            Enter();
            // Escape on the main page asks the host to leave Unity exactly once.
            Key(KeyCode.Escape);
            Assert.Equal(1, Count("[host] exitUnity()"));

            MainPagePanel main = Panel<MainPagePanel>(PanelType.MainPgePanel);
            Gaze(main.threeDImg);
            Assert.True(Until(() => Panel<ListPagePanel>(PanelType.ListPagePanel).gameObject.activeSelf));
            // The host's own exit closes the list page and returns to the main page; the count
            // stays at 1, so this path does not call exitUnity back.
            Send("SendExitUnity", "");
            Assert.False(Panel<ListPagePanel>(PanelType.ListPagePanel).gameObject.activeSelf);
            Assert.True(main.gameObject.activeSelf);
            Assert.Equal(1, Count("[host] exitUnity()"));
        }

        [Fact]
        public void DeviceStatusSetsTheBatteryWifiAndClock()
        {
            Enter();
            PhoneInfoPanel phone = Panel<PhoneInfoPanel>(PanelType.PhoneInfoPanel);

            // Level 50 maps to batterySprites[3]. State 1 switches to [0], and state 0 brings back
            // [3], so the level is kept while charging.
            Send("SendDeviceBatteryLevel", "50");
            Assert.Equal("batterySprites[3]", phone.batteryImg.sprite.name);
            Send("SendDeviceBatteryState", "1");
            Assert.Equal("batterySprites[0]", phone.batteryImg.sprite.name);
            Send("SendDeviceBatteryState", "0");
            Assert.Equal("batterySprites[3]", phone.batteryImg.sprite.name);
            // Status 1 gives wifiSprites[1]; MistakenStatusMessagesLeaveThePanelAsItWas shows
            // status "2" giving wifiSprites[2].
            Send("SendNetWorkStatus", "1");
            Assert.Equal("wifiSprites[1]", phone.wifiImg.sprite.name);
            Send("SendDeviceSystemTime", "12:30");
            Assert.Equal("12:30", phone.timeTxt.text);
        }

        [Fact]
        public void MobileDataNoticeAsksAndItsButtonsGoOnOrLeaveThePlayer()
        {
            Enter();
            NoticePanel notice = Panel<NoticePanel>(PanelType.NoticePanel);
            PlayFilm();

            // Status 1 is mobile data (NetworkState.Data in the network test), and changes arrive
            // after about a second, so 1.1 s is enough for the notice.
            Send("SendNetWorkStatus", "1");
            Run(1.1f);
            Assert.True(notice.notice.activeInHierarchy);
            Assert.Equal("您当前的网络为 2/3/4G", notice.noticeTxt.text);
            Assert.Equal(1, Count("[player] Pause"));
            // Play calls are counted before the gaze, so the check below measures only the
            // continue button's own Play.
            int plays = Count("[player] Play");
            Gaze(notice.goonBtn);
            Assert.True(Until(() => !notice.notice.activeSelf));
            // Continuing stores the 4G-play choice with the host.
            Assert.Contains("[host] UnityPutBooleanVeltatiaSp(key_sp_enable_4g_play, true)", Log);
            Assert.Equal(plays + 1, Count("[player] Play"));

            // A switch to status 2 and back to 1, with the same wait, comes before the back
            // button. Back then leaves the player for the main page and closes the notice.
            Send("SendNetWorkStatus", "2");
            Send("SendNetWorkStatus", "1");
            Run(1.1f);
            Gaze(notice.backBtn);
            Assert.True(Until(() => !Panel<VideoPanel>(PanelType.VideoPanel).gameObject.activeSelf));
            Assert.False(notice.notice.activeSelf);
            Assert.True(Panel<MainPagePanel>(PanelType.MainPgePanel).gameObject.activeSelf);
        }

        [Fact]
        public void VolumeOverlayAndLoginReminderHideAfterAboutThreeSeconds()
        {
            Enter();
            LockPanel lockPanel = Panel<LockPanel>(PanelType.LockPanel);

            // 0.57 shows as "57%" with volumeSprite[1]. A volume of 0 shows empty text and
            // volumeSprite[0].
            Send("SendVolume", "0.57");
            Assert.True(lockPanel.volumeObj.activeSelf);
            Assert.Equal("57%", lockPanel.volumeTxt.text);
            Assert.Equal("volumeSprite[1]", lockPanel.volumeIcon.sprite.name);
            Send("SendVolume", "0");
            Assert.Equal("", lockPanel.volumeTxt.text);
            Assert.Equal("volumeSprite[0]", lockPanel.volumeIcon.sprite.name);
            // The two 2 s runs bracket the hide: still shown 2 s after the last volume message,
            // gone by 4 s, which fits about three seconds.
            Run(2f);
            Assert.True(lockPanel.volumeObj.activeSelf);
            Run(2f);
            Assert.False(lockPanel.volumeObj.activeSelf);

            // Logged out, the player's favourite button reminds to log in.
            PlayFilm();
            // Logged out, the favourite button shows the login reminder, checked with the same 2 s
            // + 2 s bracket.
            Gaze(Panel<VideoInfobarPanel>(PanelType.VideoInfobarPanel).collect);
            Assert.True(Until(() => lockPanel.needLoginObj.activeSelf));
            Run(2f);
            Assert.True(lockPanel.needLoginObj.activeSelf);
            Run(2f);
            Assert.False(lockPanel.needLoginObj.activeSelf);
        }

        [Fact]
        public void CrashReporterWritesTheLaunchTimeAndTheErrors()
        {
            // A fresh folder per run, named by a GUID, so no run reads another run's outLog.txt.
            string folder = Path.Combine(Path.GetTempPath(), "veltatia-crash-" + Guid.NewGuid().ToString("N"));
            // Set before Boot; outLog.txt is then read from this folder, and it holds the launch
            // time. The variable is process-wide, which is why the finally block clears it.
            Environment.SetEnvironmentVariable("VELTATIA_DATA", folder);
            try
            {
                Boot();
                // An empty level raises a FormatException inside
                // VELTATIAManager.SendDeviceBatteryLevel, which the crash log must name along with
                // its position.
                Send("SendDeviceBatteryLevel", "");
                // A plain log line is the control case: it must not reach the crash log, which
                // keeps only the exception.
                Debug.Log("plain trace");
                Engine.Step(FrameTime);

                string log = File.ReadAllText(Path.Combine(folder, "outLog.txt"));
                Assert.Contains("启动时间 ： ", log);
                Assert.Contains("抛出异常 ： FormatException", log);
                Assert.Contains("异常位置 ：", log);
                Assert.Contains("VELTATIAManager.SendDeviceBatteryLevel", log);
                Assert.DoesNotContain("plain trace", log);
            }
            finally
            {
                // Runs even when an assertion fails, so the variable, the engine and the temp
                // folder are cleared for later tests. Delete is recursive because the folder holds
                // outLog.txt.
                Environment.SetEnvironmentVariable("VELTATIA_DATA", null);
                Engine.Reset();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RecenterButtonsTurnTheViewBack()
        {
            Enter();
            Transform head = UnityEngine.Object.FindObjectOfType<GvrHead>().transform;

            head.localRotation = Quaternion.Euler(10, -60, 0);
            Gaze(Panel<MainPagePanel>(PanelType.MainPgePanel).recenterBtn);
            Assert.True(Until(() => Quaternion.identity == head.localRotation));

            PlayFilm();
            VideoInfobarPanel bar = Panel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
            // The info bar's recenter button is active only after showInfobarBtn opens the bar,
            // hence the wait before using it.
            Gaze(bar.showInfobarBtn);
            Assert.True(Until(() => bar.recenterBtn.gameObject.activeInHierarchy));
            Run(1f);
            head.localRotation = Quaternion.Euler(0, -60, 0);
            Gaze(bar.recenterBtn);
            Assert.True(Until(() => Quaternion.identity == head.localRotation));
            // DeepSea has is3D "1", and the player's recenter reports the host statistic named for
            // 3D.
            Assert.Contains("[host] UnityBaiduStatisticsImmersion3D(沉浸-3D定位)", Log);
        }

        [Fact]
        public void AdSlotsFollowTheScreensWhereTheHostAnswersSeven()
        {
            // The answers are set before Enter so the host queries made while entering get "true"
            // and "7".
            AndroidJavaObject.HostAnswers["UnityGetBooleanSp"] = "true";
            AndroidJavaObject.HostAnswers["UnityGetViveAD"] = "7";
            Enter();
            ADManager ads = SingletonManager<ADManager>.Instance;
            // The main page shows the home slots AD_Ipad and AD_Pool.
            Assert.True(ads.AD_Ipad.activeInHierarchy && ads.AD_Pool.activeInHierarchy);

            Gaze(Panel<MainPagePanel>(PanelType.MainPgePanel).threeDImg);
            // The list page shows its two slots while HomeAD is hidden; Escape back from it hides
            // ListAD.
            Assert.True(Until(() => ads.AD_List2D.activeInHierarchy && ads.AD_List3D.activeInHierarchy));
            Assert.False(ads.HomeAD.activeSelf);
            Key(KeyCode.Escape);
            Assert.False(ads.ListAD.activeSelf);

            // The pre-roll shows for three seconds, then the film is asked for.
            Send("SendMovieMessage", DeepSea);
            // The movie message first opens the player's front and scene slots, and the film is
            // not yet requested. Log is passed as the failure message.
            Assert.True(Until(() => ads.AD_PlayerFront2D.activeInHierarchy && ads.AD_PlayerFront3D.activeInHierarchy), Log);
            Assert.True(ads.AD_PlayerSceneLeft.activeInHierarchy && ads.AD_PlayerSceneRight.activeInHierarchy && ads.AD_PlayerSceneBack.activeInHierarchy);
            Assert.DoesNotContain("/startPlayMovie?", Log);
            // 3.1 s is just past the three-second pre-roll, after which PlayerAD hides and the
            // film is requested by DeepSea's id.
            Run(3.1f);
            Assert.False(ads.PlayerAD.activeSelf);
            Assert.True(Until(() => Log.Contains("/startPlayMovie?id=101")));
            // Leaving the player hides the scene slots and shows the home slot again.
            Key(KeyCode.Escape);
            Assert.False(ads.PlayerSceneAD.activeSelf);
            Assert.True(ads.AD_Ipad.activeInHierarchy);

            // A live message with stat "2" shows AD_Live.
            Send("SendLiveMessage", LiveMessage("2"));
            Assert.True(ads.AD_Live.activeInHierarchy);
        }

        #endregion

        #region Rules

        [Fact]
        public void AnyOtherOrientationEntersInPortraitWithoutVR()
        {
            Boot();
            Send("SendScreenOrientation", "");
            // A few frames pass so the orientation can take effect before it is checked.
            // UnityInitDone is sent in this case too.
            Run(0.2f);
            Assert.False(GvrViewer.Instance.VRModeEnabled);
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
            Assert.Contains("[host] UnityInitDone()", Log);
        }

        [Fact]
        public void LeavingAReplayReportsItsPositionAndALiveStreamDoesNot()
        {
            Enter();
            // Stat "1" is the stream that reports its position on leaving. A second of playing
            // gives it a position to report.
            Send("SendLiveMessage", LiveMessage("1"));
            Assert.True(Until(() => Log.Contains("[player] Ready")));
            Run(1f);
            Key(KeyCode.Escape);
            // The second IndexOf searches from the seek entry, so the test passes only if the
            // position is reported before exitUnity.
            int seek = Log.IndexOf("[host] SeekReplayPositionToiOS(", StringComparison.Ordinal);
            Assert.True(seek >= 0, Log);
            Assert.True(Log.IndexOf("[host] exitUnity()", seek, StringComparison.Ordinal) > seek);

            Send("SendLiveMessage", LiveMessage("2"));
            // A second Ready shows the stat "2" stream is playing. Leaving it adds an exitUnity
            // but no second seek report.
            Assert.True(Until(() => Count("[player] Ready") == 2));
            Key(KeyCode.Escape);
            Assert.Equal(2, Count("[host] exitUnity()"));
            Assert.Equal(1, Count("[host] SeekReplayPositionToiOS("));
        }

        [Fact]
        public void AnEmptyBatteryShowsTheLowestLevelNotTheChargingSprite()
        {
            Enter();
            PhoneInfoPanel phone = Panel<PhoneInfoPanel>(PanelType.PhoneInfoPanel);
            // Level 0 gives batterySprites[1], not [0]. [0] is what charging shows, as level 100
            // with state 1 proves, so an empty battery must not be mistaken for charging.
            Send("SendDeviceBatteryLevel", "0");
            Assert.Equal("batterySprites[1]", phone.batteryImg.sprite.name);
            Send("SendDeviceBatteryState", "1");
            Send("SendDeviceBatteryLevel", "100");
            Assert.Equal("batterySprites[0]", phone.batteryImg.sprite.name);
            Send("SendDeviceBatteryLevel", "0");
            Send("SendDeviceBatteryState", "0");
            Assert.Equal("batterySprites[1]", phone.batteryImg.sprite.name);
        }

        [Fact]
        public void MistakenStatusMessagesLeaveThePanelAsItWas()
        {
            Enter();
            PhoneInfoPanel phone = Panel<PhoneInfoPanel>(PanelType.PhoneInfoPanel);
            Send("SendDeviceBatteryLevel", "60");
            Send("SendNetWorkStatus", "2");

            // An empty level throws (logged as FormatException) and leaves the level-60 sprite
            // [3]. An empty state and status -1 likewise leave their sprites as they were.
            Send("SendDeviceBatteryLevel", "");
            Assert.Contains("Exception: FormatException", Log);
            Assert.Equal("batterySprites[3]", phone.batteryImg.sprite.name);
            Send("SendDeviceBatteryState", "");
            Assert.Equal("batterySprites[3]", phone.batteryImg.sprite.name);
            Send("SendNetWorkStatus", "-1");
            Assert.Equal("wifiSprites[2]", phone.wifiImg.sprite.name);
        }

        [Fact]
        public void NetworkChangesReachTheScreensAfterASecondOnlyWhileChecked()
        {
            Enter();
            VELTATIAManager host = SingletonManager<VELTATIAManager>.Instance;
            // Nullable, so "nothing delivered yet" differs from every NetworkState.
            VELTATIAManager.NetworkState? heard = null;
            host.OnNetworkChange += state => heard = state;

            // Checked from the first main page on, which opens before Unity is entered.
            Send("SendNetWorkStatus", "1");
            // 0.5 s is too early. Another 0.7 s (1.2 s in all) passes the one-second delay and
            // delivers Data.
            Run(0.5f);
            Assert.Null(heard);
            Run(0.7f);
            Assert.Equal(VELTATIAManager.NetworkState.Data, heard);
            // Status -1 is delivered as Unknown and also shows the network-abnormal notice.
            Send("SendNetWorkStatus", "-1");
            Run(1.2f);
            Assert.Equal(VELTATIAManager.NetworkState.Unknown, heard);
            Assert.True(Panel<NoticePanel>(PanelType.NoticePanel).networkAbnormal.gameObject.activeSelf);

            // With checking turned off, status "0" is not delivered even after 1.2 s, so heard
            // stays Unknown.
            SingletonManager<VideoManager>.Instance.isNeedToCheckNetwork = false;
            Send("SendNetWorkStatus", "0");
            Run(1.2f);
            Assert.Equal(VELTATIAManager.NetworkState.Unknown, heard);
        }

        [Fact]
        public void TheClockFollowsTheLocalTimeEveryMinute()
        {
            Enter();
            PhoneInfoPanel phone = Panel<PhoneInfoPanel>(PanelType.PhoneInfoPanel);
            Send("SendDeviceSystemTime", "12:30");
            // 61 one-second steps cross a minute boundary, after which the clock no longer shows
            // the host's 12:30.
            for (int second = 0; second < 61; second++)
            {
                Engine.Step(1f);
            }
            // The current or the previous minute is accepted, since the wall clock can roll over
            // between the panel's update and this check.
            Assert.Contains(phone.timeTxt.text, new[] { DateTime.Now.ToString("HH:mm"), DateTime.Now.AddMinutes(-1).ToString("HH:mm") });
        }

        [Fact]
        public void EachNoticeCodeShowsItsMessageForItsTime()
        {
            Enter();
            NoticePanel notice = Panel<NoticePanel>(PanelType.NoticePanel);
            // Each code that fades maps to the graphic it shows. Codes 1, 2, 3 and 13 open or
            // close dialogs instead and are checked after the loop.
            Dictionary<int, Graphic> fading = new Dictionary<int, Graphic>
            {
                { -4, notice.twoDFollowFail }, { -3, notice.twoDFollowSuccess }, { -2, notice.twoDLoginPlease },
                { -1, notice.twoDNetworkAbnormal }, { 0, notice.networkAbnormal }, { 4, notice.sendGiftFailed },
                { 5, notice.noSeed }, { 6, notice.noSunny }, { 7, notice.pleaseLogin }, { 8, notice.mute },
                { 9, notice.longinOtherDevice }, { 10, notice.experienceOver }, { 11, notice.needGuard }, { 12, notice.changeRoomFail },
            };
            foreach (KeyValuePair<int, Graphic> code in fading)
            {
                // Fades in over 1 s, holds (network notices 5 s, the others 2 s), fades out over 1 s.
                float hold = code.Key == -1 || code.Key == 0 ? 5f : 2f;
                notice.SetNotice(code.Key);
                Run(hold + 0.5f);
                Assert.True(code.Value.gameObject.activeSelf, "code " + code.Key);
                Run(1.2f);
                // The graphic must be hidden 1.2 s after that first check. Codes run one after
                // another, so each starts with the previous one gone.
                Assert.False(code.Value.gameObject.activeSelf, "code " + code.Key);
            }

            // Code 1 opens the two-button notice with these labels. Code 2 closes it, code 3 opens
            // it again, and 13 opens the download notice, which code 2 also closes.
            notice.SetNotice(1);
            Assert.True(notice.notice.activeSelf && notice.twoDNotice.activeSelf);
            Assert.Equal("继续", notice.goonTxt.text);
            Assert.Equal("退出", notice.backTxt.text);
            notice.SetNotice(2);
            Assert.False(notice.notice.activeSelf || notice.twoDNotice.activeSelf);
            notice.SetNotice(3);
            Assert.True(notice.notice.activeSelf && notice.twoDNotice.activeSelf);
            notice.SetNotice(13);
            Assert.True(notice.downloadNotice.activeSelf);
            notice.SetNotice(2);
            Assert.False(notice.notice.activeSelf || notice.downloadNotice.activeSelf);

            // The string overload puts the text in graphicText. errorGraphic is active 1.5 s later
            // and gone 2 s after that.
            notice.SetNotice("主播网络不稳定");
            Assert.Equal("主播网络不稳定", notice.graphicText.text);
            Run(1.5f);
            Assert.True(notice.errorGraphic.gameObject.activeSelf);
            Run(2f);
            Assert.False(notice.errorGraphic.gameObject.activeSelf);
        }

        [Fact]
        public void RecenterIsDroppedWhileLeavingAndDelayedToTheEndOfTheFrame()
        {
            Enter();
            UIManager ui = SingletonManager<UIManager>.Instance;
            Transform head = UnityEngine.Object.FindObjectOfType<GvrHead>().transform;
            Quaternion turned = Quaternion.Euler(0, 90, 0);

            head.localRotation = turned;
            // While ExitProtect is set, Recenter leaves the head turned.
            ui.ExitProtect = true;
            ui.Recenter();
            Assert.True(turned == head.localRotation);

            ui.ExitProtect = false;
            // DoRencenter does not act at once: the head is still turned until one frame step has
            // run.
            ui.DoRencenter();
            Assert.True(turned == head.localRotation);
            Engine.Step(FrameTime);
            Assert.True(Quaternion.identity == head.localRotation);
        }

        #endregion

        #region Helpers

        string LiveMessage(string stat)
        {
            // server.BaseUrl makes the live URL point at the in-process content server.
            return Live.Replace("{0}", server.BaseUrl).Replace("{1}", stat);
        }

        /// <summary>Boot, then the host enters Unity in VR and the fade ends.</summary>
        void Enter()
        {
            Boot();
            Send("SendScreenOrientation", "0");
            Assert.True(Until(() => Log.Contains("FirstRecenter")));
        }

        void PlayFilm()
        {
            Send("SendMovieMessage", DeepSea);
            Assert.True(Until(() => Log.Contains("[player] Ready") && Panel<VideoPanel>(PanelType.VideoPanel).gameObject.activeSelf), Log);
            Run(0.2f);
        }

        /// <summary>The start's `enter PATH` on the component's object (the gaze then fills its trigger).</summary>
        void Gaze(Component target)
        {
            EnterGaze(PathOf(target));
        }

        void Gaze(GameObject target)
        {
            // Goes through the transform, so both overloads share PathOf.
            Gaze(target.transform);
        }

        #endregion
    }
}
