/*
 * Drives the portrait hand panel through whole jobs: the host's messages go in through Send, the
 * panel's controls are pressed with Unity pointer events or text commands, and each check reads
 * the player, the state layers or the log the scene records. The constructor boots the scene and
 * keeps the hand and notice panels for every test. Each film starts through Play, which returns
 * only once the player reports a new Ready and the info bar layer says Playing, so later checks do
 * not race the load. Advances samples the player clock over a quarter second, and Shown requires
 * every CanvasGroup above a control to be visible and open to touches. Pointer, Click and Tap send
 * their events and then step one frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace VeltaTia.Tests
{
    /// <summary>
    /// The hand (portrait) mode's jobs as the start runs them: the start's scene, the host's messages
    /// to VELTATIAManager, pointer events on the hand panel's buttons, the content server replacement
    /// in-process; the start's commands for the seek slider and the drag.
    /// </summary>
    public class HandJobsTests : JobScene
    {
        /// <summary>
        /// Streamed film 205, with is3D 0, is180 1 and isOver 1; the tests expect its load from
        /// /video/205_hd.mp4 and use it wherever the film must come from the network.
        /// </summary>
        const string Glacier = "{\"id\":\"205\",\"videoName\":\"冰川之上\",\"is3D\":\"0\",\"is180\":\"1\",\"isOver\":\"1\",\"shouldAutorotate\":\"0\"}";
        /// <summary>
        /// Streamed 3D film 101; its original quality loads /video/101_original.mp4, and at the
        /// film's end its more-video list holds three entries.
        /// </summary>
        const string DeepSea = "{\"id\":\"101\",\"videoName\":\"深海迷踪\",\"is3D\":\"1\",\"is180\":\"0\",\"isOver\":\"0\",\"shouldAutorotate\":\"0\"}";
        /// <summary>
        /// A cached copy of 205 with a file url and no id; sent through
        /// SendHandPanoLocalMovieMessage, it loads the file directly and never asks the server for
        /// startPlayMovie.
        /// </summary>
        const string LocalGlacier = "{\"videoName\":\"冰川之上\",\"url\":\"file:///sdcard/VeltaTia/205.mp4\",\"is3D\":\"0\",\"isOver\":\"1\",\"source\":\"1\",\"is180\":\"1\",\"shouldAutorotate\":\"0\"}";
        /// <summary>
        /// Login answer for user 5001; put under HostAnswers["isLogin"], it lets barrage, follow
        /// and reward proceed, and the server requests then carry userid=5001&amp;sessid=s5001.
        /// </summary>
        static readonly string LoggedIn = LoginAnswer("5001");

        readonly HandPanel hand;
        readonly NoticePanel notice;

        public HandJobsTests()
        {
            // Boot runs first so that the panel lookups below find the booted scene's panels.
            Boot();
            hand = Panel<HandPanel>(PanelType.HandPanel);
            notice = Panel<NoticePanel>(PanelType.NoticePanel);
        }

        public override void Dispose()
        {
            // Engine.SetTouches is called with no touches before the base class disposes.
            Engine.SetTouches();
            base.Dispose();
        }

        #region Jobs

        [Fact]
        public void HandMessagePlaysTheFilmInPortraitAndDraggingTurnsTheView()
        {
            Play("SendHandPanoMovieMessage", Glacier);

            Assert.True(hand.gameObject.activeInHierarchy);
            Assert.False(GvrViewer.Instance.VRModeEnabled);
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
            Assert.Contains("startPlayMovie?id=205", Log);
            Assert.Contains("[player] Load " + server.BaseUrl + "/video/205_hd.mp4", Log);

            // Lets 0.6 s of playback pass before the drag is sent.
            Run(0.6f);
            // Drags from (100, 300) to (140, 300): 40 pixels to the right and none vertically.
            Do("drag 100 300 140 300");
            Run(0.2f);
            // 40 pixels to the right turn the pano 10 degrees (0.25 a pixel), and the screen says so.
            Assert.True(Quaternion.AngleAxis(10, Vector3.up) == hand.panoDeviation.localRotation);
            // The show command writes the object's line to the log, including its rotation as
            // "turned x y z".
            Do("show " + PathOf(hand.panoDeviation));
            Assert.Contains("panoDeviation  (turned 0 10 0)", Log);
        }

        [Fact]
        public void HandControlsActAndReportTheirStatistics()
        {
            Play("SendHandPanoMovieMessage", DeepSea);
            // A streamed film's pause reports twice: the Baidu statistic with its label, and the
            // Umeng one with [state, operation] pairs whose state is "在线".
            Click(hand.pause);
            Assert.Contains("[host] UnityBaiduStatisticsHand(手持暂停)", Log);
            Assert.Contains("[host] UnityUmengStatistics(PanPlayer, [state, operation], [在线, 暂停])", Log);
            // Pausing must stop the clock; Advances compares positions a quarter second apart.
            Assert.False(Advances());
            Click(hand.play);
            Assert.True(Advances());

            // Seek: while pressed, the time under the bar previews the touched point; the finger
            // dragged on and lifted seeks to where it lifts.
            Do("down " + PathOf(hand.inputSlider) + " 0.4");
            Run(0.1f);
            // The preview at 0.4 reads 00:48 and the seek at 0.5 is 60000 ms, so the film lasts
            // 120 s: 0.4 × 120 s = 48 s.
            Assert.Equal("00:48", hand.currentTime.text);
            Do("up " + PathOf(hand.inputSlider) + " 0.5");
            Assert.Contains("[player] Seek 0.5 (60000 ms)", Log);
            Assert.Contains("[在线, 拖动时间轴]", Log);

            Click(hand.quality);
            Assert.True(hand.qualityContainer.activeSelf);
            Click(hand.originalQuality);
            // The reload is waited for with Until rather than checked at once; picking a quality
            // also closes the quality list.
            Assert.True(Until(() => Log.Contains("[player] Load " + server.BaseUrl + "/video/101_original.mp4")));
            Assert.False(hand.qualityContainer.activeSelf);

            Click(hand.Recenter);
            Assert.Contains("[在线, 视角重定位]", Log);

            // Controls of the playing bar that must disappear while the UI is hidden and reappear
            // afterwards.
            Component[] bar = { hand.pause, hand.share, hand.followBtn, hand.moreVideo };
            // The hide and show buttons are pressed with pointer down and up events, not with a
            // click.
            Tap(hand.hideUIBtn);
            // Gives the hide 0.3 s to take effect before the state, the back button's raycasts and
            // the bar are checked.
            Run(0.3f);
            Assert.Equal(HandPanelStateEnum.HideUI, HandPanelLayer.Instance.GetState());
            Assert.False(hand.back.GetComponent<CanvasGroup>().blocksRaycasts);
            // Passes only if Shown is false for every control in the bar.
            Assert.DoesNotContain(bar, Shown);
            Tap(hand.showUIBtn);
            Run(0.3f);
            Assert.Equal(HandPanelStateEnum.PlayVideo, HandPanelLayer.Instance.GetState());
            Assert.All(bar, control => Assert.True(Shown(control)));

            // Back reports its statistic, asks the host to leave Unity and turns the hand panel
            // off.
            Click(hand.back);
            Assert.Contains("[在线, 返回]", Log);
            Assert.Contains("[host] exitUnity()", Log);
            Assert.False(hand.gameObject.activeInHierarchy);
        }

        [Fact]
        public void WrittenBarrageIsSentAndFloats()
        {
            AndroidJavaObject.HostAnswers["isLogin"] = LoggedIn;
            Play("SendHandPanoMovieMessage", Glacier);

            // Opening the writer calls the host, shows the input background and pauses the film.
            Click(hand.writeBarrage);
            Assert.Contains("[host] UnityWriteBarrage()", Log);
            Assert.True(hand.barrageInputBG.gameObject.activeSelf);
            Assert.False(Advances());
            // A tap on the input field asks the host for its soft keyboard.
            Tap(hand.inputField.gameObject);
            Assert.Contains("[host] UnityShowSoftKeyboard()", Log);

            Send("KeyboardValueChange", "好看😀的冰川");
            // The emoji in the typed value is dropped; the other characters are kept in order.
            Assert.Equal("好看的冰川", hand.barrageInputText.text);
            Send("KeyboardConfirm", "");
            // The send is waited for with Until; the statistic appears in the log only after it.
            Assert.True(Until(() => Log.Contains("[host] UnitySendDanMuStatistics(false, 5)")));
            Assert.Contains("SetBarrage?id=205", Log);
            Assert.Contains("&userid=5001&sessid=s5001", Log);
            // The sent text must float as a Text somewhere under the barrage container.
            Assert.Contains("好看的冰川", hand.BarrageContainer.GetComponentsInChildren<Text>().Select(t => t.text));
            // After sending, the writer is back in Normal and the film plays again.
            Assert.Equal(HandWriteBarrageEnum.Normal, HandWriteBarrageLayer.Instance.GetState());
            Assert.True(Advances());
        }

        [Fact]
        public void VrButtonContinuesTheFilmAndEscapeReturnsToHandMode()
        {
            Play("SendHandPanoMovieMessage", Glacier);
            VideoPanel video = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
            // Stops are counted before the mode switch so that the round trip can be shown to stop
            // nothing.
            int stops = Count("[player] Stop");

            // The VR button moves the same film to the video panel and sets the hand VR layer to
            // VR.
            Click(hand.VRbtn);
            Assert.True(video.gameObject.activeInHierarchy);
            Assert.False(hand.gameObject.activeInHierarchy);
            Assert.Equal(HandVREnum.VR, HandVRLayer.Instance.GetState());

            Engine.PressKey(KeyCode.Escape);
            // Escape returns to hand mode; 0.7 s passes before the panels are checked.
            Run(0.7f);
            Assert.True(hand.gameObject.activeInHierarchy);
            Assert.False(video.gameObject.activeInHierarchy);
            Assert.Equal(HandVREnum.Hand, HandVRLayer.Instance.GetState());
            // Leaving VR must neither exit Unity nor stop the player, and the film must still
            // advance.
            Assert.DoesNotContain("exitUnity", Log);
            Assert.Equal(stops, Count("[player] Stop"));
            Assert.True(Advances());
        }

        [Fact]
        public void MoreVideoListsTheRecommendationsAndATapPlaysOne()
        {
            Play("SendHandPanoMovieMessage", Glacier);

            Click(hand.moreVideo);
            // The list is filled from the server asynchronously; film 205 has two recommendations.
            Assert.True(Until(() => hand.moreVideoContainer.moreVideoItemList.Count == 2));
            Assert.Equal(new[] { "草原日出", "古城雨巷" }, hand.moreVideoContainer.moreVideoItemList
                .Select(item => item.GetComponentsInChildren<Text>().First(t => t.name == "videoName").text));

            // The list items are GameObjects, so they get the click through Pointer rather than
            // Click.
            Pointer(hand.moreVideoContainer.moreVideoItemList[0], ExecuteEvents.pointerClickHandler);
            Assert.Contains("startPlayMovie?id=206", Log);
            // The picked item becomes the current film, and the panel stays in its PlayVideo
            // state.
            Assert.Equal("206", SingletonManager<VideoManager>.Instance.videoVO.id);
            Assert.Equal(HandPanelStateEnum.PlayVideo, HandPanelLayer.Instance.GetState());
        }

        [Fact]
        public void UploaderCardFollowsRewardsOpensThePageAndShares()
        {
            AndroidJavaObject.HostAnswers["isLogin"] = LoggedIn;
            // The reward setting is sent before the film so that the reward button is already
            // shown once it plays.
            Send("isShowRewardWhenEndPlaying", "1");
            Play("SendHandPanoMovieMessage", Glacier);
            // Waits until the uploader's follow state has arrived as NotFollow and "未关注" is in the
            // log.
            Assert.True(Until(() => HandFollowLayer.Instance.GetState() == HandFollowEnum.NotFollow && Log.Contains("未关注")));
            Assert.Equal("光影工作室", hand.handFollowContainer.anchorName.text);
            Assert.True(hand.reward.gameObject.activeSelf);

            Click(hand.followBtn);
            // A follow sends FollowAnchor with the user and anchor 9001, shows the success notice
            // and sets Followed.
            Assert.True(Until(() => notice.twoDFollowSuccess.gameObject.activeSelf));
            Assert.Contains("FollowAnchor?userid=5001&anchorid=9001", Log);
            Assert.Equal(HandFollowEnum.Followed, HandFollowLayer.Instance.GetState());

            Click(hand.reward);
            // The reward passes the anchor id, the anchor's image from the server and the film id
            // to the host.
            Assert.Contains("[host] UnityVideoReward(9001, " + server.BaseUrl + "/img/anchor9001.png, 205)", Log);
            // headImg is a child of the follow card, reached by a click command on its path.
            Do("click " + PathOf(hand.handFollowContainer) + "/headImg");
            Assert.Contains("[host] UnityNavToUpmaster(9001)", Log);
            Click(hand.share);
            Assert.Contains("[host] UnityShareVideo(205, " + server.BaseUrl + "/img/m205_cross.png", Log);
        }

        [Fact]
        public void MobileDataPausesTheOnlineFilmGoOnResumesAndBackLeaves()
        {
            Play("SendHandPanoMovieMessage", Glacier);

            // Status 1 pauses a streamed film behind the mobile data notice, which is checked
            // after 1.1 s.
            Send("SendNetWorkStatus", "1");
            Run(1.1f);
            Assert.True(notice.twoDNotice.activeInHierarchy);
            Assert.False(Advances());
            Click(notice.twoDGoon);
            Assert.False(notice.twoDNotice.activeInHierarchy);
            Assert.True(Advances());

            // Status -1 brings up the network-abnormal notice after the same wait.
            Send("SendNetWorkStatus", "-1");
            Run(1.1f);
            Assert.True(notice.twoDNetworkAbnormal.gameObject.activeSelf);

            Send("SendNetWorkStatus", "1");
            Run(1.1f);
            // Back on the mobile data notice leaves Unity.
            Click(notice.twoDBack);
            Assert.Contains("[host] exitUnity()", Log);
        }

        #endregion

        #region Rules

        /// <summary>
        /// The hand statistics and controls follow where the film comes from (HandIslocalLayer,
        /// joined in VideoManager.HandRequestPlay): a cached film gets the "缓存" variants, no quality,
        /// no barrage switch, no follow, avatar or more-video; a streamed one the "在线" variants.
        /// </summary>
        [Fact]
        public void HandStatisticsAndControlsFollowTheFilmsSource()
        {
            // A cached film loads its file url and skips startPlayMovie; its source layer is set
            // to Local.
            Play("SendHandPanoLocalMovieMessage", LocalGlacier);
            Assert.Contains("[player] Load file:///sdcard/VeltaTia/205.mp4", Log);
            Assert.DoesNotContain("startPlayMovie", Log);
            Assert.Equal(HandIslocalEnum.Local, HandIslocalLayer.Instance.GetState());
            Assert.False(hand.quality.gameObject.activeSelf);
            Assert.False(hand.showBarrage.interactable);
            Assert.False(Shown(hand.followBtn) || Shown(hand.headImg) || Shown(hand.moreVideo));
            // A hidden follow button must refuse the pointer; the command logs that refusal.
            Do("click " + PathOf(hand.followBtn));
            Assert.Contains("does not take the pointer", Log);
            Click(hand.pause);
            Assert.Contains("[缓存, 暂停]", Log);

            // A streamed film straight after a cached one switches every control back and uses the
            // "在线" variants.
            Play("SendHandPanoMovieMessage", Glacier);
            Assert.Equal(HandIslocalEnum.Network, HandIslocalLayer.Instance.GetState());
            Assert.True(hand.quality.gameObject.activeSelf);
            Assert.True(hand.showBarrage.interactable);
            Assert.True(Shown(hand.followBtn) && Shown(hand.headImg) && Shown(hand.moreVideo));
            Click(hand.pause);
            Assert.Contains("[在线, 暂停]", Log);
        }

        /// <summary>
        /// A seek released just before the panel is left never ends its half-second delay (the
        /// panel's object is turned off): back in hand mode, the time goes on and a drag turns.
        /// </summary>
        [Fact]
        public void ASeekReleasedBeforeLeavingTheHandPanelDoesNotOutliveIt()
        {
            Play("SendHandPanoMovieMessage", Glacier);
            Do("down " + PathOf(hand.inputSlider) + " 0.25");
            // The seek is released and the panel left at once, so the seek's delay is still
            // running.
            Do("up " + PathOf(hand.inputSlider) + " 0.25");
            Click(hand.VRbtn);
            Engine.PressKey(KeyCode.Escape);
            Run(0.7f);
            string shown = hand.currentTime.text;
            Run(1.1f);
            // The displayed time changing over 1.1 s shows that the clock runs again after the
            // round trip.
            Assert.NotEqual(shown, hand.currentTime.text);
            Do("drag 100 300 140 300");
            Run(0.2f);
            Assert.True(Quaternion.AngleAxis(10, Vector3.up) == hand.panoDeviation.localRotation);
        }

        [Fact]
        public void LoggedOutUserIsSentToTheHostsLogin()
        {
            // No login answer is set, so the user counts as logged out.
            Send("isShowRewardWhenEndPlaying", "1");
            Play("SendHandPanoMovieMessage", Glacier);
            Assert.True(Until(() => hand.reward.gameObject.activeSelf));

            Click(hand.writeBarrage);
            Click(hand.followBtn);
            Click(hand.reward);
            // Each of the three controls sends the host to its login view exactly once, and none
            // does its own work.
            Assert.Equal(3, Count("[host] UnityShowLoginView()"));
            Assert.DoesNotContain("UnityWriteBarrage", Log);
            Assert.DoesNotContain("FollowAnchor", Log);
            Assert.DoesNotContain("UnityVideoReward", Log);
            Assert.NotEqual(HandWriteBarrageEnum.Write, HandWriteBarrageLayer.Instance.GetState());
        }

        [Fact]
        public void ConfirmingTheUntouchedHintOrCancellingSendsNothing()
        {
            AndroidJavaObject.HostAnswers["isLogin"] = LoggedIn;
            Play("SendHandPanoMovieMessage", Glacier);

            Click(hand.writeBarrage);
            // Confirming with nothing typed returns the writer to Normal.
            Send("KeyboardConfirm", "");
            Assert.Equal(HandWriteBarrageEnum.Normal, HandWriteBarrageLayer.Instance.GetState());
            Click(hand.writeBarrage);
            Send("KeyboardValueChange", "abc");
            // Cancelling after typing also returns to Normal and closes the input background.
            Send("KeyboardCancel", "");
            Assert.Equal(HandWriteBarrageEnum.Normal, HandWriteBarrageLayer.Instance.GetState());
            Assert.False(hand.barrageInputBG.gameObject.activeSelf);
            // Half a second is allowed for any request to show up before the log is checked for
            // SetBarrage.
            Run(0.5f);
            Assert.DoesNotContain("SetBarrage", Log);
            Assert.True(Advances());
        }

        [Fact]
        public void FilmEndOpensTheMoreVideoListOnlyForAStreamedFilm()
        {
            // The host reports a 1500 ms film, so 2 s of running passes its end.
            AndroidJavaObject.HostAnswers["videoDuration"] = "1500";
            Play("SendHandPanoLocalMovieMessage", LocalGlacier);
            Run(2f);
            Assert.Equal(VideoPlayerInfobarEnum.End, VideoPlayerInfobarLayer.Instance.GetState());
            // A cached film ends without opening the more-video list.
            Assert.Equal(HandPanelStateEnum.PlayVideo, HandPanelLayer.Instance.GetState());

            // Another film than the more-video job's: the list state keeps the last film's list.
            Play("SendHandPanoMovieMessage", DeepSea);
            Run(2f);
            Assert.Equal(HandPanelStateEnum.MoreVideo, HandPanelLayer.Instance.GetState());
            // The list is filled asynchronously; film 101 has three recommendations.
            Assert.True(Until(() => hand.moreVideoContainer.moreVideoItemList.Count == 3));
        }

        [Fact]
        public void RewardNeedsTheHostsYesAndAFailedFollowShowsItsNotice()
        {
            AndroidJavaObject.HostAnswers["isLogin"] = LoggedIn;
            // With the reward setting "0", the reward button stays hidden even for a logged-in
            // user.
            Send("isShowRewardWhenEndPlaying", "0");
            Play("SendHandPanoMovieMessage", Glacier);
            Assert.True(Until(() => Log.Contains("未关注")));
            Assert.False(hand.reward.gameObject.activeSelf);

            // The server is stopped so that the follow request fails, which must show the failure
            // notice and not the success one.
            server.Stop();
            Click(hand.followBtn);
            Assert.True(Until(() => notice.twoDFollowFail.gameObject.activeSelf));
            Assert.False(notice.twoDFollowSuccess.gameObject.activeSelf);
        }

        [Fact]
        public void MobileDataLeavesACachedFilmPlaying()
        {
            Play("SendHandPanoLocalMovieMessage", LocalGlacier);
            // Mobile data does not interrupt a cached film: no notice, and the clock still
            // advances.
            Send("SendNetWorkStatus", "1");
            Run(1.1f);
            Assert.False(notice.twoDNotice.activeInHierarchy);
            Assert.True(Advances());
        }

        [Fact]
        public void NoNetworkNoticeWaitsASecondAndABriefDropShowsNone()
        {
            Play("SendHandPanoMovieMessage", Glacier);
            // Status 0 followed by 2 within 0.2 s leaves no notice even after 2.5 s.
            Send("SendNetWorkStatus", "0");
            Run(0.2f);
            Send("SendNetWorkStatus", "2");
            Run(2.5f);
            Assert.False(notice.twoDNetworkAbnormal.gameObject.activeSelf);

            Send("SendNetWorkStatus", "0");
            // A drop that lasts shows its notice later than 1.5 s but within 2.2 s.
            Run(1.5f);
            Assert.False(notice.twoDNetworkAbnormal.gameObject.activeSelf);
            Run(0.7f);
            Assert.True(notice.twoDNetworkAbnormal.gameObject.activeSelf);
        }

        #endregion

        #region Helpers

        /// <summary>The host's hand message; returns once the film plays (the player reported it).</summary>
        void Play(string method, string json)
        {
            // Counts the Ready lines before the send so that only a new Ready ends the wait; the
            // log is the failure message.
            int ready = Count("[player] Ready");
            Send(method, json);
            // Also requires the hand panel to be active and the info bar layer to say Playing.
            Assert.True(Until(() => Count("[player] Ready") > ready && hand.gameObject.activeInHierarchy
                && VideoPlayerInfobarLayer.Instance.GetState() == VideoPlayerInfobarEnum.Playing), Log);
        }

        /// <summary>Whether the film's position moves over a quarter second.</summary>
        bool Advances()
        {
            // Compares the player's Time before and after 0.25 s; an equal or earlier value counts
            // as not advancing.
            long before = SingletonManager<VideoManager>.Instance.currentPlayer.Time;
            Run(0.25f);
            return SingletonManager<VideoManager>.Instance.currentPlayer.Time > before;
        }

        /// <summary>
        /// Whether the control is seen and takes touches: active, and no group above it faded out or
        /// closed to touches.
        /// </summary>
        static bool Shown(Component control)
        {
            // GetComponentsInParent with true also returns groups on inactive objects; with no
            // group above, All is true and only activeInHierarchy decides.
            return control.gameObject.activeInHierarchy && control.GetComponentsInParent<CanvasGroup>(true).All(g => g.alpha > 0f && g.blocksRaycasts);
        }

        /// <summary>
        /// Fails at once on an inactive target; ExecuteHierarchy returns null when no object up the
        /// hierarchy handles the event, and that fails too.
        /// </summary>
        static void Pointer<T>(GameObject target, ExecuteEvents.EventFunction<T> handler) where T : IEventSystemHandler
        {
            Assert.True(target.activeInHierarchy, target.name + " is not active");
            Assert.NotNull(ExecuteEvents.ExecuteHierarchy(target, new PointerEventData(EventSystem.current), handler));
            // Steps one frame so that the handler's effects are visible to the next check.
            Engine.Step(FrameTime);
        }

        static void Click(Component button)
        {
            Pointer(button.gameObject, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>
        /// A press and release, for controls that answer down and up rather than click.
        /// </summary>
        static void Tap(GameObject target)
        {
            Pointer(target, ExecuteEvents.pointerDownHandler);
            Pointer(target, ExecuteEvents.pointerUpHandler);
        }

        #endregion
    }
}
