using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the panels under its own GameObject and the order they are shown in.
/// Pages (main, list, player, hand, live) form a stack: showing a page exits the current one,
/// hiding the top page re-enters the one below it, and resetting goes back to the main page.
/// Overlays (the notice) are shown over the current page, which stays entered under them.
/// </summary>
public class PanelManager : SingletonManager<PanelManager>
{
    #region 数据

    private Dictionary<PanelType, BasePanel> panelDic = new Dictionary<PanelType, BasePanel>();

    /// <summary>
    /// The PanelType each panel class is shown under.
    /// </summary>
    private static readonly Dictionary<System.Type, PanelType> panelTypes = new Dictionary<System.Type, PanelType>
    {
        { typeof(MainPagePanel), PanelType.MainPgePanel },
        { typeof(ListPagePanel), PanelType.ListPagePanel },
        { typeof(VideoPanel), PanelType.VideoPanel },
        { typeof(VideoInfobarPanel), PanelType.VideoInfobarPanel },
        { typeof(HandPanel), PanelType.HandPanel },
        { typeof(NoticePanel), PanelType.NoticePanel },
        { typeof(LockPanel), PanelType.LockPanel },
        { typeof(PhoneInfoPanel), PanelType.PhoneInfoPanel },
        { typeof(LCLandscapePanel), PanelType.LivecastLandscapePanel },
        { typeof(LCInfoPanel), PanelType.LivecastInfoPanel },
    };

    /// <summary>
    /// Shown pages, the current one last. Only the last one is entered; the ones below were exited
    /// when they were covered.
    /// </summary>
    private List<BasePanel> panelStack = new List<BasePanel>();

    /// <summary>
    /// Overlays shown over the current page, the latest last. All of them are entered.
    /// </summary>
    private List<BasePanel> overlayList = new List<BasePanel>();

    #endregion

    #region 公开方法

    /// <summary>
    /// Resets every panel to its default state and forgets what was shown. A page or overlay still
    /// entered is exited first, so enter and exit stay paired.
    /// </summary>
    public void InitPanel()
    {
        FindPanels();

        for (int i = overlayList.Count - 1; i >= 0; i--)
        {
            overlayList[i].OnExitImmediate();
        }
        overlayList.Clear();

        if (panelStack.Count > 0)
        {
            panelStack[panelStack.Count - 1].OnExitImmediate();
        }
        panelStack.Clear();

        foreach (BasePanel panel in panelDic.Values)
        {
            panel.SetDefault();
        }
    }

    public T GetPanel<T>(PanelType panelType) where T : BasePanel
    {
        BasePanel panel;
        if (!panelDic.TryGetValue(panelType, out panel) || panel == null)
        {
            FindPanels();
            panelDic.TryGetValue(panelType, out panel);
        }

        if (panel == null)
        {
            Debug.LogError("PanelManager: no panel for " + panelType);
            return null;
        }
        return panel as T;
    }

    /// <summary>
    /// Shows a panel. With isOverlay (the default, used for the notice) it is shown over the current
    /// page, which stays entered. Without it, it becomes the current page: the page shown before
    /// is exited, and comes back when this one is hidden. Showing the page or overlay that is
    /// already shown does nothing.
    /// </summary>
    public void ShowPanel(PanelType panelType, bool isOverlay = true)
    {
        Show(panelType, isOverlay, false);
    }

    /// <summary>
    /// ShowPanel with the panels' immediate enter and exit (no transition).
    /// </summary>
    public void ShowPanelImmediate(PanelType panelType, bool isOverlay)
    {
        Show(panelType, isOverlay, true);
    }

    /// <summary>
    /// Hides the latest overlay (isOverlay) or the current page. Hiding the current page exits it
    /// and re-enters the page below.
    /// </summary>
    public void HidePanel(bool isOverlay)
    {
        if (isOverlay)
        {
            if (overlayList.Count > 0)
            {
                BasePanel overlay = overlayList[overlayList.Count - 1];
                overlayList.RemoveAt(overlayList.Count - 1);
                overlay.OnExit();
            }
            return;
        }

        if (panelStack.Count == 0)
        {
            return;
        }

        BasePanel top = panelStack[panelStack.Count - 1];
        panelStack.RemoveAt(panelStack.Count - 1);
        top.OnExit();

        if (panelStack.Count > 0)
        {
            panelStack[panelStack.Count - 1].OnEnter();
        }
    }

