/*
 * Drives the main page, catalogue and user-list screens through a scripted scene and checks what
 * they show. Each test calls Open first. Open can serve an edited copy of the film data, sets the
 * host's login answer and the server URL, boots the app, caches the two panels in main and list,
 * and sends the orientation message that enters Unity. It then waits for the featured fetch. Gaze
 * turns a click into exit and enter commands followed by frames, so trigger fills and server
 * replies land before asserting. Cells and Tiles read visible texts back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace VeltaTia.Tests
{
    /// <summary>
    /// The main page, catalogue and user-list jobs as the start runs them: the start's scene, the
    /// host entering Unity (SendScreenOrientation 0) with a logged-in user, gaze clicks through the
    /// start's own commands (`enter PATH` and the trigger's fill), host messages to VELTATIAManager,
    /// the content server replacement in-process on the repository's data (or a copy of it).
    /// </summary>
    public class MainPageJobsTests : JobScene
    {
        /// <summary>
        /// Scene paths of the two panels, used as prefixes for every gaze target below.
        /// </summary>
        const string Main = "PanelManager/MainPagePanel";
        const string List = "PanelManager/ListPagePanel";
        /// <summary>
        /// The cell prefixes end in "#" and a test appends the cell's index, e.g. MenuCell + 1 for
        /// the second tab of the catalogue menu.
        /// </summary>
        const string UserCell = Main + "/UserMenuPanel/UserDataGrid/menuPrefab(Clone)#";
        const string MenuCell = List + "/Menu/listMenuGrid/menuPrefab(Clone)#";
        const string PageCell = List + "/Page/listPageGrid/pagePrefab(Clone)#";
        /// <summary>
        /// The isLogin answer of a logged-out user, given to the host before a SendLogin so the
        /// panels redraw for no user mid-run.
        /// </summary>
        const string LoggedOut = "{\"Avatar\":\"\",\"NickName\":\"\",\"UserId\":\"(null)\",\"SessId\":\"(null)\",\"isVeltatiaVip\":false}";

        /// <summary>
        /// Set by every Open and read by all tests and by Tiles, so they are only valid after Open
        /// has run.
        /// </summary>
        MainPagePanel main;
        ListPagePanel list;

        #region Jobs

        [Fact]
        public void FeaturedTilesShowTheServersFilmsAndTheSpinnerGoes()
        {
            // The renamed title has twelve characters; the tile keeps the first ten and adds
            // "...", giving "深海迷踪之沉船里的旧...".
            Open(DataCopy(movies => Film(movies, "101")["name"] = "深海迷踪之沉船里的旧地图"));

            Assert.Equal(new[] { "深海迷踪之沉船里的旧...", "城市夜行" }, Tiles().Take(2));
            // The tile's texture is named after the URL it was loaded from, so this checks film
            // 101's cross image was requested.
            Assert.Equal(server.BaseUrl + "/img/m101_cross.png", main.selectItems[0].movieImg.texture.name);
            Assert.False(main.loadImg.activeSelf);
        }

        [Fact]
        public void GazingAtAFeaturedTileOpensThePlayerOnIt()
        {
            Open();
            // The tile comes first and its playImg last, because Gaze treats the last path as the
            // trigger whose fill fires the click.
            Gaze(Main + "/SelectedPanel/selectItems[1]", Main + "/SelectedPanel/selectItems[1]/playImg");

            Assert.True(Panel<VideoPanel>(PanelType.VideoPanel).gameObject.activeInHierarchy);
            Assert.Equal("102", SingletonManager<VideoManager>.Instance.videoVO.id);
            Assert.Contains("startPlayMovie?id=102", Log);
        }

        [Fact]
        public void AFeaturedTileOfAnotherKindOpensNoPlayer()
        {
            // Only film 102's rectype changes, so the same tile as the previous test now stands
            // for a film that is not a plain movie.
            Open(DataCopy(movies => Film(movies, "102")["rectype"] = "mixed"));
            Gaze(Main + "/SelectedPanel/selectItems[1]", Main + "/SelectedPanel/selectItems[1]/playImg");

            Assert.Equal("mixed", main.selectItems[1].Data.rectype);
            Assert.False(Panel<VideoPanel>(PanelType.VideoPanel).gameObject.activeInHierarchy);
            Assert.DoesNotContain("startPlayMovie", Log);
        }

        [Fact]
        public void LoginViewMasksAPhoneNumberAndALogoutAndALoginDuringTheRunRefreshIt()
        {
            Open();
            // The logged-in name from Open is a phone number: 13812345678 keeps its first three
            // and last four digits, giving 138****5678.
            Assert.Equal("138****5678", main.UserNameText.text);
            // The head image loads asynchronously, so Until polls until its texture name becomes
            // the avatar URL.
            Assert.True(Until(() => main.headImg.texture.name == server.BaseUrl + "/img/user10001.png"));

            // The host answer must change before SendLogin, since that message makes the manager
            // read it again.
            Do("host isLogin " + LoggedOut);
            Do("send VELTATIAManager SendLogin");
            Assert.Equal("部分功能需登录后使用", main.UserNameText.text);
            Assert.Equal("logoutTexture", main.headImg.texture.name);
            Do("host isLogin " + LoginAnswer("7002", "小红"));
            Do("send VELTATIAManager SendLogin");
            Assert.Equal("小红", main.UserNameText.text);
        }

        [Fact]
        public void UserMenuHasFourCellsAndTheLastTwoNeedALogin()
        {
            Open();
            Assert.Equal(new[] { "本地", "缓存", "历史", "收藏" }, Cells(main.UserDataGrid.transform));
            Assert.True(main.UserDataGrid.cellList.All(cell => cell.enabled));

            Do("host isLogin " + LoggedOut);
            Do("send VELTATIAManager SendLogin");
            // With nobody logged in, the history and favourite cells are disabled, while the local
            // and cache cells stay enabled.
            Assert.Equal(new[] { true, true, false, false }, main.UserDataGrid.cellList.Select(cell => cell.enabled));
        }

        [Fact]
        public void ThreeDAndPanoramaButtonsOpenTheirCatalogues()
        {
            Open();
            Gaze(Main + "/classifyPanel/threeDImg");
            Assert.True(list.gameObject.activeInHierarchy);
            Assert.Equal("3D影视", list.menuTitleTxt.text);
            Assert.Equal(new[] { "全部", "电影", "动画", "美人", "体验", "纪实", "音乐" }, Cells(list.listMenuGrid.transform));

            // Goes back from the list to the main page so the panorama button can be gazed at.
            Key(KeyCode.Escape, 2);
            Gaze(Main + "/classifyPanel/panoramaImg");
            Assert.Equal("全景视频", list.menuTitleTxt.text);
            Assert.Equal("全部", Cells(list.listMenuGrid.transform).First());
        }

        [Fact]
        public void EveryCatalogueTabAnswers()
        {
            Open();
            // Catches the video-list replies, so each tab click below can wait for one more than
            // before.
            Catch pages = CatchVideoList();
            foreach (string catalogue in new[] { "threeDImg", "panoramaImg" })
            {
                Gaze(Main + "/classifyPanel/" + catalogue);
                List<string> tabs = Cells(list.listMenuGrid.transform);
                // Starts at 1 and skips the first tab, which the catalogue already shows when it
                // opens.
                for (int i = 1; i < tabs.Count; i++)
                {
                    // Counts the replies before the click, so a reply to an earlier tab does not
                    // pass the check.
                    int answered = pages.Messages.Count;
                    Gaze(MenuCell + i);
                    Assert.True(Until(() => pages.Messages.Count > answered), tabs[i] + " got no page");
                    Assert.Equal(tabs[i], list.contentTitleTxt.text);
                }
                Key(KeyCode.Escape, 2);
            }
        }

        [Fact]
        public void CategoryAndArrowsShowSixFilmsAPage()
        {
            Open();
            Gaze(Main + "/classifyPanel/threeDImg");
            // The 3D catalogue's first tab holds seven films: six on page 1 and one on page 2,
            // shown as "1/2".
            Assert.True(Until(() => list.pageTxt.text == "1/2"));
            Assert.Equal(6, Cells(list.listPageGrid.transform).Count);

            Gaze(List + "/Page/rightClickBtn");
            Assert.True(Until(() => list.pageTxt.text == "2/2"));
            Assert.Equal(new[] { "机器人阿福" }, Cells(list.listPageGrid.transform));

            Gaze(MenuCell + 1);
            Assert.True(Until(() => list.contentTitleTxt.text == "电影" && list.pageTxt.text == "1/1"));
            Assert.Equal(new[] { "深海迷踪", "城市夜行", "山谷回声", "最后一站" }, Cells(list.listPageGrid.transform));
        }

        [Fact]
        public void LocalAndDownloadedListsComeFromTheHost()
        {
            Open();
            // Cell 0 is the local list, which comes from the host's getLocalList and not from the
            // server.
            Gaze(UserCell + 0);
            Assert.Contains("[host] getLocalList()", Log);
            Assert.Equal("我的", list.menuTitleTxt.text);
            // The host's reply arrives as a SendLocalData message. Its first name is eleven
            // characters long, so the cell shows ten plus "...".
            Send("SendLocalData", "{\"body\":[{\"url\":\"/sdcard/a.mp4\",\"name\":\"我的旅行视频第一集很长\",\"thumbnailFile\":\"\"},{\"url\":\"/sdcard/b.mp4\",\"name\":\"生日\",\"thumbnailFile\":\"\"}]}", 2);
            Assert.Equal(new[] { "我的旅行视频第一集很...", "生日" }, Cells(list.listPageGrid.transform));

            Gaze(MenuCell + 1);
            Assert.Contains("[host] getDownloadList()", Log);
            Send("SendDownloadData", "{\"body\":[{\"localURL\":\"/sdcard/101.mp4\",\"name\":\"深海迷踪\",\"imageStr\":\"\",\"is3d\":\"1\",\"isover\":\"0\"}]}", 2);
            Assert.Equal(new[] { "深海迷踪" }, Cells(list.listPageGrid.transform));
            Assert.Equal("1/1", list.pageTxt.text);
        }

        [Fact]
        public void HistoryAndFavouritesComeFromTheServerAndEmptyShowsNoVideo()
        {
            Open();
            // Cell 2 is history. A fresh user has none, so the list shows the no-video image on
            // page "1/1".
            Gaze(UserCell + 2);
            Assert.True(Until(() => list.noVideoImg.enabled));
            Assert.Equal("1/1", list.pageTxt.text);
            Assert.Empty(Cells(list.listPageGrid.transform));

            // These calls go straight to the content server for user 7001, the user Open logs in,
            // so the history and favourite tabs have one film each.
            Get("uploadHistory?id=102&time=30&totaltime=120&userid=7001&sessid=s7001");
            Get("addCollection?id=101&userid=7001&sessid=s7001");
            Gaze(MenuCell + 2);
            Assert.True(Until(() => Cells(list.listPageGrid.transform).SequenceEqual(new[] { "城市夜行" })));
            Assert.False(list.noVideoImg.enabled);
            Gaze(MenuCell + 3);
            Assert.True(Until(() => Cells(list.listPageGrid.transform).SequenceEqual(new[] { "深海迷踪" })));
        }

        [Fact]
        public void PickingAListedFilmPlaysItAndBackReturnsToTheMainPage()
        {
            Open();
            Get("addCollection?id=101&userid=7001&sessid=s7001");
            Gaze(UserCell + 3);
            Assert.True(Until(() => Cells(list.listPageGrid.transform).Count == 1));
            // The favourites list reports valid user data while it is open. The check at the end
            // shows this is cleared once the main page is back.
            Assert.True(Module.CheckUserDataValid("收藏"));

            // The page cell's background is the gaze target and its playImg is the trigger.
            Gaze(PageCell + 0 + "/bgTriggerImg", PageCell + 0 + "/bgTriggerImg/playImg");
            Assert.True(Panel<VideoPanel>(PanelType.VideoPanel).gameObject.activeInHierarchy);
            Assert.Equal("101", SingletonManager<VideoManager>.Instance.videoVO.id);

            Key(KeyCode.Escape, 2);
            Assert.True(list.gameObject.activeInHierarchy);
            // Waits for the manager to accept data again after the player closes, before pressing
            // Escape again.
            Assert.True(Until(() => SingletonManager<VELTATIAManager>.Instance.canGetData));
            Key(KeyCode.Escape, 2);
            Assert.True(main.gameObject.activeInHierarchy);
            Assert.False(list.gameObject.activeInHierarchy);
            Assert.False(Module.CheckUserDataValid("收藏"));
            // Leaving the list for the main page must not ask the host to leave Unity.
            Assert.DoesNotContain("[host] exitUnity()", Log);
        }

        #endregion

        #region Rules

        [Fact]
        public void ClientPagesOfSixAreCutFromServerPagesOfEighteen()
        {
            // Adds nineteen clones of film 105 with ids 301 to 319 and names 动画短片01 to 动画短片19, so
            // the tab holds 22 films: pages of 6, 6, 6 and 4.
            string data = DataCopy(movies =>
            {
                for (int i = 1; i <= 19; i++)
                {
                    JsonObject film = Film(movies, "105").DeepClone().AsObject();
                    film["id"] = (300 + i).ToString();
                    film["name"] = "动画短片" + i.ToString("00");
                    movies.Add(film);
                }
            });
            Open(data);
            Gaze(Main + "/classifyPanel/threeDImg");
            // Tab 2 is the category the clones of film 105 fall into.
            Gaze(MenuCell + 2);
            Assert.True(Until(() => list.pageTxt.text == "1/4"));
            for (int page = 2; page <= 4; page++)
            {
                Gaze(List + "/Page/rightClickBtn");
                Assert.True(Until(() => list.pageTxt.text == page + "/4"));
            }
            // 3 + 19 films: page 4 is the second server page's first (and only) four.
            Assert.Contains("getClassList?classId=1&flag=-1&page=2", Log);
            Assert.Equal(new[] { "动画短片16", "动画短片17", "动画短片18", "动画短片19" }, Cells(list.listPageGrid.transform));

            // Client page 3 holds films 13 to 18; after the three original films come first, these
            // are clones 10 to 15.
            Gaze(List + "/Page/leftClickBtn");
            Assert.True(Until(() => list.pageTxt.text == "3/4"));
            Assert.Equal(Enumerable.Range(10, 6).Select(i => "动画短片" + i), Cells(list.listPageGrid.transform));
        }

        [Fact]
        public void PageMinusOneReturnsToThePageLastSeenInThatCategoryUntilUnityIsEnteredAgain()
        {
            Open();
            Gaze(Main + "/classifyPanel/threeDImg");
            // Moves to page 2 of the first tab, then switches tab and back. The first tab's page
            // is remembered, so the return shows "2/2" again.
            Assert.True(Until(() => list.pageTxt.text == "1/2"));
            Gaze(List + "/Page/rightClickBtn");
            Assert.True(Until(() => list.pageTxt.text == "2/2"));
            Gaze(MenuCell + 1);
            Assert.True(Until(() => list.pageTxt.text == "1/1"));
            Gaze(MenuCell + 0);
            Assert.True(Until(() => list.contentTitleTxt.text == "全部" && list.pageTxt.text == "2/2"));

            Key(KeyCode.Escape, 2);
            // Entering Unity again forgets the remembered page, so the catalogue opens on "1/2".
            Send("SendScreenOrientation", "0", 2);
            Gaze(Main + "/classifyPanel/threeDImg");
            Assert.True(Until(() => list.pageTxt.text == "1/2"));
        }

        [Fact]
        public void AReplyForAClassNoLongerSelectedIsDropped()
        {
            Open();
            Gaze(Main + "/classifyPanel/threeDImg");
            Assert.True(Until(() => list.pageTxt.text == "1/2"));
            Catch pages = CatchVideoList();
            // Marks the log's end, so only replies after this point are counted.
            int mark = Log.Length;

            // Two categories picked before the first reply: only the second one's page is shown.
            MessageCenter.Instance.Dispatch(AreaCode.VIDEO_LIST, "GET_VIDEO_LIST", new VideoListPageRequestValueObject { searchClass = "1", searchPage = -1 });
            MessageCenter.Instance.Dispatch(AreaCode.VIDEO_LIST, "GET_VIDEO_LIST", new VideoListPageRequestValueObject { searchClass = "2", searchPage = -1 });
            // Two "movieList" replies split the text into three parts, so a length of 3 means both
            // replies have arrived.
            Assert.True(Until(() => Log.Substring(mark).Split("\"movieList\"").Length == 3));
            Frames(2);

            // Only the class 2 reply reaches the catcher; the class 1 reply came for a class no
            // longer selected.
            VideoListPageResponseValueObject shown = Assert.Single(pages.Messages) as VideoListPageResponseValueObject;
            Assert.All(shown.data, film => Assert.Equal("2", film.classId));
            Assert.Equal(new[] { "深海迷踪", "城市夜行", "山谷回声", "最后一站" }, Cells(list.listPageGrid.transform));
        }

        [Fact]
        public void AnEmptyCategoryShowsNoVideoWithItsOwnPageNumbers()
        {
            Open();
            Gaze(Main + "/classifyPanel/panoramaImg");
            Assert.True(Until(() => list.pageTxt.text == "1/2"));
            Gaze(MenuCell + 2);
            Assert.True(Until(() => list.noVideoImg.enabled));
            // An empty category shows page 1 of 0 rather than the "1/1" of an empty user list.
            Assert.Equal("1/0", list.pageTxt.text);
            Assert.False(list.loadImg.activeSelf);
        }

        [Fact]
        public void AFailedFeaturedFetchTakesTheSpinnerAway()
        {
            // Port 1 on the local host answers nothing, so the featured fetch fails.
            Open(null, "http://127.0.0.1:1");
            Assert.True(Until(() => Log.Contains("Request failed : http://127.0.0.1:1/getHomePageData")));
            Frames(1);
            Assert.False(main.loadImg.activeSelf);
            // After the failure each featured tile keeps the default texture.
            Assert.All(main.selectItems, item => Assert.Equal("defaltTexture", item.movieImg.texture.name));
        }

        [Fact]
        public void AnEmptyFeaturedListIsFetchedOnceAndTheSpinnerGoes()
        {
            Open(DataCopy(movies =>
            {
                foreach (JsonNode film in movies)
                {
                    // Clears every film's featured flag, so the featured reply carries an empty
                    // movie list.
                    film["featured"] = false;
                }
            }));
            Assert.True(Until(() => Log.Contains("\"movieList\":[]")));
            // Waits thirty frames after the empty reply, so a repeated request would have time to
            // show up in the log.
            Frames(30);
            // Exactly one getHomePageData request line means the empty answer is not fetched
            // again.
            Assert.Single(Log.Split('\n'), line => line.StartsWith("Request : " + server.BaseUrl + "/getHomePageData"));
            Assert.False(main.loadImg.activeSelf);

            // An empty tile does nothing when gazed at.
            Gaze(Main + "/SelectedPanel/selectItems[0]", Main + "/SelectedPanel/selectItems[0]/playImg");
            Assert.False(Panel<VideoPanel>(PanelType.VideoPanel).gameObject.activeInHierarchy);
        }

        #endregion

        #region helpers

        static VideoListModule Module
        {
            // Looks the video-list module up on each read, so it always returns the module of the
            // current run.
            get { return ModuleManager.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule); }
        }

        /// <summary>
        /// A new app run (the game's message centre and modules as a fresh process has them): the
        /// server on the data folder (the repository's by default), a logged-in user, the scene, and
        /// the host entering Unity; waits for the featured list (or its failure).
        /// </summary>
        void Open(string data = null, string serverUrl = null)
        {
            if (data != null)
            {
                Serve(data);
            }
            // The host answers isLogin with user 7001, named by a phone number and with an avatar
            // on the test server.
            AndroidJavaObject.HostAnswers["isLogin"] = LoginAnswer("7001", "13812345678", server.BaseUrl + "/img/user10001.png");
            // A given serverUrl replaces the test server only for the app's network calls. The
            // data and avatar stay on the test server.
            NetworkManager.ServerUrl = serverUrl ?? server.BaseUrl;
            Boot();
            main = Panel<MainPagePanel>(PanelType.MainPgePanel);
            list = Panel<ListPagePanel>(PanelType.ListPagePanel);
            // Entering Unity starts the featured fetch. canGetSelectedData is then awaited, and
            // two more frames let the panels draw the result.
            Send("SendScreenOrientation", "0", 2);
            Assert.True(Until(() => SingletonManager<VELTATIAManager>.Instance.canGetSelectedData));
            Frames(2);
        }

        /// <summary>
        /// A gaze click as the start types it: `enter` on each path (the last one is the trigger),
        /// the trigger's fill (one second), then the reply of what it asked.
        /// </summary>
        void Gaze(params string[] paths)
        {
            // Exits the trigger first, so each Gaze starts from not gazing at it even when an
            // earlier call left it entered.
            commands.Execute("exit " + paths[paths.Length - 1], 0);
            foreach (string path in paths)
            {
                // Each enter gets its own frame, so the outer target is entered before the trigger
                // inside it.
                commands.Execute("enter " + path, 0);
                Frames(1);
            }
            // Eighty frames cover the one-second fill and the reply that the click asked for.
            Frames(80);
        }

        /// <summary>
        /// The texts of the active cells of a grid, in order.
        /// </summary>
        static List<string> Cells(Transform grid)
        {
            List<string> texts = new List<string>();
            for (int i = 0; i < grid.childCount; i++)
            {
                Transform cell = grid.GetChild(i);
                // Hidden cells are skipped: a grid of six showing a last page of four gives four
                // texts.
                if (cell.gameObject.activeSelf)
                {
                    // Searches inactive children too. A cell with no Text named contentTxt or
                    // movieTxt makes First throw.
                    Text text = cell.GetComponentsInChildren<Text>(true).First(t => t.name == "contentTxt" || t.name == "movieTxt");
                    texts.Add(text.text);
                }
            }
            return texts;
        }

        List<string> Tiles()
        {
            // The featured tiles' film names, in tile order, including tiles with no film.
            return main.selectItems.Select(item => item.movieName.text).ToList();
        }

        #endregion
    }
}
