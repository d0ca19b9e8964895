/*
 * Drives PanelManager through the real panels that Boot creates and checks which page game objects
 * are active and which panel types CheckExist still reports. The four tests share one order of
 * calls: show the main page, show the list page on top, then hide, notice or reset, and read the
 * outcome from activeSelf and CheckExist. A reset's refresh is detected by writing a marker string
 * into the main page's UserNameText and checking whether it survives.
 */
using UnityEngine;
using Xunit;

namespace VeltaTia.Tests
{
    /// <summary>
    /// PanelManager's order through the real panels: a page covers the one before it and hiding it
    /// brings that one back; the notice shows over the page; resetting goes back to the main page,
    /// refreshing it or not.
    /// </summary>
    public class PanelManagerTests : JobScene
    {
        /// <summary>
        /// Filled once per test in the constructor; every Fact gets a freshly booted scene, so no
        /// panel state carries over between tests.
        /// </summary>
        readonly PanelManager panelManager;
        readonly MainPagePanel mainPage;
        readonly ListPagePanel listPage;
        readonly NoticePanel notice;

        public PanelManagerTests()
        {
            Boot();
            panelManager = Panels;
            // MainPgePanel is the enum member's real spelling and must be kept as written.
            mainPage = Panel<MainPagePanel>(PanelType.MainPgePanel);
            listPage = Panel<ListPagePanel>(PanelType.ListPagePanel);
            notice = Notice;
        }

        [Fact]
        public void APageCoversThePreviousOneUntilItIsHidden()
        {
            panelManager.ShowPanel(PanelType.MainPgePanel, false);
            Assert.True(mainPage.gameObject.activeSelf);

            panelManager.ShowPanel(PanelType.ListPagePanel, false);
            Assert.False(mainPage.gameObject.activeSelf);
            Assert.True(listPage.gameObject.activeSelf);
            // A covered page is hidden but still registered, which is what lets HidePanel bring it
            // back.
            Assert.True(panelManager.CheckExist(PanelType.MainPgePanel));

            // Showing the current page again enters nothing twice.
            panelManager.ShowPanel(PanelType.ListPagePanel, false);
            Assert.True(listPage.gameObject.activeSelf);

            // After one hide only the main page is left: the second ShowPanel of the list page
            // pushed nothing extra, or this hide would leave the list page showing.
            panelManager.HidePanel(false);
            Assert.False(listPage.gameObject.activeSelf);
            Assert.True(mainPage.gameObject.activeSelf);
            Assert.False(panelManager.CheckExist(PanelType.ListPagePanel));
        }

        [Fact]
        public void TheNoticeShowsOverThePageWhichStaysEntered()
        {
            panelManager.ShowPanel(PanelType.MainPgePanel, false);
            Assert.False(panelManager.CheckExist(PanelType.NoticePanel));

            // SetNotice(1) shows the notice; the checks below show it becomes visible, blocks
            // raycasts and leaves the page under it active.
            notice.SetNotice(1);
            Assert.True(panelManager.CheckExist(PanelType.NoticePanel));
            Assert.True(notice.notice.activeSelf);
            Assert.True(notice.GetComponent<CanvasGroup>().blocksRaycasts);
            Assert.True(mainPage.gameObject.activeSelf);

            // Pages change under the notice.
            panelManager.ShowPanel(PanelType.ListPagePanel, false);
            Assert.True(panelManager.CheckExist(PanelType.NoticePanel));

            // SetNotice(2) is the reverse: the notice leaves the register, hides and lets raycasts
            // through again.
            notice.SetNotice(2);
            Assert.False(panelManager.CheckExist(PanelType.NoticePanel));
            Assert.False(notice.notice.activeSelf);
            Assert.False(notice.GetComponent<CanvasGroup>().blocksRaycasts);
            Assert.True(listPage.gameObject.activeSelf);
        }

        [Fact]
        public void ResetGoesBackToTheMainPageAndRefreshesIt()
        {
            // Marked ready before the reset, with the scene in the same state as in the next test.
            SingletonManager<VELTATIAManager>.Instance.isReady = true;
            panelManager.ShowPanel(PanelType.MainPgePanel, false);
            panelManager.ShowPanel(PanelType.ListPagePanel, false);
            notice.SetNotice(3);
            // Marker text; ResetToMain counts as having refreshed the main page only if it
            // replaces this.
            mainPage.UserNameText.text = "before";

            panelManager.ResetToMain();

            Assert.False(listPage.gameObject.activeSelf);
            Assert.True(mainPage.gameObject.activeSelf);
            Assert.False(panelManager.CheckExist(PanelType.NoticePanel));
            Assert.False(panelManager.CheckExist(PanelType.ListPagePanel));
            Assert.NotEqual("before", mainPage.UserNameText.text);

            // Back from the main page itself there is nothing to reset.
            mainPage.UserNameText.text = "again";
            // The main page is already current here, so the marker must come through unchanged.
            panelManager.ResetToMain();
            Assert.Equal("again", mainPage.UserNameText.text);
        }

        [Fact]
        public void ResetWithoutRefreshSelectReentersTheMainPageWithoutRefreshingIt()
        {
            SingletonManager<VELTATIAManager>.Instance.isReady = true;
            panelManager.ShowPanel(PanelType.MainPgePanel, false);
            panelManager.ShowPanel(PanelType.ListPagePanel, false);
            mainPage.UserNameText.text = "before";

            panelManager.ResetToMainWithoutRefreshSelect();

            Assert.False(listPage.gameObject.activeSelf);
            Assert.True(mainPage.gameObject.activeSelf);
            Assert.True(SingletonManager<UIManager>.Instance.isShowCursor);
            // Unlike ResetToMain, this reset leaves the marker untouched while still showing the
            // main page and the cursor.
            Assert.Equal("before", mainPage.UserNameText.text);
        }
    }
}