    /// <summary>
    /// Hides one panel wherever it is shown. An overlay is exited; the current page is hidden as by
    /// HidePanel(false); a covered page is only dropped, since it was exited when covered.
    /// A panel that is not shown is left alone.
    /// </summary>
    public void HidePanel(PanelType panelType)
    {
        BasePanel panel = GetPanel<BasePanel>(panelType);
        if (panel == null)
        {
            return;
        }

        if (overlayList.Contains(panel))
        {
            overlayList.Remove(panel);
            panel.OnExit();
            return;
        }

        int index = panelStack.IndexOf(panel);
        if (index < 0)
        {
            return;
        }
        if (index == panelStack.Count - 1)
        {
            HidePanel(false);
        }
        else
        {
            panelStack.RemoveAt(index);
        }
    }

    /// <summary>
    /// Whether the panel is shown as an overlay or is in the page stack.
    /// </summary>
    public bool CheckExist(PanelType panelType)
    {
        BasePanel panel;
        if (!panelDic.TryGetValue(panelType, out panel) || panel == null)
        {
            return false;
        }
        return overlayList.Contains(panel) || panelStack.Contains(panel);
    }

    /// <summary>
    /// Goes back to the main page: the overlays and the current page are exited, the pages between
    /// are dropped, and the main page is entered. Nothing happens when the main page is already
    /// the current page and no overlay is shown.
    /// </summary>
    public void ResetToMain()
    {
        BackToMain(false);
    }

    /// <summary>
    /// ResetToMain that re-enters the main page through MainPagePanel.EnterFuncWithoutSelect,
    /// which skips the login refresh and the featured-list request (used when leaving Unity).
    /// </summary>
    public void ResetToMainWithoutRefreshSelect()
    {
        BackToMain(true);
    }

    #endregion

    #region 私有方法

    private void Show(PanelType panelType, bool isOverlay, bool isImmediate)
    {
        BasePanel panel = GetPanel<BasePanel>(panelType);
        if (panel == null)
        {
            return;
        }

        if (isOverlay)
        {
            if (overlayList.Contains(panel))
            {
                return;
            }
            overlayList.Add(panel);
            Enter(panel, isImmediate);
            return;
        }

        BasePanel top = panelStack.Count > 0 ? panelStack[panelStack.Count - 1] : null;
        if (top == panel)
        {
            return;
        }

        // A panel shown as an overlay that becomes a page is exited as an overlay first.
        if (overlayList.Remove(panel))
        {
            Exit(panel, isImmediate);
        }

        if (top != null)
        {
            Exit(top, isImmediate);
        }
        // A page already further down the stack moves to the top; it is not entered twice.
        panelStack.Remove(panel);
        panelStack.Add(panel);
        Enter(panel, isImmediate);
    }

    private void BackToMain(bool withoutRefreshSelect)
    {
        MainPagePanel mainPage = GetPanel<MainPagePanel>(PanelType.MainPgePanel);

        for (int i = overlayList.Count - 1; i >= 0; i--)
        {
            overlayList[i].OnExit();
        }
        overlayList.Clear();

        BasePanel top = panelStack.Count > 0 ? panelStack[panelStack.Count - 1] : null;
        if (top == mainPage && top != null)
        {
            panelStack.Clear();
            panelStack.Add(mainPage);
            return;
        }

        if (top != null)
        {
            top.OnExit();
        }
        panelStack.Clear();

        if (mainPage == null)
        {
            return;
        }
        panelStack.Add(mainPage);
        if (withoutRefreshSelect)
        {
            mainPage.EnterFuncWithoutSelect();
        }
        else
        {
            mainPage.OnEnter();
        }
    }

    private void Enter(BasePanel panel, bool isImmediate)
    {
        if (isImmediate)
        {
            panel.OnEnterImmediate();
        }
        else
        {
            panel.OnEnter();
        }
    }

    private void Exit(BasePanel panel, bool isImmediate)
    {
        if (isImmediate)
        {
            panel.OnExitImmediate();
        }
        else
        {
            panel.OnExit();
        }
    }

    /// <summary>
    /// Maps every BasePanel under this object, active or not, to its PanelType by its class.
    /// Runs on first use, because LCAppInit and the ads ask for panels in Awake, before InitPanel.
    /// </summary>
    private void FindPanels()
    {
        foreach (BasePanel panel in GetComponentsInChildren<BasePanel>(true))
        {
            PanelType panelType;
            if (panelTypes.TryGetValue(panel.GetType(), out panelType))
            {
                panelDic[panelType] = panel;
            }
        }
    }

    #endregion
}
