using System.Collections.Generic;
using System.Linq;
using ContentServer;
using UnityEngine;
using Xunit;

namespace VeltaTia.Tests
{
    /// <summary>
    /// NetworkManager against the content server replacement, started in-process on a free
    /// loopback port: one test per kind of request, each through the callers' own code (the scene of
    /// the start, its messages and parsers), each checking what arrives against the server's data
    /// files.
    /// </summary>
    public class NetworkTests : JobScene
    {
        readonly ContentData data = ContentData.Load(DataDir);

        public NetworkTests()
        {
            Boot();
        }

        /// <summary>A list: the 3D catalogue's second page, as VideoListModule asks for it and ThreeDVideoRequest cuts it.</summary>
        [Fact]
        public void CataloguePageComesFromTheClassData()
        {
            List<Movie> films = data.MoviesOf(data.Class("3D"));
            Catch pages = CatchVideoList();
            VideoListModule module = ModuleManager.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule);
            module.CurrentVideoRequest = module.videoRequestDic[VideoRequestEnum.ThreeDVideo];

            MessageCenter.Instance.Dispatch(AreaCode.VIDEO_LIST, "GET_VIDEO_LIST", new VideoListPageRequestValueObject { searchClass = "3D", searchPage = 2 });
            Assert.True(Until(() => pages.Messages.Count > 0));

            VideoListPageResponseValueObject page = (VideoListPageResponseValueObject)pages.Messages[0];
            Assert.Equal(2, page.currentPage);
            Assert.Equal((films.Count + 5) / 6, page.totalPage);
            Assert.Equal(films.Skip(6).Select(m => m.Id), page.data.Select(v => v.id));
            Assert.Equal(films[6].Name, page.data[0].videoName);
            Assert.Equal(server.BaseUrl + films[6].CrossImage, page.data[0].crossImageUrl);
        }

        /// <summary>Play: VideoManager.RequestPlay gets the play URL and quality types through VideoPanel.SendPlayerURL, and the original quality through SendPlayerURLByType.</summary>
        [Fact]
        public void PlayUrlAndQualitiesComeFromTheFilmData()
        {
            Movie film = data.Movies.First(m => m.Play.Count > 1);
            VideoVo vo = new VideoVo { id = film.Id, videoName = film.Name, is3D = film.Is3d, isOver = film.IsOver, is180 = film.Is180, type = film.Type, pptvId = "" };
            VideoManager videoManager = SingletonManager<VideoManager>.Instance;
            VideoPanel videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);

            videoManager.RequestPlay(vo, false);
            Assert.True(Until(() => !string.IsNullOrEmpty(videoManager.currentVideoUrl)));

            Assert.Equal(server.BaseUrl + film.Play[0].Url, videoManager.currentVideoUrl);
            Assert.Equal(film.Play.Where(p => p.Type != "22").Select(p => p.Type), videoPanel.hightQualityList);
            Assert.Equal(film.Play.Where(p => p.Type == "22").Select(p => p.Type), videoPanel.originalQualityList);

