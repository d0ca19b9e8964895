/*
 * Runs whole playback jobs against the booted scene, steering it only through host-style commands
 * sent with Do, gaze rests on named scene paths, and answers stored in
 * AndroidJavaObject.HostAnswers. The constructor gives every test a logged-in user and a 20000 ms
 * film; a test may override answers before Start, which boots the scene and waits for the main
 * page. Results are read from the VideoPanel, the video module's player state and the shared Log,
 * where host calls, player loads and seeks and content-server URLs all appear. Positions are
 * fractions of the film, so a host point in milliseconds divided by videoDuration gives the
 * expected value.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using VeltaTia.App;
using Xunit;

namespace VeltaTia.Tests
{
    /// <summary>
    /// VR playback: the start's scene, its host settings (app/host.json, then a logged-in
    /// user and a 20 s film), the content server replacement in-process, and the start's own
    /// commands (host messages, gaze, keys, pause). One test per job, then the rules they rest on.
    /// </summary>
    public class PlaybackJobsTests : JobScene
    {
        /// <summary>
        /// is3D "1" with isOver "0" and is180 "0" maps to _3DLeftRight in the setMode table below.
        /// </summary>
        const string Film101 = "{\"id\":\"101\",\"videoName\":\"深海迷踪\",\"is3D\":\"1\",\"is180\":\"0\",\"isOver\":\"0\",\"shouldAutorotate\":\"0\"}";
        /// <summary>
        /// isOver "1" makes this a pano film; at its end the player moves on to film 202.
        /// </summary>
        const string Film201 = "{\"id\":\"201\",\"videoName\":\"舞台中央\",\"is3D\":\"0\",\"is180\":\"0\",\"isOver\":\"1\",\"shouldAutorotate\":\"0\"}";
        /// <summary>
        /// The first cell of the list page grid; a pick enters the cell and then gazes at its play
        /// image.
        /// </summary>
        const string Cell = "PanelManager/ListPagePanel/Page/listPageGrid/pagePrefab(Clone)#0/bgTriggerImg";

        public PlaybackJobsTests()
        {
            // Every test starts logged in as user 10001 with a 20 s film; tests may overwrite
            // either key before Start.
            Host("isLogin", LoginAnswer("10001"));
            Host("videoDuration", "20000");
        }

        #region jobs

        [Fact]
        public void NetworkPlaybackFromTheHostResumesAtTheHostSavedPoint()
        {
            Host("UnityGetMoviePosition", "5000");
            Start();
            Do("send VELTATIAManager SendMovieMessage " + Film101);

            Assert.True(Until(() => Video.isVideoReady && Video.currentPlayer.Position > 0f));
            Assert.True(Panel.gameObject.activeInHierarchy);
            Assert.EndsWith("/video/101_hd.mp4", Video.currentVideoUrl);
            // 5000 ms of a 20000 ms film gives 0.25; the upper bound leaves room for playback
            // running on while Until polls.
            Assert.InRange(Video.currentPlayer.Position, 0.25f, 0.3f);
            Assert.Equal(VideoPlayModeEnum._3DLeftRight, Panel.currentVideoMode);
            Assert.Contains("uploadPlayCount?id=101", Log);
        }

        [Fact]
        public void NetworkPlaybackWithoutNetworkShowsTheNoticeAndLoadsNothing()
        {
            Start();
            // Network status 0 is sent before the film, so the request must stop at the notice.
            Do("send VELTATIAManager SendNetWorkStatus 0");
            Do("send VELTATIAManager SendMovieMessage " + Film101);

            NoticePanel notice = SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel);
            Assert.True(Until(() => notice.networkAbnormal.gameObject.activeInHierarchy));
            // Gives any late load half a second to reach the log, so its absence below means
            // something.
            Run(0.5f);
            Assert.DoesNotContain("[player] Load", Log);
        }

        [Fact]
        public void LocalListPickGuessesThePanoLayoutAndResumesAtTheHostPoint()
        {
            // 3840 x 1920 is a 2:1 frame; the test expects that shape to yield the pano layout and
            // render mode 2 on the host.
            Host("videoWidth", "3840");
            Host("videoHeight", "1920");
            Host("UnityGetMoviePosition", "6000");
            Start();
            // Selects the first menu entry; the local list is filled by the SendLocalData message
            // that follows.
            Gaze("PanelManager/MainPagePanel/UserMenuPanel/UserDataGrid/menuPrefab(Clone)#0");
            Do("send VELTATIAManager SendLocalData {\"body\":[{\"url\":\"/sdcard/Movies/beach.mp4\",\"name\":\"海边\",\"thumbnailFile\":\"\"}]}");
            // Lets the list build its cell before the cell is entered.
            Run(0.1f);
            Do("enter " + Cell);
            Gaze(Cell + "/playImg");

            Assert.True(Until(() => Video.isVideoReady && Video.currentPlayer.Position > 0f));
            Assert.Equal("/sdcard/Movies/beach.mp4", Video.currentVideoUrl);
            Assert.Equal(VideoPlayModeEnum._PanoOriginal, Panel.currentVideoMode);
            Assert.Equal(VideoTypeInfobarEnum.Pano, VideoTypeInfobarLayer.Instance.GetState());
            Assert.Contains("[host] UnityPutIntSp(key_sp_render_mode, 2)", Log);
            // 6000 ms of the 20000 ms film is 0.3.
            Assert.Contains("[player] Seek 0.3 (6000 ms)", Log);
        }

        [Fact]
        public void LocalPlaybackWithAnEmptyUrlPlaysNothing()
        {
            Start();
            Do("send VELTATIAManager SendMoviePlayURL {\"videoName\":\"海边\",\"url\":\"\",\"is3D\":\"0\",\"isOver\":\"0\",\"source\":\"0\",\"is180\":\"0\",\"shouldAutorotate\":\"0\"}");

            // Waits for the panel's error log line; the film's url is empty, so no load may
            // follow.
            Assert.True(Until(() => Log.Contains("请求播放影片出错")));
            Assert.DoesNotContain("[player] Load", Log);
            Assert.False(Video.isVideoReady);
        }

        [Fact]
        public void A180FilmFromTheHostGetsThe180Layout()
        {
            Start();
            // is180 "1" with isOver "1" gives _Half2D, not _PanoOriginal: in setMode a 180 match
            // is made before the plain pano one.
            Do("send VELTATIAManager SendMovieMessage {\"id\":\"205\",\"videoName\":\"冰川之上\",\"is3D\":\"0\",\"is180\":\"1\",\"isOver\":\"1\",\"shouldAutorotate\":\"0\"}");

            Assert.True(Until(() => Video.isVideoReady));
            Assert.Equal(VideoTypeEnum.Pano, Panel.currentVideoTypeEnum);
            Assert.Equal(VideoPlayModeEnum._Half2D, Panel.currentVideoMode);
            Assert.True(Panel.leftHalfRender.enabled);
            Assert.False(Panel.centerOverRender.enabled);
        }

        [Fact]
        public void TheHostSkyboxIsDownloadedAndShownElseThePlayerSkybox()
        {
            Host("UnityGetSkyboxUrl", server.BaseUrl + "/img/m201_cross.png");
            Start();
            VeltaTiaResourceManager resources = SingletonManager<VeltaTiaResourceManager>.Instance;
            Do("send VELTATIAManager SendMovieMessage " + Film201);

            Assert.True(Until(() => RenderSettings.skybox == resources.skyboxDownload));
            // The downloaded cross image ends up as a Cubemap in the material's _Tex slot.
            Assert.IsType<Cubemap>(resources.skyboxDownload.GetTexture("_Tex"));

            // No URL (the harmless mistake): the built-in player skybox.
            Do("key Escape");
            Assert.True(Until(() => !Panel.gameObject.activeInHierarchy));
            Host("UnityGetSkyboxUrl", "");
            Do("send VELTATIAManager SendMovieMessage " + Film201);
            Assert.True(Until(() => RenderSettings.skybox == resources.skyboxPlayer));
        }

        [Fact]
        public void BackUploadsTheHistorySavesThePositionAndReturns()
        {
            Start();
            Do("send VELTATIAManager SendMovieMessage " + Film101);
            Assert.True(Until(() => Video.isVideoReady));
            // Five seconds of playback; the checks below expect time=5 of totaltime=20, in
            // seconds, and a saved position of 5xxx ms.
            Run(5f);
            Do("key Escape");

            Assert.True(Until(() => Log.Contains("uploadHistory?id=101&totaltime=20&time=5&")));
            Assert.Matches(new Regex(@"\[host\] UnitySaveMoviePostion\(5\d\d\d, 深海迷踪\)"), Log);
            // The watch duration may be 4 or 5 depending on how the frames fall around the load.
            Assert.Matches(new Regex(@"\[host\] UnitySendWatchDuration\([45]\)"), Log);
            Assert.False(Panel.gameObject.activeInHierarchy);
            Assert.True(SingletonManager<PanelManager>.Instance.GetPanel<MainPagePanel>(PanelType.MainPgePanel).gameObject.activeInHierarchy);
        }

        [Fact]
        public void LeavingAFilmThatNeverLoadedUploadsNoHistory()
        {
            Start();
            // Plays and leaves a real film first, so the later check covers a panel that has
            // already held a loaded film.
            Do("send VELTATIAManager SendMovieMessage " + Film101);
            Assert.True(Until(() => Video.isVideoReady));
            Do("key Escape");
            Assert.True(Until(() => Log.Contains("uploadHistory?id=101&")));

            Do("send VELTATIAManager SendMovieMessage {\"id\":\"999\",\"videoName\":\"无\",\"is3D\":\"1\",\"is180\":\"0\",\"isOver\":\"0\",\"shouldAutorotate\":\"0\"}");
            // Film 999 is not in the data, so startPlayMovie fails and the film never loads.
            Assert.True(Until(() => Log.Contains("Request failed : " + server.BaseUrl + "/startPlayMovie?id=999")));
            Do("key Escape");
            Assert.False(Panel.gameObject.activeInHierarchy);
            Assert.DoesNotContain("uploadHistory?id=999", Log);
        }

        [Fact]
        public void TheEndShowsReplayAndRecommendations()
        {
            // A 4 s film so the end arrives quickly; at the end the history is uploaded with
            // time=0.
            Host("videoDuration", "4000");
            Start();
            Do("send VELTATIAManager SendMovieMessage " + Film101);

            Assert.True(Until(() => VideoPlayerInfobarLayer.Instance.GetState() == VideoPlayerInfobarEnum.End));
            Assert.Equal(RecommandEnum.Both, RecommandInfobarLayer.Instance.GetState());
            Assert.True(Panel.videoInfobarPanel.playAgainBtn.gameObject.activeInHierarchy);
            Assert.True(Until(() => Log.Contains("uploadHistory?id=101&totaltime=4&time=0&")));
        }

        [Fact]
        public void TheEndOfANetworkPanoFilmGoesOnToTheNext()
        {
            Host("videoDuration", "4000");
            Start();
            Do("send VELTATIAManager SendMovieMessage " + Film201);

            // The end of pano film 201 starts film 202 and makes it the current movie.
            Assert.True(Until(() => Video.currentVideoUrl != null && Video.currentVideoUrl.EndsWith("/video/202_hd.mp4") && Video.isVideoReady));
            Assert.Equal("202", SingletonManager<VELTATIAManager>.Instance.currentMovieId);
            Assert.Contains("uploadHistory?id=201&totaltime=4&time=0&", Log);
            Assert.Contains("[host] UnitySaveMoviePostion(0, 舞台中央)", Log);
        }

        [Fact]
        public void PauseStopsAndResumeReloadsAtTheLastPoint()
        {
            Start();
            Do("send VELTATIAManager SendMovieMessage " + Film101);
            Assert.True(Until(() => Video.isVideoReady));
            Run(5f);

            // Pausing stops the player: it is no longer ready and lastVideoTime holds about 5 / 20
            // = 0.25.
            Do("pause on");
            Assert.True(Video.isApplicationPause);
            Assert.False(Video.isVideoReady);
            float last = Video.lastVideoTime;
            Assert.InRange(last, 0.24f, 0.27f);

            int loads = Count("[player] Load");
            Do("pause off");
            Assert.True(Until(() => Video.isVideoReady && Video.currentPlayer.Position > 0f));
            // Resuming loads the film exactly once more and starts it from the stored point.
            Assert.Equal(loads + 1, Count("[player] Load"));
            Assert.InRange(Video.currentPlayer.Position, last, last + 0.01f);
        }

        [Fact]
        public void ResumeWithoutNetworkStaysStoppedUntilItComesBack()
        {
            Start();
            Do("send VELTATIAManager SendMovieMessage " + Film101);
            Assert.True(Until(() => Video.isVideoReady));
            Run(2f);
            Do("pause on");
            Do("send VELTATIAManager SendNetWorkStatus 0");
            int loads = Count("[player] Load");
            // With network status 0 the resume loads nothing during the next two seconds.
            Do("pause off");
            Run(2f);
            Assert.Equal(loads, Count("[player] Load"));

            Do("send VELTATIAManager SendNetWorkStatus 2");
            // Status 2 lets the reload happen; after 2 s of a 20 s film the point is 0.1, above
            // the 0.09 bound.
            Assert.True(Until(() => Video.isVideoReady && Video.currentPlayer.Position > 0.09f));
        }

        #endregion

        #region rules

        /// <summary>
        /// VideoPanel.setMode: the first match of (is3D, isOver, is180) wins; 180 before cube;
        /// anything unknown is flat 2D.
        /// </summary>
        [Fact]
        public void SetModeMapsTheLayoutCodes()
        {
            Start();
            Do("send VELTATIAManager SendMovieMessage " + Film101);
            Assert.True(Until(() => Video.isVideoReady));

            // Each row is is3D, isOver, is180, then the expected type and mode; the last row shows
            // an unknown is3D code ("7") falling back to _2D.
            object[][] table =
            {
                new object[] { "0", "0", "0", VideoTypeEnum.ThreeD, VideoPlayModeEnum._Original },
                new object[] { "1", "0", "0", VideoTypeEnum.ThreeD, VideoPlayModeEnum._3DLeftRight },
                new object[] { "2", "0", "0", VideoTypeEnum.ThreeD, VideoPlayModeEnum._2D },
                new object[] { "3", "0", "0", VideoTypeEnum.ThreeD, VideoPlayModeEnum._3DUpDown },
                new object[] { "-1", "0", "0", VideoTypeEnum.ThreeD, VideoPlayModeEnum._3DRightLeft },
                new object[] { "-3", "0", "0", VideoTypeEnum.ThreeD, VideoPlayModeEnum._3DDownUp },
                new object[] { "0", "1", "0", VideoTypeEnum.Pano, VideoPlayModeEnum._PanoOriginal },
                new object[] { "1", "1", "0", VideoTypeEnum.Pano, VideoPlayModeEnum._PanoLeftRight },
                new object[] { "3", "1", "0", VideoTypeEnum.Pano, VideoPlayModeEnum._PanoUpDown },
                new object[] { "0", "1", "1", VideoTypeEnum.Pano, VideoPlayModeEnum._Half2D },
                new object[] { "1", "0", "1", VideoTypeEnum.Pano, VideoPlayModeEnum._HalfLeftRight },
                new object[] { "-3", "1", "1", VideoTypeEnum.Pano, VideoPlayModeEnum._HalfDownUp },
                new object[] { "0", "2", "0", VideoTypeEnum.Pano, VideoPlayModeEnum._Youtube2D },
                new object[] { "3", "2", "0", VideoTypeEnum.Pano, VideoPlayModeEnum._YoutubeUpDown },
                new object[] { "7", "0", "0", VideoTypeEnum.ThreeD, VideoPlayModeEnum._2D },
            };
            // Every row is applied to the same loaded panel, so each setMode call must fully
            // replace the previous type and mode.
            foreach (object[] row in table)
            {
                Panel.setMode(new VideoVo { id = "101", is3D = (string)row[0], isOver = (string)row[1], is180 = (string)row[2] });
                Assert.Equal((VideoTypeEnum)row[3], Panel.currentVideoTypeEnum);
                Assert.Equal((VideoPlayModeEnum)row[4], Panel.currentVideoMode);
            }
        }

        /// <summary>
        /// The history keeps seconds (uploadHistory sends Time / 1000); a pick from the history list
        /// resumes at that second of the film.
        /// </summary>
        [Fact]
        public void AHistoryPickResumesAtTheSavedSecond()
        {
            // Seeds the history with 10 s of a 20 s film for this user before the scene starts.
            Get("uploadHistory?id=101&totaltime=20&time=10&userid=10001&sessid=s10001");
            Start();
            // The menu entry at index 2 opens the list that holds the history.
            Gaze("PanelManager/MainPagePanel/UserMenuPanel/UserDataGrid/menuPrefab(Clone)#2");
            Assert.True(Until(() => Scene.Find(Cell) != null && Scene.Find(Cell).activeInHierarchy));
            Do("enter " + Cell);
            Gaze(Cell + "/playImg");

            Assert.True(Until(() => Video.isVideoReady && Video.currentPlayer.Position > 0f));
            // 10 s is stored as 10000 ms, which is 0.5 of the 20000 ms film.
            Assert.Contains("[player] Seek 0.5 (10000 ms)", Log);
            // The list gives no is180: the film keeps its side-by-side layout.
            Assert.Equal(VideoPlayModeEnum._3DLeftRight, Panel.currentVideoMode);
        }

        /// <summary>
        /// SendPlayerURL: with more than one type, "5", "7", "12", "22" are the original qualities
        /// and the others the high ones, and switching is enabled; a single type is not split.
        /// </summary>
        [Fact]
        public void ThePlayReplySplitsTheQualities()
        {
            Start();
            Do("send VELTATIAManager SendMovieMessage " + Film101);
            Assert.True(Until(() => Video.isVideoReady));
            string id = SingletonManager<VELTATIAManager>.Instance.currentMovieId;
            string url = server.BaseUrl + "/video/101_hd.mp4";

            // Types 1, 22, 7, 3, 12, 5 split into originals 22, 7, 12, 5 and high 1, 3, each list
            // keeping the reply's order.
            Panel.SendPlayerURL(Reply(url, "1", "22", "7", "3", "12", "5"), id);
            Assert.Equal(new[] { "22", "7", "12", "5" }, Panel.originalQualityList);
            Assert.Equal(new[] { "1", "3" }, Panel.hightQualityList);
            Assert.Equal(QualityEnablelEnum.Enable, QualityEnableInfobarLayer.Instance.GetState());

            // With one type nothing is split and quality switching is turned off.
            Panel.SendPlayerURL(Reply(url, "22"), id);
            Assert.Empty(Panel.originalQualityList);
            Assert.Empty(Panel.hightQualityList);
            Assert.Equal(QualityEnablelEnum.Disable, QualityEnableInfobarLayer.Instance.GetState());
        }

        /// <summary>
        /// A film alone in its class (207 moved to the empty class 192) has no recommendation: its
        /// end does not play the previous film's next (206).
        /// </summary>
        [Fact]
        public void AFilmWithNoRecommendationEndsWithoutPlayingTheLastNext()
        {
            // Serves a copy of the data where film 207's classId is 192, leaving 207 alone in that
            // class.
            Serve(DataCopy(movies => Film(movies, "207")["classId"] = "192"));
            Start();
            Do("send VELTATIAManager SendMovieMessage {\"id\":\"205\",\"videoName\":\"冰川之上\",\"is3D\":\"0\",\"is180\":\"1\",\"isOver\":\"1\",\"shouldAutorotate\":\"0\"}");
            // Waits until film 205's recommendations have set a next film.
            Assert.True(Until(() => Panel.videoInfobarPanel.nextVideo != null));
            Do("send VELTATIAManager SendMovieMessage {\"id\":\"207\",\"videoName\":\"古城雨巷\",\"is3D\":\"0\",\"is180\":\"0\",\"isOver\":\"1\",\"shouldAutorotate\":\"0\"}");
            // Two recommendation callbacks, one per film, plus 207 ready, mean 207's empty
            // recommendation has arrived before the film runs.
            Assert.True(Until(() => Count("RecommandCallback : ") == 2 && Log.Contains("[player] Ready " + server.BaseUrl + "/video/207_hd.mp4")));

            // 21 s takes the 20 s film past its end.
            Run(21f);
            Assert.Equal(VideoPlayerInfobarEnum.End, VideoPlayerInfobarLayer.Instance.GetState());
            Assert.DoesNotContain("startPlayMovie?id=206", Log);
        }

        #endregion

        #region helpers

        static VideoPanel Panel
        {
            get { return Panel<VideoPanel>(PanelType.VideoPanel); }
        }

        /// <summary>
        /// Sets the host's answer for this method; later writes to the same key replace earlier
        /// ones.
        /// </summary>
        static void Host(string method, string answer)
        {
            AndroidJavaObject.HostAnswers[method] = answer;
        }

        /// <summary>
        /// The scene and its first frame; the host opens the main page.
        /// </summary>
        void Start()
        {
            // Each test boots here, so host answers set before Start are in place from the scene's
            // first frame.
            Boot();
            Do("send VELTATIAManager SendScreenOrientation 0");
            MainPagePanel main = Panel<MainPagePanel>(PanelType.MainPgePanel);
            // The main page counts as opened once it is active and its first item has a film name.
            Assert.True(Until(() => main.gameObject.activeInHierarchy && main.selectItems[0].movieName.text.Length > 0));
        }

        /// <summary>
        /// The gaze rests on a trigger until it fires (the fill takes under 2 s).
        /// </summary>
        void Gaze(string path)
        {
            // Enters the trigger and rests on it for 2 s, longer than the ring takes to fill.
            Do("enter " + path);
            Run(2f);
        }

        static string Reply(string url, params string[] types)
        {
            // Each type becomes one list entry with the same url; Reply(u, "22") gives
            // {"body":{"list":[{"type":"22","url":"u"}],"playurl":"u"}}.
            string list = string.Join(",", Array.ConvertAll(types, t => "{\"type\":\"" + t + "\",\"url\":\"" + url + "\"}"));
            return "{\"body\":{\"list\":[" + list + "],\"playurl\":\"" + url + "\"}}";
        }

        #endregion
    }
}
