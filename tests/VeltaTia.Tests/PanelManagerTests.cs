using System;
using System.Reflection;
using UGUIExt;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace VeltaTia.Tests
{
    /// <summary>
    /// PanelManager's order through the real panels: a page covers the one before it and hiding it
    /// brings that one back; the notice shows over the page; resetting goes back to the main page,
    /// refreshing it or not.
    /// </summary>
    public class PanelManagerTests
    {
        PanelManager panelManager;
        MainPagePanel mainPage;
        ListPagePanel listPage;
        NoticePanel notice;

        public PanelManagerTests()
        {
            JobScene.Reset();
            SingletonWithoutMono<MessageCenter>.Instance.Init();

            // The players' managers, switched on after the players are bound, as MainManager.Awake
            // does it.
            VideoManager videoManager = Disabled<VideoManager>();
            videoManager.androidPlayer = new GameObject("androidPlayer").AddComponent<MediaPlayerCtrl>();
            LCLiveManager liveManager = Disabled<LCLiveManager>();
            liveManager.androidPlayer = new GameObject("liveAndroidPlayer").AddComponent<MediaPlayerCtrl>();
            ADManager adManager = new GameObject("ADManager").AddComponent<ADManager>();
            Fill(adManager);
            new GameObject("UIManager").AddComponent<UIManager>().cursor = new GameObject("cursor");
            VeltaTiaResourceManager resources = new GameObject("VeltaTiaResourceManager").AddComponent<VeltaTiaResourceManager>();
            resources.loadImg = new GameObject("loadImg");

            panelManager = new GameObject("PanelManager").AddComponent<PanelManager>();
            mainPage = Panel<MainPagePanel>();
            listPage = Panel<ListPagePanel>();
            notice = Panel<NoticePanel>();
            Panel<VideoPanel>().vrNoticeContainer = new GameObject("vrNoticeContainer").AddComponent<CanvasGroup>();
            HandPanel handPanel = Panel<HandPanel>();
            handPanel.handNoticeContainer = new GameObject("handNoticeContainer").AddComponent<CanvasGroup>();
            handPanel.hideMoreVideo = new GameObject("hideMoreVideo").AddComponent<Button>();

            Fill(mainPage);
            mainPage.selectItems = new SelectItem[0];
            GameObject menuPrefab = new GameObject("menuPrefab");
            new GameObject("graphic").AddComponent<SelectableGraphic>().transform.SetParent(menuPrefab.transform, false);
            mainPage.UserDataGrid._prefab = menuPrefab;
            resources.menuPrefab = menuPrefab;
            resources.pagePrefab = menuPrefab;

            Fill(listPage);
            listPage.listMenuGrid.gameObject.AddComponent<GridLayoutGroup>();
            foreach (Component button in new Component[] { listPage.leftClickBtn, listPage.rightClickBtn, listPage.backBtn.transform, listPage.recenterBtn.transform })
            {
                button.gameObject.AddComponent<Image>();
                button.gameObject.AddComponent<TriggerController>();
            }

            notice.gameObject.AddComponent<CanvasGroup>();
            Fill(notice);

            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.SetEnvironment(EnvironmentEnum.Editor);
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentADEnvironment.InitAD();
            videoManager.enabled = true;
            liveManager.enabled = true;

            panelManager.InitPanel();
        }

        [Fact]
        public void APageCoversThePreviousOneUntilItIsHidden()
        {
            panelManager.ShowPanel(PanelType.MainPgePanel, false);
            Assert.True(mainPage.gameObject.activeSelf);

            panelManager.ShowPanel(PanelType.ListPagePanel, false);
            Assert.False(mainPage.gameObject.activeSelf);
            Assert.True(listPage.gameObject.activeSelf);
            Assert.True(panelManager.CheckExist(PanelType.MainPgePanel));

            // Showing the current page again enters nothing twice.
            panelManager.ShowPanel(PanelType.ListPagePanel, false);
            Assert.True(listPage.gameObject.activeSelf);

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

            notice.SetNotice(1);
            Assert.True(panelManager.CheckExist(PanelType.NoticePanel));
            Assert.True(notice.notice.activeSelf);
            Assert.True(notice.GetComponent<CanvasGroup>().blocksRaycasts);
            Assert.True(mainPage.gameObject.activeSelf);

            // Pages change under the notice.
            panelManager.ShowPanel(PanelType.ListPagePanel, false);
            Assert.True(panelManager.CheckExist(PanelType.NoticePanel));

            notice.SetNotice(2);
            Assert.False(panelManager.CheckExist(PanelType.NoticePanel));
            Assert.False(notice.notice.activeSelf);
            Assert.False(notice.GetComponent<CanvasGroup>().blocksRaycasts);
            Assert.True(listPage.gameObject.activeSelf);
        }

        [Fact]
        public void ResetGoesBackToTheMainPageAndRefreshesIt()
        {
            SingletonManager<VELTATIAManager>.Instance.isReady = true;
            panelManager.ShowPanel(PanelType.MainPgePanel, false);
            panelManager.ShowPanel(PanelType.ListPagePanel, false);
            notice.SetNotice(3);
            mainPage.UserNameText.text = "before";

            panelManager.ResetToMain();

            Assert.False(listPage.gameObject.activeSelf);
            Assert.True(mainPage.gameObject.activeSelf);
            Assert.False(panelManager.CheckExist(PanelType.NoticePanel));
            Assert.False(panelManager.CheckExist(PanelType.ListPagePanel));
            Assert.NotEqual("before", mainPage.UserNameText.text);

            // Back from the main page itself there is nothing to reset.
            mainPage.UserNameText.text = "again";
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
            Assert.Equal("before", mainPage.UserNameText.text);
        }

        #region Scene

        T Panel<T>() where T : BasePanel
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.transform.SetParent(panelManager.transform, false);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        static T Disabled<T>() where T : MonoBehaviour
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            T component = go.AddComponent<T>();
            component.enabled = false;
            go.SetActive(true);
            return component;
        }

        /// <summary>
        /// What the inspector would have set: every empty public GameObject or component field of the
        /// behaviour gets a child object (with the component), every array an empty one.
        /// </summary>
        static void Fill(MonoBehaviour behaviour)
        {
            foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = field.FieldType;
                if (field.GetValue(behaviour) != null && !(field.GetValue(behaviour) is UnityEngine.Object o && o == null))
                {
                    continue;
                }
                if (type.IsArray)
                {
                    field.SetValue(behaviour, Array.CreateInstance(type.GetElementType(), 0));
                    continue;
                }
                if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
                {
                    continue;
                }

                GameObject child = new GameObject(field.Name);
                child.transform.SetParent(behaviour.transform, false);
                if (type == typeof(GameObject))
                {
                    field.SetValue(behaviour, child);
                }
                else if (typeof(Transform).IsAssignableFrom(type))
                {
                    field.SetValue(behaviour, child.transform);
                }
                else
                {
                    Type concrete = type == typeof(Graphic) ? typeof(Image) : type;
                    field.SetValue(behaviour, child.AddComponent(concrete));
                }
            }
        }

        #endregion
    }
}
