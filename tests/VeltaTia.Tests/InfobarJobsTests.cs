/*
 * Runs the VR info bar of the playback scene through whole jobs: host messages and gaze are sent
 * as text commands, a gaze rests on a trigger long enough to fill it, and each check reads the
 * bar's state layers, panel fields, host calls or server requests from the log. Start boots the
 * scene, sends the screen orientation and waits for the main page to show a film name. Play calls
 * Start only while the log has no "Enter Unity", then sends the film and, unless told not to,
 * waits for a new Ready and the Playing state. The path constants address objects under the video
 * panel, and Info, VP and PlayerState look the panels and the layer up again on every use.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace VeltaTia.Tests
{
    /// <summary>
    /// The playback info bar: the start's scene, host settings (app/host.json, changed where
    /// a job needs a login, ads or a short film) and commands (`enter PATH`: the gaze fills the
    /// trigger in a second; host messages), the content server in-process. One test per job, then
    /// the rules the jobs rest on.
    /// </summary>
    public class InfobarJobsTests : JobScene
    {
        /// <summary>
        /// Scene paths for enter commands, each built on the one above; Films3D and Show also hang
        /// under Bar.
        /// </summary>
        const string Bar = "PanelManager/VideoPanel/VideoInfobarPanel";
        const string Box = Bar + "/panoBtnTrigger/InfobarContainer";
        const string BarBG = Box + "/InfobarBG";
        const string Films3D = Bar + "/isThreeDRecommand/threeDRecommandContainer";
        const string Show = Bar + "/panoBtnTrigger/showInfobarBtn";
        // Films of the server's data as the host sends them.
        static readonly string Film101 = Film("101", "深海迷踪", "1", "0", "0");
        /// <summary>
        /// Film 201 has an original quality type and comments that float at about five seconds.
        /// </summary>
        static readonly string Film201 = Film("201", "舞台中央", "0", "1", "0");
        /// <summary>
        /// Film 205 has neither an original quality type nor comments: its barrage list comes back
        /// empty.
        /// </summary>
        static readonly string Film205 = Film("205", "冰川之上", "0", "1", "1");
        /// <summary>
        /// A local file with is3D 2 and isOver 0, sent with SendMoviePlayURL; after the Pano pick
        /// its fields read is3D 2, isOver 1, is180 0.
        /// </summary>
        const string LocalFilm = "{\"videoName\":\"my.mp4\",\"url\":\"file:///sdcard/my.mp4\",\"is3D\":\"2\",\"isOver\":\"0\",\"source\":\"0\",\"is180\":\"0\",\"shouldAutorotate\":\"0\"}";
        /// <summary>
        /// Login answer for user 10001, the user whose collection list Collected reads.
        /// </summary>
        static readonly string LoggedIn = LoginAnswer("10001", "小明", "a.png");

        #region jobs

        [Fact]
        public void PlayPauseAndSeekDriveThePlayerAndTheBar()
        {
            Play(Film101);
            Gaze(Show);
            // Pause sets the Pause state, swaps in the play button and stops the player.
            Gaze(BarBG + "/pauseBtn");
            Assert.Equal(VideoPlayerInfobarEnum.Pause, PlayerState);
            Assert.True(On(Info.playBtn));
            Assert.False(Video.isPlaying);

            Gaze(BarBG + "/playBtn");
            Assert.Equal(VideoPlayerInfobarEnum.Playing, PlayerState);
            Assert.True(On(Info.pauseBtn));

            // The gaze a quarter across the seek slider: the preview time and its label go there,
            // and the filled trigger seeks there.
            Do("enter " + BarBG + "/inputSlider/inputSliderTrigger 0.25");
            // 1.2 s fills the one-second trigger with a margin.
            Run(1.2f);
            // The preview at a quarter reads 00:30, so the film runs 120 s: 0.25 × 120 s = 30 s.
            Assert.Equal("00:30", Info.inputTimeText.text);
            Assert.Equal(-25f, Info.inputTimeRectTransform.localPosition.x, 3);
            // The range leaves room for playback after the seek.
            Assert.InRange(Video.currentPlayer.Position, 0.25f, 0.35f);
            Assert.StartsWith("00:3", Info.currentTimeText.text);
            Assert.InRange(Info.timeSlider.value, 0.25f, 0.35f);
        }

        [Fact]
        public void VolumeAndBrightnessStepTheHostAndShowItsPercent()
        {
            Play(Film101);
            Gaze(Show);
            Gaze(BarBG + "/showVolumeBtn");
            string menu = Box + "/VolumeContainer/volumeTrigger";
            // The volume shown before any step is 50%.
            Assert.Equal("50%", Info.volumeText.text);

            // The next volume read from the host will return 0.6, which the label shows as 60%.
            AndroidJavaObject.HostAnswers["UnityGetVolume"] = "0.6";
            Do("enter " + menu + "/volumeUp");
            // Entering volumeUpSelect keeps stepping: at least two UnityVolumeUp calls within 1.1
            // s.
            Do("enter " + menu + "/volumeUpSelect");
            Run(1.1f);
            int steps = Count("[host] UnityVolumeUp()");
            Assert.True(steps >= 2);
            Assert.Equal("60%", Info.volumeText.text);
            // Moving the gaze back onto the trigger itself ends the stepping; the count stays the
            // same over another 1.1 s.
            Do("enter " + menu);
            Run(1.1f);
            Assert.Equal(steps, Count("[host] UnityVolumeUp()"));

            // The host's own reports: the lock panel's overlay waits until the menu is closed.
            LockPanel lockPanel = Panels.GetPanel<LockPanel>(PanelType.LockPanel);
            Do("send VELTATIAManager SendVolume 0.73");
            Assert.Equal("73%", Info.volumeText.text);
            // While the volume menu is open, the host's report updates the bar's label only, not
            // the lock panel's overlay.
            Assert.False(lockPanel.volumeObj.activeSelf);
            Do("exit " + menu);
            Assert.False(Info.VolumeContainer.activeSelf);
            Do("send VELTATIAManager SendVolume 0.4");
            Assert.True(lockPanel.volumeObj.activeSelf);
            Assert.Equal("40%", lockPanel.volumeTxt.text);

            Gaze(BarBG + "/showBrightnessBtn");
            // Entering brightnessDown sends one step at once, without waiting for a fill.
            Do("enter " + Box + "/BrightnessContainer/brightnessTrigger/brightnessDown");
            Assert.Equal(1, Count("[host] UnityBrightnessDown()"));
            Do("send VELTATIAManager SendBrightness 0.9");
            Assert.Equal("90%", Info.brightnessText.text);
        }

        [Fact]
        public void TheBarShowsHidesHidesItselfAndHidesWhenTheHeadIsRaised()
        {
            Play(Film205);
            // Gaze also accepts an object's name on its own instead of a full path.
            Gaze("showInfobarBtn");
            Assert.True(Info.InfobarContainer.activeInHierarchy);
            Assert.Equal("冰川之上", Info.currentVideoNameText.text);
            Gaze("hideInfobarBtn");
            Assert.False(Info.InfobarContainer.activeSelf);

            // Five seconds after the gaze leaves the bar's area.
            Gaze("showInfobarBtn");
            Do("exit panoBtnTrigger");
            // Still shown 4.5 s after the exit and gone by 5.1 s.
            Run(4.5f);
            Assert.True(Info.InfobarContainer.activeSelf);
            Run(0.6f);
            Assert.False(Info.InfobarContainer.activeSelf);

            Gaze("showInfobarBtn");
            // Raising the head by 20 sets the Hide state and closes the bar.
            Do("head 20");
            Assert.Equal(DisplayEnum.Hide, DisplayInfobarLayer.Instance.GetState());
            Assert.False(Info.InfobarContainer.activeSelf);
        }

        [Fact]
        public void TheModePickerRewritesALocalFilmsLayout()
        {
            // Start is called directly because the local film is sent with SendMoviePlayURL and
            // not through Play.
            Start();
            Do("send VELTATIAManager SendMoviePlayURL " + LocalFilm);
            Assert.True(Until(() => Video.isVideoReady));
            Gaze(Show);
            Gaze(BarBG + "/showModeBtn");
            Assert.Equal(SelectEnum.Mode, SelectInfobarLayer.Instance.GetState());
            Gaze("PanelManager/modeContainer/PanoMode");

            Assert.Equal("2 1 0", Info.currentVideo.is3D + " " + Info.currentVideo.isOver + " " + Info.currentVideo.is180);
            Assert.Equal(VideoTypeInfobarEnum.Pano, VideoTypeInfobarLayer.Instance.GetState());
            Assert.Equal("360°", Info.currentModeText.text);
            // The chosen render mode is stored with the host as 2.
            Assert.Contains("[host] UnityPutIntSp(key_sp_render_mode, 2)", Log);
            Gaze("PanelManager/modeContainer/modeBackBtn");
            // The back button closes the mode picker.
            Assert.False(Info.modeRect.activeSelf);
        }

        [Fact]
        public void RatioAndScaleResizeTheScreen()
        {
            Play(Film101);
            // The default screen is 960 × 540 times the scale 1.3.
            Assert.Equal(new Vector2(960 * 1.3f, 540 * 1.3f), VP.leftVideoImgRectTransform.sizeDelta);
            Gaze(Show);
            Gaze(BarBG + "/showRatioBtn");
            Gaze(Box + "/RatioContainer/ratioTrigger/ratio43Btn");
            Assert.Equal("<color=#FFFFFFFF><b>4:3</b></color>", Info.ratio43Text.text);
            // The exit closes the ratio menu before the scale menu is opened.
            Do("exit " + Box + "/RatioContainer/ratioTrigger");
            Gaze(BarBG + "/showScaleBtn");
            Gaze(Box + "/ScaleContainer/scaleTrigger/imaxScaleBtn");

            // 4:3 at the IMAX scale: 960 × 720 times 1.9.
            Assert.Equal(new Vector2(960 * 1.9f, 720 * 1.9f), VP.leftVideoImgRectTransform.sizeDelta);
            Assert.Equal("<color=#FFFFFFFF><b>IMAX</b></color>", Info.imaxText.text);
            // The chosen scale button is disabled, and its label is shown in bold white.
            Assert.False(Info.imaxScaleBtn.GetComponent<ImmersionButton>().Enable);
        }

        [Fact]
        public void OriginalQualityReloadsTheOriginalUrlAtTheSamePoint()
        {
            Play(Film201);
            Assert.Equal(QualityEnablelEnum.Enable, QualityEnableInfobarLayer.Instance.GetState());
            // Two seconds of playback give a nonzero position to resume from.
            Run(2f);
            Gaze("showInfobarBtn");
            Gaze("showQualityBtn");
            long before = Video.currentPlayer.Time;
            Gaze("originalQualityBtn");
            Assert.True(Until(() => Video.currentVideoUrl.EndsWith("/video/201_original.mp4") && Video.isVideoReady));

            // The original quality is requested with type 22 and the film's flags.
            Assert.Contains("startPlayMovieByType?id=201&is3d=0&flag=0&isover=1&pptvid=&type=22", Log);
            // Playback resumes within 2.5 s of where it was before the switch.
            Assert.InRange(Video.currentPlayer.Time, before, before + 2500);
            Assert.False(Info.originalQualityBtn.GetComponent<ImmersionButton>().Enable);
            Assert.True(Info.highQualityBtn.GetComponent<ImmersionButton>().Enable);
        }

        [Fact]
        public void BarrageFloatsTheFilmsCommentsInTimeAndHides()
        {
            Play(Film201);
            // The comment appears while the clock is between 5000 and 6500 ms.
            Assert.True(Until(() => Barrage().Contains("转身看后面！")));
            Assert.InRange(Video.currentPlayer.Time, 5000, 6500);

            Gaze("showInfobarBtn");
            Gaze("hideBarrageBtn");
            // Hiding sets the barrage canvas's alpha to 0 while its items stay in place.
            Assert.Equal(0f, Info.barrageCanvas.GetComponent<CanvasGroup>().alpha);
            Assert.Contains("转身看后面！", Barrage());
            Assert.True(On(Info.showBarrageBtn));
            Assert.False(Info.hideBarrageBtn.gameObject.activeSelf);
        }

        [Fact]
        public void TheFilmsInfoFillsTheIntroductionAndTheNextTilesAndAPickPlaysIt()
        {
            Play(Film101);
            RecommandContainer tiles = Info.recommandContainer;
            Assert.True(Until(() => tiles.gameObject.activeInHierarchy));
            // The introduction names the uploader, the bar names the next film, and the lower tile
            // shows another recommendation.
            Assert.Equal("光影工作室", TextAt(Films3D + "/recommandContainer/introduceItem/anchorName"));
            Assert.Equal("<color=#A3A3A3>下一部:</color><color=#DEDEDE>城市夜行</color>", Info.videoNameText.text);
            Assert.Equal("山谷回声", TextAt(Films3D + "/recommandContainer/recommandDown/videoText"));

            string down = Films3D + "/recommandContainer/recommandDown/videoImage";
            // Entering the tile's image shows its play button, which the gaze then fills.
            Do("enter " + down);
            Gaze(down + "/PlayBtn");
            Assert.Equal("103", Video.videoVO.id);
            Assert.True(Until(() => Video.currentVideoUrl.EndsWith("/video/103_hd.mp4")));
        }

        [Fact]
        public void CollectAndCancelGoToTheServerAndItsListSetsTheButton()
        {
            AndroidJavaObject.HostAnswers["isLogin"] = LoggedIn;
            Play(Film101);
            string buttons = Films3D + "/isThreeDLocal/collectContainer/";
            Gaze(buttons + "collect");
            // The button swaps at once; the server's list is waited for separately.
            Assert.True(On(Info.cancelCollect));
            Assert.True(Until(() => Collected("101")));

            // Playing the same film again must read the collected state back from the server.
            Play(Film101);
            Assert.True(Until(() => On(Info.cancelCollect)));
            Run(1f);
            // Cancelling swaps the button back and removes 101 from the list.
            Gaze(buttons + "cancelCollect");
            Assert.True(On(Info.collect));
            Assert.True(Until(() => !Collected("101")));
        }

        [Fact]
        public void DownloadCallsTheHostAndItsStateSetsTheIcon()
        {
            AndroidJavaObject.HostAnswers["isLogin"] = LoggedIn;
            Play(Film101);
            // A logged-in user's film triggers a download check with the host.
            Assert.Contains("[host] UnityCheckDownload(101)", Log);
            // Download state 3 shows the cancel icon and -1 shows the download icon.
            Do("send VELTATIAManager SendDownloadState 3");
            Assert.True(On(Info.canceldownload));
            Do("send VELTATIAManager SendDownloadState -1");
            Assert.True(On(Info.download));

            // On mobile data the download waits for the confirm notice.
            Do("send VELTATIAManager SendNetWorkStatus 1");
            Gaze(Films3D + "/isThreeDLocal/downloadContainer/download");
            Assert.True(Notice.downloadNotice.activeInHierarchy);
            Assert.DoesNotContain("[host] UnityDownload(", Log);
            Gaze("PanelManager/NoticePanel/vrNoticeContainer/downloadNotice/downloadConfirm");
            // The confirm passes the id, the name, the server's cover image and two flags to the
            // host.
            Assert.Contains("[host] UnityDownload(101, 深海迷踪, " + server.BaseUrl + "/img/m101_cross.png, 1, 0)", Log);
            Assert.True(On(Info.canceldownload));
        }

        [Fact]
        public void MobileDataPausesUntilGoOnWifiRestartsAndNoNetworkShowsTheNotice()
        {
            Play(Film101);
            Do("send VELTATIAManager SendNetWorkStatus 1");
            Assert.True(Until(() => Notice.notice.activeInHierarchy));
            Run(0.1f);
            Assert.Equal("您当前的网络为 2/3/4G", Notice.noticeTxt.text);
            // In VR the notice appears in the VR container; the 2D notice's group stays at alpha
            // 0.
            Assert.Equal(0f, Notice.twoDNotice.GetComponentInParent<CanvasGroup>().alpha);
            Assert.False(Video.isPlaying);

            Gaze("PanelManager/NoticePanel/vrNoticeContainer/notice/goonBtn");
            // Go on stores key_sp_enable_4g_play as true and resumes the film.
            Assert.Contains("[host] UnityPutBooleanVeltatiaSp(key_sp_enable_4g_play, true)", Log);
            Assert.True(Video.isPlaying);
            Assert.False(Notice.notice.activeInHierarchy);

            int loads = Count("[player] Load");
            Do("send VELTATIAManager SendNetWorkStatus 2");
            // Wi-Fi reloads the film exactly once and stores the 4G setting as false.
            Assert.True(Until(() => Count("[player] Load") == loads + 1));
            Assert.Contains("[host] UnityPutBooleanVeltatiaSp(key_sp_enable_4g_play, false)", Log);

            Do("send VELTATIAManager SendNetWorkStatus 0");
            Run(1.5f);
            // No network shows its notice later than 1.5 s.
            Assert.False(Notice.networkAbnormal.gameObject.activeSelf);
            Assert.True(Until(() => Notice.networkAbnormal.gameObject.activeSelf));
        }

        [Fact]
        public void WithAdsOnThePreRollWaitsThreeSecondsAndTheSceneSlotsShow()
        {
            // Host answers that turn the ads on.
            AndroidJavaObject.HostAnswers["UnityGetBooleanSp"] = "true";
            AndroidJavaObject.HostAnswers["UnityGetViveAD"] = "7";
            // Play does not wait, because the pre-roll holds the film back.
            Play(Film101, false);
            ADManager ads = SingletonManager<ADManager>.Instance;
            Assert.True(ads.PlayerAD.activeInHierarchy && ads.AD_PlayerFront3D.activeSelf);
            Assert.True(ads.AD_PlayerSceneLeft.activeInHierarchy && ads.AD_PlayerSceneBack.activeInHierarchy);
            Run(2.5f);
            // After 2.5 s the film has still not been requested.
            Assert.DoesNotContain("startPlayMovie?id=101", Log);
            Assert.True(Until(() => Video.isVideoReady));
            Assert.False(ads.PlayerAD.activeSelf);
            Assert.Contains("startPlayMovie?id=101", Log);
        }

        #endregion

        #region rules

        [Fact]
        public void ChangeStateExitsTheOldStateBeforeEnteringTheNew()
        {
            Play(Film101);
            // Entering Volume opens its container and hides its show button; moving to Scale must
            // first undo both.
            SelectInfobarLayer.Instance.ChangeState(SelectEnum.Volume);
            Assert.True(Info.VolumeContainer.activeSelf);
            Assert.False(Info.showVolumeBtn.gameObject.activeSelf);
            SelectInfobarLayer.Instance.ChangeState(SelectEnum.Scale);
            Assert.False(Info.VolumeContainer.activeSelf);
            Assert.True(Info.showVolumeBtn.gameObject.activeSelf);
            Assert.True(Info.ScaleContainer.activeSelf);

            // Show swaps the show button for the hide button; Hide removes the hide button and the
            // bar.
            DisplayInfobarLayer.Instance.ChangeState(DisplayEnum.Show);
            Assert.True(Info.hideInfobarBtn.gameObject.activeSelf && !Info.showInfobarBtn.gameObject.activeSelf);
            DisplayInfobarLayer.Instance.ChangeState(DisplayEnum.Hide);
            Assert.False(Info.hideInfobarBtn.gameObject.activeSelf || Info.InfobarContainer.activeSelf);

            // The Up state's exit stops the host's one-second volume steps.
            VolumeChangeInfobarLayer.Instance.ChangeState(VolumeChangeEnum.Up);
            Run(1.5f);
            VolumeChangeInfobarLayer.Instance.ChangeState(VolumeChangeEnum.Normal);
            int steps = Count("[host] UnityVolumeUp()");
            Run(2f);
            // 1.5 s in Up gives exactly two volume steps, and no step comes after Normal.
            Assert.Equal(2, steps);
            Assert.Equal(steps, Count("[host] UnityVolumeUp()"));
        }

        [Fact]
        public void PlayerEventsMoveTheBarThroughNotreadyLoadingPlayingPauseAndEnd()
        {
            // The host reports a 6000 ms film, so the total time reads 00:06 and the end comes
            // soon.
            AndroidJavaObject.HostAnswers["videoDuration"] = "6000";
            // Not waiting lets the checks see the Notready state and the loading image before
            // playback.
            Play(Film101, false);
            Assert.Equal(VideoPlayerInfobarEnum.Notready, PlayerState);
            Assert.False(Info.pauseBtn.GetComponent<ImmersionButton>().Enable);
            Assert.True(VP.ThreeDLoadingImg.enabled);
            Assert.Equal("00:00", Info.totalTimeText.text);

            Assert.True(Until(() => PlayerState == VideoPlayerInfobarEnum.Playing));
            Assert.True(Info.pauseBtn.GetComponent<ImmersionButton>().Enable);
            Assert.False(VP.ThreeDLoadingImg.enabled);
            Assert.Equal("00:06", Info.totalTimeText.text);

            // A stall: the player's buffering event, then playing again.
            Video.currentPlayer.OnBuffering();
            Assert.Equal(VideoPlayerInfobarEnum.Loading, PlayerState);
            Assert.True(VP.ThreeDLoadingImg.enabled);
            // Half a second after the buffering event the state is Playing again.
            Run(0.5f);
            Assert.Equal(VideoPlayerInfobarEnum.Playing, PlayerState);

            Assert.True(Until(() => PlayerState == VideoPlayerInfobarEnum.End));
            Assert.True(On(Info.playAgainBtn));
            // The bar is shown at the end, and hiding it is refused there.
            Gaze(Bar + "/panoBtnTrigger/hideInfobarBtn");
            Assert.True(Info.InfobarContainer.activeSelf);
            Gaze(BarBG + "/playAgainBtn");
            // Play again requests the film a second time.
            Assert.Equal(2, Count("startPlayMovie?id=101"));
            Assert.True(Until(() => PlayerState == VideoPlayerInfobarEnum.Playing));
        }

        [Fact]
        public void LockMovesTheScreenOntoTheHeadAndUnlockPutsItBack()
        {
            Play(Film101);
            Gaze(Show);
            Gaze(BarBG + "/lockInfobarBtn");
            Assert.Equal(DisplayEnum.Lock, DisplayInfobarLayer.Instance.GetState());
            // Lock moves the screen under the head, sets the skybox exposure to 0 and closes the
            // bar.
            Assert.Same(GameObject.Find("GvrMain/Head").transform, VP.threeDPlayer.transform.parent);
            Material sky = SingletonManager<VeltaTiaResourceManager>.Instance.skyboxPlayer;
            Assert.Equal(0f, sky.GetFloat("_Exposure"));
            Assert.False(Info.InfobarContainer.activeSelf);

            // The unlock button lives under the head's canvas while locked.
            Gaze("GvrMain/Head/HeadCanvas/VideoPanel/VideoInfobarPanel/unlockBtnTrigger/unlockInfobarBtn");
            Assert.Equal(DisplayEnum.Show, DisplayInfobarLayer.Instance.GetState());
            // Unlock puts the screen back in its container and restores an exposure of 1.
            Assert.Same(VP.playerContainer.transform, VP.threeDPlayer.transform.parent);
            Assert.Equal(1f, sky.GetFloat("_Exposure"));
        }

        [Fact]
        public void LoggedOutCollectAndDownloadOnlyShowTheLoginReminder()
        {
            Play(Film101);
            Gaze(Films3D + "/isThreeDLocal/collectContainer/collect");
            // A logged-out collect shows the lock panel's login reminder and leaves the collect
            // button as it was.
            Assert.True(Panels.GetPanel<LockPanel>(PanelType.LockPanel).needLoginObj.activeSelf);
            Assert.True(On(Info.collect));
            Gaze(Films3D + "/isThreeDLocal/downloadContainer/download");
            // Neither collect nor download reaches the server or the host, and no download check
            // is made at play.
            Assert.DoesNotContain("Collection?", Log);
            Assert.DoesNotContain("[host] UnityDownload(", Log);
            Assert.DoesNotContain("[host] UnityCheckDownload(", Log);
        }

        [Fact]
        public void WithoutAnOriginalTypeOrCommentsQualityDoesNothingAndNothingFloats()
        {
            Play(Film205);
            // Without an original type, the quality layer is Disable and the quality button opens
            // nothing.
            Assert.Equal(QualityEnablelEnum.Disable, QualityEnableInfobarLayer.Instance.GetState());
            Gaze("showInfobarBtn");
            Gaze("showQualityBtn");
            Assert.False(Info.QualityContainer.activeSelf);
            Assert.Equal(SelectEnum.Normal, SelectInfobarLayer.Instance.GetState());
            // The server's barrage list is empty, so nothing floats in six seconds.
            Assert.Contains("\"body\":{\"list\":[]}", Log);
            Run(6f);
            Assert.Empty(Barrage());
        }

        [Fact]
        public void ALocalFilmHasTheModePickerButNoInfoAndMobileDataDoesNotPauseIt()
        {
            Start();
            Do("send VELTATIAManager SendMoviePlayURL " + LocalFilm);
            Assert.True(Until(() => Video.isVideoReady));
            // A local film shows the mode picker and neither loads nor requests the film's info.
            Assert.True(Info.showModeBtn.gameObject.activeSelf);
            Assert.False(Info.threeDRecommandContainer.activeSelf);
            Assert.DoesNotContain("getMovieInfo", Log);

            Do("send VELTATIAManager SendNetWorkStatus 1");
            // Mobile data does not pause a local film and shows no notice.
            Run(1.5f);
            Assert.True(Video.isPlaying);
            Assert.False(Notice.notice.activeInHierarchy);
        }

        [Fact]
        public void AFilmsOwnFrameSetsWhatEachEyeSeesAndTheDefaultRatioKeepsItsShape()
        {
            // A 180° down-up film (is3D -3): the left eye takes the lower half, the right the upper.
            Play(Film("205", "冰川之上", "-3", "1", "1"));
            // The film's frame sets the half down-up mode; the flags read _isUp then _isDown for
            // the left material, then for the right.
            Assert.Equal(VideoPlayModeEnum._HalfDownUp, VP.currentVideoMode);
            Material left = VP.leftHalfRender.material, right = VP.rightHalfRender.material;
            Assert.Equal("0 1 1 0", left.GetInt("_isUp") + " " + left.GetInt("_isDown") + " " + right.GetInt("_isUp") + " " + right.GetInt("_isDown"));

            // A 4:3 frame under the default ratio stays 4:3 inside 960 x 540 (times the scale 1.3).
            Do("host videoWidth 1440");
            Do("host videoHeight 1080");
            Play(Film101);
            Gaze(Show);
            Gaze(BarBG + "/showRatioBtn");
            Gaze(Box + "/RatioContainer/ratioTrigger/ratioOriginalBtn");
            Assert.Equal(new Vector2(720 * 1.3f, 540 * 1.3f), VP.leftVideoImgRectTransform.sizeDelta);
        }

        #endregion

        #region helpers

        /// <summary>
        /// Looked up on every use, so each test sees the panel of its own scene.
        /// </summary>
        static VideoInfobarPanel Info { get { return Panel<VideoInfobarPanel>(PanelType.VideoInfobarPanel); } }

        static VideoPanel VP { get { return Panel<VideoPanel>(PanelType.VideoPanel); } }

        static VideoPlayerInfobarEnum PlayerState { get { return VideoPlayerInfobarLayer.Instance.GetState(); } }

        /// <summary>
        /// A control counts as on when it is active in the hierarchy.
        /// </summary>
        static bool On(Component c) { return c.gameObject.activeInHierarchy; }

        void Start()
        {
            Boot();
            Do("send VELTATIAManager SendScreenOrientation 0");
            MainPagePanel main = Panel<MainPagePanel>(PanelType.MainPgePanel);
            // Waits until the first main page item shows a film name, so the scene has its data
            // before a film is sent.
            Assert.True(Until(() => main.selectItems[0].movieName.text.Length > 0));
        }

        // The host sends a film (after entering Unity); waits until it plays.
        void Play(string film, bool wait = true)
        {
            // The scene is started once, the first time a film is sent.
            if (!Log.Contains("Enter Unity"))
            {
                Start();
            }
            // Only a Ready counted after this point ends the wait.
            int loads = Count("[player] Ready");
            Do("send VELTATIAManager SendMovieMessage " + film);
            if (wait)
            {
                Assert.True(Until(() => Count("[player] Ready") > loads && Video.isVideoReady
                    && PlayerState == VideoPlayerInfobarEnum.Playing), Log);
                // 0.2 s of playback before the test goes on.
                Run(0.2f);
            }
        }

        // The gaze rests on a trigger until it has filled (one second).
        void Gaze(string path)
        {
            Do("enter " + path);
            // The enter command logs "is not active" for an inactive target, which fails here.
            Assert.DoesNotContain(path + " is not active", Log);
            Run(1.2f);
        }

        /// <summary>
        /// Builds the host's film message without url or shouldAutorotate.
        /// </summary>
        static string Film(string id, string name, string is3D, string isOver, string is180)
        {
            return "{\"id\":\"" + id + "\",\"videoName\":\"" + name + "\",\"is3D\":\"" + is3D + "\",\"isOver\":\"" + isOver + "\",\"is180\":\"" + is180 + "\"}";
        }

        /// <summary>
        /// GameObject.Find finds only active objects, so a missing or hidden path throws on
        /// GetComponent.
        /// </summary>
        static string TextAt(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

        /// <summary>
        /// Reads the text of every barrage item under the canvas, including items under a canvas
        /// faded to alpha 0.
        /// </summary>
        static string[] Barrage()
        {
            return Info.barrageCanvas.GetComponentsInChildren<VideoBarrageItem>().Select(item => item.GetComponentInChildren<Text>().text).ToArray();
        }

        bool Collected(string id)
        {
            // Matches the film's id in the JSON of user 10001's collection list.
            return Get("getCollectionList?userid=10001&sessid=s10001").Contains("\"id\":\"" + id + "\"");
        }

        #endregion
    }
}
