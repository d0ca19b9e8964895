using ContentServer;
using UnityEngine;
using Xunit;

namespace VeltaTia.Tests
{
    /// <summary>
    /// NetworkManager against the content server replacement, started in-process on a free
    /// loopback port: a request the server fails reaches the callers' failure path.
    /// </summary>
    public class NetworkTests : JobScene
    {
        readonly ContentData data = ContentData.Load(DataDir);

        public NetworkTests()
        {
            Boot();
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
    }
}
