/*
 * Drives the livecast landscape room through the JobScene harness. Each test logs a user in with
 * Start and enters room 501 with EnterRoom, then feeds host messages, gaze clicks and frames, and
 * checks the panel's state and the captured console log. Gaze, Until and Frames all go through the
 * base Step loop, so a request's reply shows up only after at least one further frame. The helpers
 * at the end read the panel's pooled children by active state or alpha, and Lines counts log lines
 * so a test can compare request totals before and after a stretch of frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace VeltaTia.Tests
{
    /// <summary>
    /// The livecast room's jobs as the start runs them: the start's scene and host
    /// settings, the content server replacement in-process on a free port, the host's messages to
    /// VELTATIAManager and the start's gaze clicks. One test per job, then the rules they rest on.
    /// Users: 10001 is a guard of room 501 (anchor 9101), 10002 is not. Every balance is 0 unless a
    /// test sets it.
    /// </summary>
    public class LivecastJobsTests : JobScene
    {
        /// <summary>
        /// Both prefixes end with "/" so a child name can be appended directly to form a path that
        /// Gaze and EnterGaze hand to the start's commands.
        /// </summary>
        const string Live = "PanelManager/LCLandscapePanel/";
        const string GiftPanel = Live + "Gift/giftPanel/";

        #region Jobs

        /// <summary>
        /// EnterRoom's default mode "2" is used here, and with it the test expects both eye images
        /// on and the right one sampling from the middle of the texture (uvRect.x 0.5).
        /// </summary>
        [Fact]
        public void EnterRoomPlaysTheStreamInItsModeAndAsksTheRoomData()
        {
            Start("10001");
            EnterRoom();
            Assert.Equal(server.BaseUrl + "/live/501.flv", SingletonManager<LCLiveManager>.Instance.androidPlayer.m_strFileName);
            Assert.True(Panel.ImgLeft.enabled && Panel.ImgRight.enabled);
            Assert.Equal(0.5f, Panel.ImgRight.uvRect.x);
            // Each route only has to appear somewhere in a "Request : " line, so the order of the
            // requests is not checked.
            foreach (string route in new[] { "GetRoomList", "GetUserList", "CheckFollow", "GiftRank?anchorid=9101", "GetGiftList", "GetShortMessage" })
            {
                Assert.Contains("Request : " + server.BaseUrl + "/" + route, Log);
            }
        }

        [Fact]
        public void AnchorCardCutsTheNameAndShowsTheReplayBadge()
        {
            Start("10001");
            // Stat "1" and mode "3" with a long name and a post path that is expected not to load;
            // the name is expected cut to its first eight characters plus "...".
            EnterRoom("1", "3", "小桃子的超级无敌直播间", "/nothing.png");
            Assert.Equal("<color=#ffffff>小桃子的超级无敌...</color>", Panel.anchorName.text);
            Assert.Equal("<color=#a3a3a3>ID : 9101</color>", Panel.anchorId.text);
            // Until is needed because the post image fails only when its reply is answered on a
            // later frame, after which the panel falls back to defaultPost.
            Assert.True(Until(() => Panel.anchorPost.texture == Panel.defaultPost));
            Assert.True(Panel.isPlayback.activeInHierarchy);
        }

        [Fact]
        public void OnlineCountLeavesOutTheAnchorAndAGuardIsKnown()
        {
            Start("10001");
            EnterRoom();
            // User 10001 is the guard of room 501, so isGuard is expected true right after entry.
            Assert.Equal("<color=#a3a3a3>当前在线3人</color>", Panel.currentUser.text);
            Assert.True(Panel.isGuard);
        }

        [Fact]
        public void RankArrowsPageTheRankFiveAtATimeAndTheRankRefreshes()
        {
            Start("10001");
            EnterRoom();
            // The first page shows five names, and rankBack stays hidden on it.
            Assert.Equal(new[] { "小鱼", "大海", "阿明", "月亮", "星星" }, RankNames());
            Assert.False(Panel.rankBack.gameObject.activeSelf);
            Gaze(Live + "Rank/rankUp");
            // Paging forward leaves only two entries, so this second page is the last one.
            Assert.True(Until(() => RankNames().Length == 2));
            Assert.Equal(new[] { "路人甲", "木木" }, RankNames());
            // 路人甲 has no picture: the pooled item shows none, not its last user's.
            Assert.Null(Active(Panel.RankContainer.transform)[0].transform.Find("headImg").GetComponent<RawImage>().texture);
            // Two more frames let the arrows settle: on the last page rankUp hides and rankBack
            // shows.
            Frames(2);
            Assert.False(Panel.rankUp.gameObject.activeSelf);
            Assert.True(Panel.rankBack.gameObject.activeSelf);
            // The 60-second refresh asks again for the page on screen.
            int asked = Lines("GiftRank?anchorid=9101");
            // 3600 frames at FrameTime (1/60 s) are 60 seconds of game time, which should produce
            // exactly one more GiftRank request.
            Frames(60 * 60);
            Assert.Equal(asked + 1, Lines("GiftRank?anchorid=9101"));
        }

        [Fact]
        public void ChatFeedShowsFourLinesClearsWhenIdleAndAnEntryCountsUp()
        {
            Start("10001");
            EnterRoom();
            // The argument is four fields split by "[*]". Five lines go in but the feed keeps
            // four, so the first one sent is expected to be gone.
            Message("ReceiveLiveMessage", "20[*]101[*]小桃子[*]欢迎");
            Message("ReceiveLiveMessage", "9[*]0[*]阿明[*]主播好");
            Message("ReceiveLiveMessage", "0[*]104[*]房间[*]八点加播");
            Message("ReceiveLiveMessage", "18[*]7[*]小鱼[*]守护来了");
            Message("ReceiveLiveMessage", "5[*]8[*]星星[*]好听");
            Assert.Equal(4, ChatLines().Count);
            Assert.DoesNotContain(ChatLines(), l => l.Contains("欢迎"));
            // A member_add command raises the online count from 3 to 4 and puts the nickname into
            // the chat room's entry text; 60 frames give it one second to show.
            Message("ReceiveLiveCmdMessage", "{\"action\":\"member_add\",\"userid\":\"10003\",\"nickname\":\"星星\",\"level\":\"6\"}");
            Frames(60);
            Assert.Equal("<color=#a3a3a3>当前在线4人</color>", Panel.currentUser.text);
            Assert.Contains("星星 ", Panel.livecastManager.GetComponent<LCChatRoom>().userText.text);
            // 1080 frames are 18 seconds with no new message, after which the feed is expected
            // empty.
            Frames(18 * 60);
            Assert.Empty(ChatLines());
        }

        [Fact]
        public void QuickMessagePickGoesToTheHost()
        {
            Start("10001");
            EnterRoom();
            Gaze(Live + "Chat/shortMessageBtn");
            // Opening the quick message panel takes its CanvasGroup to full alpha, and six items
            // are expected from the server's short messages.
            Assert.Equal(1f, Panel.ShortMessagePanel.GetComponent<CanvasGroup>().alpha);
            Assert.Equal(6, Panel.ShortMessageContainer.GetComponent<LCShortMessageContainer>().shortMessageItemList.Count);
            Gaze(Live + "Chat/ShortMessagePanel/ShortMessageContainer/shortMessageItem(Clone)#3");
            // Picking an item reaches the host as UnitySendText, which the captured console shows
            // as a [host] line.
            Assert.Contains("[host] UnitySendText(666)", Log);
        }

        [Fact]
        public void GiftPickWithNoBalanceShowsTheNoSeedNotice()
        {
            Start("10001");
            EnterRoom();
            Gaze(Live + "Gift/btnNoticeContainer/giftBtn");
            // User 10001 has a balance of 0 here. The wait covers both the gift list page and the
            // balance reply, since they arrive separately.
            Assert.True(Until(() => GiftNames().Length == 5 && Panel.SeedBalance.text != string.Empty));
            Assert.Equal(new[] { "阳光", "棒棒糖", "玫瑰", "掌声", "跑车" }, GiftNames());
            Assert.Equal("<color=#bebebe>0</color>", Panel.SeedBalance.text);
            // With no balance, the pick shows the noSeed notice, sends nothing to the host and
            // closes the gift panel.
            Gaze(GiftPanel + "giftContainer/giftItemList[1]");
            Assert.True(Notice.noSeed.gameObject.activeSelf);
            Assert.DoesNotContain("UnitySendGift", Log);
            Assert.False(Panel.giftPanel.activeSelf);
        }

        [Fact]
        public void IncomingGiftShowsItsBannerCountsItsComboAndWritesAGiftLine()
        {
            Start("10001");
            EnterRoom();
            // A gift command for giftType 3 with count 12 is expected to yield one banner for that
            // gift with "*12", its image loaded from the server, and a chat line.
            Message("ReceiveLiveCmdMessage", "{\"action\":\"gift\",\"fromUserNickname\":\"阿明\",\"giftType\":\"3\",\"count\":\"12\",\"fromUserAvater\":\"\",\"fromUserLevel\":\"9\"}");
            // 90 frames (1.5 s) leave time for the banner and its image request to land; Single
            // also asserts that exactly one banner is up.
            Frames(90);
            LCGiftNoticeItem banner = Panel.livecastManager.GetComponent<LCGiftSystem>().giftNoticeList.Single().GetComponent<LCGiftNoticeItem>();
            Assert.Equal("<color=#ff64ad>玫瑰</color>", banner.giftName.text);
            Assert.Equal("*12", banner.multiHit.text);
            Assert.Contains(banner.GetComponentsInChildren<RawImage>(), i => i.texture != null && i.texture.name == server.BaseUrl + "/img/gift3.png");
            Assert.Contains(ChatLines(), l => l.Contains("送了12个玫瑰"));
        }

        [Fact]
        public void FollowFadesTheButtonAndTheHostHearsOfItWhenTheRoomIsLeft()
        {
            Start("10001");
            EnterRoom();
            Gaze(Live + "Follow/followAnchor");
            // Until waits for the follow reply's success text, then 120 frames (2 s) let the
            // button fade to alpha 0.
            Assert.True(Until(() => Log.Contains("关注主播成功")));
            Frames(120);
            Assert.Equal(0f, Panel.followAnchor.GetComponent<CanvasGroup>().alpha);
            // The panel exits when the host resets Unity to the main page (here: the next room).
            EnterRoom();
            // Leaving the room is what reports the follow to the host, and afterwards the button
            // no longer takes gaze hits.
            Assert.Contains("[host] changeFollowState()", Log);
            Assert.False(Panel.followAnchor.GetComponent<CanvasGroup>().blocksRaycasts);
        }

        [Fact]
        public void ChangeRoomSwitchesAnchorAndStreamWhenTheHostJoins()
        {
            Start("10001");
            EnterRoom();
            // The click only asks the host to join room 502. The room switches when
            // DidJoinedRoomWithState answers "1", after which the anchor, stream URL and count
            // change, and isGuard is false because 10001 guards 501 only.
            Gaze(Live + "changeRoomBtn");
            Assert.True(Until(() => Log.Contains("[host] UnitySendRoomId(502, 0)")));
            Message("DidJoinedRoomWithState", "1");
            Assert.True(Until(() => Panel.currentUser.text.Contains("当前在线2人")));
            Assert.Equal("<color=#ffffff>阿杰唱歌</color>", Panel.anchorName.text);
            Assert.Equal(server.BaseUrl + "/live/502.flv", SingletonManager<LCLiveManager>.Instance.currentUrl);
            Assert.False(Panel.isGuard);
        }

        [Fact]
        public void ModerationMutesAndKicksOnlyThisUserAndLiveStateSetsTheBadge()
        {
            Start("10001");
            EnterRoom();
            // These messages get no frames in between, so each handler is expected to act within
            // the message itself. The mute shows up on the next attempt to open quick messages.
            Message("ReceiveLiveCmdMessage", "{\"action\":\"op_mute\",\"userid\":\"10001\",\"set\":\"1\"}");
            Gaze(Live + "Chat/shortMessageBtn");
            Assert.True(Notice.mute.gameObject.activeSelf);
            Message("ReceiveLiveCmdMessage", "{\"action\":\"live_stop\"}");
            Assert.True(Panel.isPlayback.activeSelf);
            Assert.Equal("主播已下线，并自动退出房间", Notice.graphicText.text);
            Message("ReceiveLiveCmdMessage", "{\"action\":\"live_start\",\"liveurl\":\"" + server.BaseUrl + "/live/501.flv\"}");
            Assert.False(Panel.isPlayback.activeSelf);
            // A kick aimed at another user must not exit, while a kick of the logged-in user calls
            // the host's exitUnity.
            Message("ReceiveLiveCmdMessage", "{\"action\":\"op_kick\",\"userid\":\"10002\"}");
            Assert.DoesNotContain("exitUnity", Log);
            Message("ReceiveLiveCmdMessage", "{\"action\":\"op_kick\",\"userid\":\"10001\"}");
            Assert.Contains("[host] exitUnity()", Log);
        }

        [Fact]
        public void LoginChangeOneShowsTheTrialExpiredNoticeThenLeaves()
        {
            Start("10001");
            EnterRoom();
            // State "1" picks the trial-over notice rather than the other-device one. The exit is
            // delayed, so it is absent at first and present after 70 frames (about 1.17 s).
            Message("LoginStatedidChange", "1");
            Assert.True(Notice.experienceOver.gameObject.activeSelf);
            Assert.False(Notice.longinOtherDevice.gameObject.activeSelf);
            Assert.DoesNotContain("exitUnity", Log);
            Frames(70);
            Assert.Contains("[host] exitUnity()", Log);
        }

        [Fact]
        public void ReplayResumesAtTheHostsSecondAndReportsWhereItStopped()
        {
            Start("10001");
            // The seek message is delivered through sameFrame, right after SendLiveMessage and
            // before any frame runs.
            EnterRoom("1", "3", null, null, () => Message("SeekReplayPositionToUnity", "30"));
            Assert.Contains("[player] Seek 0.25 (30000 ms)", Log);
            Key(KeyCode.Escape);
            // Escape acts as the back key. Only the start of the reported second is checked, since
            // playback has moved on by some frames.
            Assert.Contains("[host] SeekReplayPositionToiOS(3", Log);
        }

        [Fact]
        public void MobileDataUnloadsWithTheNoticeWifiPlaysAgainAndAnErrorIsShown()
        {
            Start("10001");
            EnterRoom();
            // Loads are counted first, so the check after Wi-Fi returns proves exactly one reload.
            int loads = Lines("[player] Load");
            Message("SendNetWorkStatus", "1");
            Frames(70);
            Assert.Equal("您当前的网络为 2/3/4G", Notice.noticeTxt.text);
            Assert.True(Notice.notice.activeInHierarchy);
            Message("SendNetWorkStatus", "2");
            Frames(70);
            Assert.False(Notice.notice.activeSelf);
            Assert.Equal(loads + 1, Lines("[player] Load"));
            // The host's error text is expected to appear as the notice text unchanged.
            Message("SendLiveError", "直播连接中断");
            Assert.Equal("直播连接中断", Notice.graphicText.text);
        }

        #endregion

        #region Rules

        [Fact]
        public void GiftPagesGoRightToThePartialPageAndLeftOfTheFirstToTheLast()
        {
            // User 10002 is not a guard, which the guard gift check below relies on.
            Start("10002");
            EnterRoom();
            Gaze(Live + "Gift/btnNoticeContainer/giftBtn");
            Assert.True(Until(() => GiftNames().Length == 5));
            Gaze(GiftPanel + "giftRight");
            Assert.True(Until(() => GiftNames().Length == 2));
            Assert.Equal(new[] { "城堡", "守护之心" }, GiftNames());
            Assert.Equal(2, Panel.giftCurrentPage);
            // Not a guard: the guard gift is refused before the balance is looked at.
            Gaze(GiftPanel + "giftContainer/giftItemList[1]");
            Assert.True(Notice.needGuard.gameObject.activeSelf);
            // Left from page 2 goes back to page 1, and left again from page 1 wraps round to the
            // last page, 2.
            Gaze(GiftPanel + "giftLeft");
            Assert.True(Until(() => GiftNames().Length == 5));
            Gaze(GiftPanel + "giftLeft");
            Assert.True(Until(() => GiftNames().Length == 2));
            Assert.Equal(2, Panel.giftCurrentPage);
        }

        [Fact]
        public void GiftPickWithTheBalanceGoesToTheHostAndTheBalanceDrops()
        {
            // Balance 100 and 3 of the second amount. The first pick costs 10 (100 to 90) and
            // reaches the host once.
            server.SetBalance("10001", 100, 3);
            Start("10001");
            EnterRoom();
            Gaze(Live + "Gift/btnNoticeContainer/giftBtn");
            Assert.True(Until(() => GiftNames().Length == 5 && Panel.SeedBalance.text != string.Empty));
            Assert.Equal("<color=#bebebe>100</color>", Panel.SeedBalance.text);
            Gaze(GiftPanel + "giftContainer/giftItemList[1]");
            Assert.Contains("[host] UnitySendGift(2, 9101, 10, 1)", Log);
            Assert.Equal("<color=#bebebe>90</color>", Panel.SeedBalance.text);
            // 5 sunshine is more than the 3 there are.
            Gaze(Live + "Gift/btnNoticeContainer/giftBtn");
            Assert.True(Until(() => GiftNames().Length == 5));
            Gaze(GiftPanel + "giftContainer/giftItemList[3]");
            Assert.True(Notice.noSunny.gameObject.activeSelf);
            // The refused sunshine pick must not add a second UnitySendGift line.
            Assert.Equal(1, Lines("UnitySendGift"));
        }

        [Fact]
        public void ChatLinesGoToTheirTypesPoolAndAnUnknownTypeAddsNone()
        {
            Start("10001");
            EnterRoom();
            // Type 99 is unknown and adds no line. Of the five known lines that follow, the feed
            // keeps the last four, so the type 101 line leaves.
            Message("ReceiveLiveMessage", "3[*]99[*]某人[*]未知类型");
            Message("ReceiveLiveMessage", "20[*]101[*]小桃子[*]a");
            Message("ReceiveLiveMessage", "0[*]103[*]系统[*]b");
            Message("ReceiveLiveMessage", "0[*]104[*]房间[*]c");
            Message("ReceiveLiveMessage", "18[*]7[*]小鱼[*]d");
            Message("ReceiveLiveMessage", "9[*]0[*]阿明[*]e");
            Transform room = Panel.livecastManager.GetComponent<LCChatRoom>().ChatRoom.transform;
            List<GameObject> lines = Active(room);
            // In child order, the expected types are 103 system notice, 104 room notice, 7 guard
            // and 0 plain; IsType requires exactly LCChatItem for the last, not a subclass.
            Assert.Equal(4, lines.Count);
            Assert.NotNull(lines[0].GetComponent<LCSystemNoticeChatItem>());
            Assert.NotNull(lines[1].GetComponent<LCRoomNoticeChatItem>());
            Assert.NotNull(lines[2].GetComponent<LCGuardChatItem>());
            Assert.IsType<LCChatItem>(lines[3].GetComponent<LCChatItem>());
            // The guard line puts a thin space (U+2009) between its tag and the name.
            Assert.Equal("<color=#ffd544>【守护】\u2009小鱼:d</color>", lines[2].GetComponent<LCChatItem>().comment.text);
            // The line that went out (the anchor's) is back in its own pool, not left on screen.
            Assert.DoesNotContain(ChatLines(), l => l.Contains("小桃子:a"));
            Frames(18 * 60);
            Assert.Empty(ChatLines());
        }

        [Fact]
        public void RankPagePastTheEndKeepsTheListAndTellsTheTotal()
        {
            Start("10001");
            EnterRoom();
            // Page 3 is asked for directly. The earlier paging showed 5 + 2 entries, so it lies
            // past the end: a second GiftRank request is logged as empty, the five names stay and
            // the total page count is 2.
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_RANK_CURRENT", 3);
            Assert.True(Until(() => Lines("GiftRank?anchorid=9101") >= 2 && Log.Contains("Rank列表为空")));
            Assert.Equal(5, RankNames().Length);
            Assert.Equal(2, Panel.rankTotalPage);
        }

        [Fact]
        public void FailedRoomChangeShowsNoticeTwelveAndKeepsTheAnchorOnScreen()
        {
            Start("10001");
            EnterRoom();
            Gaze(Live + "changeRoomBtn");
            Assert.True(Until(() => Log.Contains("[host] UnitySendRoomId(502, 0)")));
            // A join answer of "0" shows the change-room failure notice and leaves anchor 9101 in
            // place, as the follow request's anchorid shows.
            Message("DidJoinedRoomWithState", "0");
            Assert.True(Notice.changeRoomFail.gameObject.activeSelf);
            Assert.Equal("<color=#ffffff>小桃子</color>", Panel.anchorName.text);
            Gaze(Live + "Follow/followAnchor");
            Assert.Contains("FollowAnchor?userid=10001&anchorid=9101", Log);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The start's scene and host settings (app/host.json), logged in as userId; the host
        /// opens Unity in VR.
        /// </summary>
        void Start(string userId)
        {
            // The stored answer is what the host returns for isLogin; the nickname is "u" followed
            // by the user id.
            AndroidJavaObject.HostAnswers["isLogin"] = LoginAnswer(userId, "u" + userId);
            Boot();
            // Orientation "0" is sent before the 60 frames (1 s) that let the booted scene settle.
            Message("SendScreenOrientation", "0");
            Frames(60);
        }

        /// <summary>
        /// The host's SendLiveMessage for room 501 (anchor 9101), then frames until the room's
        /// replies are in and the one-second "just entered" window is over.
        /// </summary>
        void EnterRoom(string stat = "2", string mode = "2", string name = "小桃子", string post = "/img/room501.png", Action sameFrame = null)
        {
            // Null name or post falls back to the defaults, so a caller can change only stat and
            // mode and still pass sameFrame.
            Message("SendLiveMessage", "{\"anchorId\":\"9101\",\"anchorName\":\"" + (name ?? "小桃子") + "\",\"anchorHeadImg\":\"" + server.BaseUrl
                + "/img/anchor9101.png\",\"anchorLiveUrl\":\"" + server.BaseUrl + "/live/501.flv\",\"anchorPost\":\"" + server.BaseUrl + (post ?? "/img/room501.png")
                + "\",\"anchorStat\":\"" + stat + "\",\"anchorMode\":\"" + mode + "\",\"isValid\":\"1\"}");
            // This runs with no frame between it and the entry, for host messages that arrive
            // together with SendLiveMessage.
            if (sameFrame != null)
            {
                sameFrame();
            }
            // The condition waits for the online count, the rank, the image cache log and the
            // quick messages together, up to Until's 600 frames.
            Assert.True(Until(() => Panel.currentUser.text.Contains("当前在线") && RankNames().Length > 0 && Log.Contains("InitImgCache : ")
                && Panel.ShortMessageContainer.GetComponent<LCShortMessageContainer>().shortMessageItemList.Count > 0));
            // 70 frames (about 1.17 s) take the room past its one-second "just entered" window.
            Frames(70);
        }

        LCLandscapePanel Panel
        {
            // The type argument makes this call JobScene's generic Panel<T>, not the property
            // itself.
            get { return Panel<LCLandscapePanel>(PanelType.LivecastLandscapePanel); }
        }

        /// <summary>
        /// A gaze click as the start makes it: the gaze enters, the trigger fills, the gaze leaves.
        /// </summary>
        void Gaze(string path)
        {
            // A click is the gaze entering, 72 frames (1.2 s of game time) for the trigger to
            // fill, the gaze leaving, then two frames for the effects.
            EnterGaze(path);
            Frames(72);
            commands.Execute("exit " + path, 0);
            Frames(2);
        }

        /// <summary>
        /// Strips the 15-character "&lt;color=#ffffff&gt;" and the 8-character "&lt;/color&gt;" (15
        /// + 8 = 23). For example, a 25-character text around 小鱼 keeps 25 - 23 = 2 characters.
        /// </summary>
        string[] RankNames()
        {
            // "<color=#ffffff>NAME</color>" on the item's nickName.
            return Active(Panel.RankContainer.transform).Select(go => go.transform.Find("nickName").GetComponent<Text>().text)
                .Select(t => t.Substring(15, t.Length - 23)).ToArray();
        }

        string[] GiftNames()
        {
            // Pooled item slots stay in the list, so only items at alpha 1 count as shown, and
            // their Data is read as GiftVO.
            return Panel.giftContainer.GetComponent<LCGiftContainer>().giftItemList.Where(i => i.GetComponent<CanvasGroup>().alpha == 1f)
                .Select(i => ((GiftVO)i.Data).giftname).ToArray();
        }

        List<string> ChatLines()
        {
            // Each active line's texts are joined with spaces, so a Contains check can match
            // across the name and comment parts.
            return Active(Panel.ChatRoom.transform).Select(go => string.Join(" ", go.GetComponentsInChildren<Text>().Select(t => t.text))).ToList();
        }

        static List<GameObject> Active(Transform parent)
        {
            // Checks activeSelf, not activeInHierarchy, keeps child order, and returns an empty
            // list when no child is active.
            List<GameObject> list = new List<GameObject>();
            for (int i = 0; i < parent.childCount; i++)
            {
                if (parent.GetChild(i).gameObject.activeSelf)
                {
                    list.Add(parent.GetChild(i).gameObject);
                }
            }
            return list;
        }

        /// <summary>
        /// How many lines of the log hold the text.
        /// </summary>
        int Lines(string text)
        {
            // Unlike JobScene.Count, which counts occurrences, this counts log lines, so a line
            // holding the text twice counts once.
            return Log.Split('\n').Count(l => l.Contains(text));
        }

        #endregion
    }
}