            SingletonManager<NetworkManager>.Instance.startPlayMovieByType(film.Id, film.Is3d, "0", film.IsOver, "", videoPanel.originalQualityList[0], film.Name, videoPanel.SendPlayerURLByType, null);
            string original = server.BaseUrl + film.Play.First(p => p.Type == "22").Url;
            Assert.True(Until(() => videoManager.currentVideoUrl == original));
            Assert.Equal(original, videoManager.currentVideoUrl);
        }

        /// <summary>Stored state: what uploadHistory stored comes back in the history list (UserVideoRequest, AnalyzeHistoryVideoData).</summary>
        [Fact]
        public void HistoryListGivesBackWhatUploadHistoryStored()
        {
            LogIn("10001");
            Movie film = data.Movie("102");
            bool uploaded = false;
            SingletonManager<NetworkManager>.Instance.uploadHistory(film.Id, "5400", "1200", (json, id) => uploaded = id == film.Id, null);
            Assert.True(Until(() => uploaded));

            Catch pages = CatchVideoList();
            VideoListModule module = ModuleManager.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule);
            module.CurrentVideoRequest = module.videoRequestDic[VideoRequestEnum.UserVideo];
            MessageCenter.Instance.Dispatch(AreaCode.VIDEO_LIST, "GET_VIDEO_LIST", new VideoListPageRequestValueObject { searchClass = "历史", searchPage = 1 });
            Assert.True(Until(() => pages.Messages.Count > 0));

            VideoListPageResponseValueObject page = (VideoListPageResponseValueObject)pages.Messages[0];
            VideoVo entry = Assert.Single(page.data);
            Assert.Equal(film.Id, entry.id);
            Assert.Equal(film.Name, entry.videoName);
            Assert.Equal("1200", entry.currentTime);
            Assert.Equal("5400", entry.totalTime);
        }

        /// <summary>
        /// Live: entering a room (the host's SendLiveMessage) asks the user count, guard, balance
        /// and rank, and InitImgCache fills the gift names an incoming gift notice reads.
        /// </summary>
        [Fact]
        public void LiveRoomGetsCountGuardBalanceRankAndGiftNames()
        {
            LogIn("10001");
            server.SetBalance("10001", 120, 30);
            Room room = data.Rooms[0];
            List<RoomUser> users = data.UsersOf(room.Id);
            List<RankEntry> rank = data.GiftRank[room.UserId];
            Gift gift = data.Gifts[2];
            Catch live = new Catch();
            foreach (string name in new[] { "VIEW_GET_USER_COUNT", "VIEW_CHECK_GUARD", "VIEW_GET_BALANCE", "VIEW_GET_RANK_CURRENT", "VIEW_GET_GIFT_NOTICE" })
            {
                SingletonManager<LCMessageCenter>.Instance.RegistViewMessage(name, live);
            }

            Message("SendLiveMessage",
                "{\"anchorId\":\"" + room.UserId + "\",\"anchorName\":\"a\",\"anchorHeadImg\":\"\",\"anchorLiveUrl\":\"" + server.BaseUrl + room.LiveURL + "\",\"anchorPost\":\"\",\"anchorStat\":\"2\",\"anchorMode\":\"1\",\"isValid\":\"1\"}");
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_BALANCE", null);
            Assert.True(Until(() => live.Has("VIEW_GET_USER_COUNT") && live.Has("VIEW_CHECK_GUARD") && live.Has("VIEW_GET_BALANCE") && live.Has("VIEW_GET_RANK_CURRENT")));

            Assert.Equal(users.Count, (int)live.Last("VIEW_GET_USER_COUNT"));
            Assert.Equal(users.Any(u => u.UserId == "10001" && u.Authority == 7), (bool)live.Last("VIEW_CHECK_GUARD"));
            BalanceVO balance = (BalanceVO)live.Last("VIEW_GET_BALANCE");
            Assert.Equal(120, balance.Account);
            Assert.Equal(30, balance.Beam);
            List<RankUserVO> rankPage = (List<RankUserVO>)Field(live.Last("VIEW_GET_RANK_CURRENT"), "rankUserList");
            Assert.Equal(rank.OrderByDescending(e => e.TotalAccount).Take(5).Select(e => e.Username), rankPage.Select(r => r.nickName));

            // Gift notices are dropped during the first second in the room.
            Frames(90);
            Message("ReceiveLiveCmdMessage",
                "{\"action\":\"gift\",\"fromUserNickname\":\"n\",\"giftType\":\"" + gift.GiftId + "\",\"count\":\"1\",\"fromUserAvater\":\"\",\"fromUserLevel\":\"1\"}");
            Assert.True(Until(() => live.Has("VIEW_GET_GIFT_NOTICE")));
            object notice = live.Last("VIEW_GET_GIFT_NOTICE");
            Assert.Equal(gift.Name, Field(notice, "giftName"));
            Assert.Equal(server.BaseUrl + gift.Image, Field(notice, "giftImg"));
        }

        /// <summary>Failure: a class the data lacks (a menu tab) gets the error reply, and the list's failure path shows the network notice.</summary>
        [Fact]
        public void UnknownClassGoesToTheFailurePath()
        {
            Assert.Null(data.Class("99"));
            Catch pages = CatchVideoList();
            NoticePanel notice = SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel);
            VideoListModule module = ModuleManager.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule);
            module.CurrentVideoRequest = module.videoRequestDic[VideoRequestEnum.ThreeDVideo];
            notice.networkAbnormal.gameObject.SetActive(false);

            MessageCenter.Instance.Dispatch(AreaCode.VIDEO_LIST, "GET_VIDEO_LIST", new VideoListPageRequestValueObject { searchClass = "99", searchPage = 1 });
            Assert.True(Until(() => notice.networkAbnormal.gameObject.activeSelf));

            Assert.True(notice.networkAbnormal.gameObject.activeSelf);
            Assert.Empty(pages.Messages);
            Assert.Contains("Request failed : " + server.BaseUrl + "/getClassList?classId=99", Log);
        }

        #region helpers
        /// <summary>The host's login answer, read as the code reads it (GET_LOGIN_INFO).</summary>
        static void LogIn(string userId)
        {
            AndroidJavaObject.HostAnswers["isLogin"] = LoginAnswer(userId, "tester");
            MessageCenter.Instance.Dispatch(AreaCode.USER, "GET_LOGIN_INFO", null);
            Assert.Equal(userId, UserGlobal.USER_USERID);
        }

        /// <summary>A field of a payload whose class the project keeps internal.</summary>
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name).GetValue(o);
        }

        #endregion
    }
}
