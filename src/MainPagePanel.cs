/*
 * Drives the home screen of a VR video browser: it shows a loading overlay, the signed-in user's
 * name and avatar, a row of featured items, and a user menu grid, and it opens the list page for
 * 3D, panorama or user videos. Requests go out through MessageCenter dispatches on
 * AreaCode.VIDEO_LIST or AreaCode.USER, and replies come back through Execute, which routes them
 * to the grid and slot fillers. Entry subscribes to messages and the network-change event, and
 * ExitFunc removes both, so the two must stay paired. Button and grid listeners are wired only on
 * the first entry. The list page's grids are configured from here, and both they and the user grid
 * share the same menu prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using Libs.Core;
using System.Text.RegularExpressions;
using UnityEngine.UI;
using Libs.Utils;
using UGUIExt;

/// <summary>
/// Home-screen panel. Entry wires listeners once, re-subscribes messages and the network event on
/// every entry, and pulls login and featured data only after VELTATIAManager reports ready.
/// </summary>
public class MainPagePanel : BasePanel
{

    /// <summary>
    /// Clicking either image dispatches INIT_VIDEO_REQUEST for its video kind; the reply arrives as
    /// INIT_VIDEO_REQUEST_COMPLETE and opens the list page.
    /// </summary>
    public TriggerController threeDImg;
    public TriggerController panoramaImg;

    public TriggerController backBtn;
    public TriggerController recenterBtn;

    public GameObject classifyPanel;
    public GameObject SelectedPanel;
    public GameObject UserMenuPanel;
    public GameObject loadImg;
    public GameObject loadBG;
    public Texture2D logoutTexture;
    public Texture2D defaultLoginTexture;
    public RawImage headImg;
    public Text UserNameText;
    /// <summary>
    /// Featured-item slots, filled in order from the SET_SELECT_VIDEO_LIST reply; slots beyond the
    /// reply's count keep their previous Data.
    /// </summary>
    public SelectItem[] selectItems;
    /// <summary>
    /// User menu grid, capped at four cells by InitMainPagePanelUserDataGrid; Update enables cells
    /// 2 and 3 only while a user is logged in.
    /// </summary>
    public DataGrid UserDataGrid;
    /// <summary>
    /// Rollover sprites swapped onto menu cells: focus for the home and 3D/panorama menus,
    /// focus_wide when the list is opened from the user menu.
    /// </summary>
    public Sprite focus;
    public Sprite focus_wide;
    public CanvasGroup userCanvasGroup;    

    private static Listener onSearchBtnClick;
    private static Listener onCloseBtnClick;
    private static Dictionary<string, int> searchHistoryDic;

    void Update()
    {
        // The loading overlay stays up until featured data can be fetched, unless a NoticePanel
        // exists, so a network notice is not hidden behind the spinner.
        if (SingletonManager<VELTATIAManager>.Instance.canGetSelectedData ||
            SingletonManager<PanelManager>.Instance.CheckExist(PanelType.NoticePanel))
        {
            loadImg.EMSetActive(false);
            loadBG.EMSetActive(false);
        }
        else {
            loadImg.EMSetActive(true);
            loadBG.EMSetActive(true);
        }

        
        // Reapplied every frame so the login-only cells follow UserGlobal.USER_LOGIN without an
        // explicit refresh call.
        if (UserDataGrid.cellList.Count>0)
        {
            UserDataGrid.cellList[2].enabled = UserGlobal.USER_LOGIN;
            UserDataGrid.cellList[3].enabled = UserGlobal.USER_LOGIN;
        }

        // Escape on the home page quits the application instead of navigating back.
        if (Input.GetKeyDown(KeyCode.Escape))
        {                    
            Debug.Log("MainPageBack");                       
            SingletonManager<MainManager>.Instance.Quit(true, true);                        
        }
    }

    public override void OnEnter()
    {
        base.OnEnter();

        EnterFunc();
    }

    public override void OnEnterImmediate()
    {
        base.OnEnterImmediate();

        EnterFunc();
    }

    /// <summary>
    /// Shared body of OnEnter and OnEnterImmediate. Each entry subscribes again, so it relies on
    /// ExitFunc having removed the previous subscriptions. Otherwise every message or network
    /// change would be handled twice.
    /// </summary>
    void EnterFunc()
    {
        AddMessage();
        // Listener wiring uses +=, so it runs only on the first entry; repeating it would stack
        // duplicate handlers on the buttons and grids.
        if (isFirstEnter)
        {
            isFirstEnter = false;

            EventTriggerListener.Get(classifyPanel).onEnter += __onFocus;
            EventTriggerListener.Get(SelectedPanel).onEnter += __onFocus;
            EventTriggerListener.Get(UserMenuPanel).onEnter += __onFocus;

            // The list page's grids are configured here, not in ListPagePanel. The page grid holds
            // up to 6 cells and the menu grid up to 8. The menu grid uses the same menuPrefab as
            // UserDataGrid, so sprite changes made to one prefab affect both.
            ListPagePanel listPagePanel = SingletonManager<PanelManager>.Instance.GetPanel<ListPagePanel>(PanelType.ListPagePanel);
            listPagePanel.listPageGrid.minimumDataLength = 0;
            listPagePanel.listPageGrid.maximumDataLength = 6;
            listPagePanel.listPageGrid._prefab = SingletonManager<VeltaTiaResourceManager>.Instance.pagePrefab;
            listPagePanel.listPageGrid.onSelectionChanged += listPagePanel.__onPageGridSelectionChanged;

            listPagePanel.listMenuGrid.minimumDataLength = 0;
            listPagePanel.listMenuGrid.maximumDataLength = 8;
            listPagePanel.listMenuGrid._prefab = SingletonManager<VeltaTiaResourceManager>.Instance.menuPrefab;
            listPagePanel.listMenuGrid.onSelectionChanged += listPagePanel.__onGridSelectionChanged;

            recenterBtn.listener += SingletonManager<UIManager>.Instance.Recenter;
            backBtn.listener += () =>
            {
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.videoWillStop();
                SingletonManager<MainManager>.Instance.Quit(true, true);
            };
            threeDImg.listener += __open3DPagePanel;
            panoramaImg.listener += __openPanoramaPagePanel;

            InitSelectedDataGrid();
            // Asks for the user menu entries; the reply, INIT_MAIN_PAGE_USER_MENU_COMPLETE, fills
            // UserDataGrid. Its observer was already added by AddMessage above.
            SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.VIDEO_LIST, "INIT_MAIN_PAGE_USER_MENU", null);
        }

        // Paired with RemoveEvent in ExitFunc so exactly one network handler is attached while the
        // panel is shown.
        AddEvent();

        SingletonManager<UIManager>.Instance.isShowCursor = true;
        SingletonManager<UIManager>.Instance.cursor.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 10);
        SingletonManager<UIManager>.Instance.cursor.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0.4f, 0.4f);
        SingletonManager<VeltaTiaResourceManager>.Instance.loadImg.GetComponent<RectTransform>().sizeDelta = new Vector2(0.6f, 0.6f);

        HandPanel handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);
        VideoPanel videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
        // Shows the VR notice and lets it take raycasts, while hiding the hand notice and letting
        // raycasts pass through it.
        videoPanel.vrNoticeContainer.alpha = 1;
        videoPanel.vrNoticeContainer.blocksRaycasts = true;
        handPanel.handNoticeContainer.alpha = 0;
        handPanel.handNoticeContainer.blocksRaycasts = false;

        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentADEnvironment.showHomeAD();

        // Before the manager is ready, no login or featured data is requested. __onNetworkChange
        // triggers both later when the state becomes Data or Wifi.
        if (!SingletonManager<VELTATIAManager>.Instance.isReady)
        {
            return;
        }
        RefreshLoginView(true);
        GetSelectedData();

        // Restores the narrow focus sprite on the shared menu prefab and on existing cells,
        // including inactive ones, because the user-menu handler may have switched them to
        // focus_wide.
        UserDataGrid._prefab.GetComponentInChildren<SelectableGraphic>().spriteState.rolloverSprite = focus;
        foreach (var item in UserDataGrid.GetComponentsInChildren<SelectableGraphic>(true))
        {
            item.spriteState.rolloverSprite = focus;
        }
        // Clears the selection so returning to the home page leaves no user menu cell highlighted,
        // and the same entry can fire a selection change again.
        UserDataGrid.selectedIndex = -1;

        SingletonManager<VideoManager>.Instance.isNeedToCheckNetwork = true;
        RenderSettings.skybox = SingletonManager<VeltaTiaResourceManager>.Instance.skyboxHome;
    }

    /// <summary>
    /// Variant of EnterFunc that calls base.OnEnter itself. When ready, it skips RefreshLoginView
    /// and GetSelectedData, so the name, avatar and featured slots keep whatever they last showed.
    /// All other setup, and its first-entry wiring, match EnterFunc.
    /// </summary>
    public void EnterFuncWithoutSelect()
    {
        base.OnEnter();
        AddMessage();
        if (isFirstEnter)
        {
            isFirstEnter = false;

            EventTriggerListener.Get(classifyPanel).onEnter += __onFocus;
            EventTriggerListener.Get(SelectedPanel).onEnter += __onFocus;
            EventTriggerListener.Get(UserMenuPanel).onEnter += __onFocus;

            ListPagePanel listPagePanel = SingletonManager<PanelManager>.Instance.GetPanel<ListPagePanel>(PanelType.ListPagePanel);
            listPagePanel.listPageGrid.minimumDataLength = 0;
            listPagePanel.listPageGrid.maximumDataLength = 6;
            listPagePanel.listPageGrid._prefab = SingletonManager<VeltaTiaResourceManager>.Instance.pagePrefab;
            listPagePanel.listPageGrid.onSelectionChanged += listPagePanel.__onPageGridSelectionChanged;

            listPagePanel.listMenuGrid.minimumDataLength = 0;
            listPagePanel.listMenuGrid.maximumDataLength = 8;
            listPagePanel.listMenuGrid._prefab = SingletonManager<VeltaTiaResourceManager>.Instance.menuPrefab;
            listPagePanel.listMenuGrid.onSelectionChanged += listPagePanel.__onGridSelectionChanged;

            recenterBtn.listener += SingletonManager<UIManager>.Instance.Recenter;
            backBtn.listener += () =>
            {
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.videoWillStop();
                SingletonManager<MainManager>.Instance.Quit(true, true);
            };
            threeDImg.listener += __open3DPagePanel;
            panoramaImg.listener += __openPanoramaPagePanel;
                        
            InitSelectedDataGrid();
            SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.VIDEO_LIST, "INIT_MAIN_PAGE_USER_MENU", null);            
        }

        AddEvent();

        SingletonManager<UIManager>.Instance.isShowCursor = true;
        Debug.Log("Change");
        SingletonManager<UIManager>.Instance.cursor.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 10);
        SingletonManager<UIManager>.Instance.cursor.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0.4f, 0.4f);
        SingletonManager<VeltaTiaResourceManager>.Instance.loadImg.GetComponent<RectTransform>().sizeDelta = new Vector2(0.6f, 0.6f);

        HandPanel handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);
        VideoPanel videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
        videoPanel.vrNoticeContainer.alpha = 1;
        videoPanel.vrNoticeContainer.blocksRaycasts = true;
        handPanel.handNoticeContainer.alpha = 0;
        handPanel.handNoticeContainer.blocksRaycasts = false;

        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentADEnvironment.showHomeAD();

        if (!SingletonManager<VELTATIAManager>.Instance.isReady)
        {
            return;
        }

        UserDataGrid._prefab.GetComponentInChildren<SelectableGraphic>().spriteState.rolloverSprite = focus;
        foreach (var item in UserDataGrid.GetComponentsInChildren<SelectableGraphic>(true))
        {
            item.spriteState.rolloverSprite = focus;
        }
        UserDataGrid.selectedIndex = -1;

        SingletonManager<VideoManager>.Instance.isNeedToCheckNetwork = true;
        RenderSettings.skybox = SingletonManager<VeltaTiaResourceManager>.Instance.skyboxHome;
    }

    public override void OnExit()
    {
        base.OnExit();

        ExitFunc();
    }

    public override void OnExitImmediate()
    {
        base.OnExitImmediate();

        ExitFunc();
    } 

    /// <summary>
    /// Shared body of OnExit and OnExitImmediate; undoes the per-entry subscriptions and hides the
    /// cursor and home advertisement.
    /// </summary>
    void ExitFunc()
    {
        RemoveMessage();

        RemoveEvent();

        SingletonManager<UIManager>.Instance.isShowCursor = false;

        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentADEnvironment.hideHomeAD();
    }

    void AddEvent()
    {
        SingletonManager<VELTATIAManager>.Instance.OnNetworkChange += __onNetworkChange;
    }

    void RemoveEvent()
    {
        SingletonManager<VELTATIAManager>.Instance.OnNetworkChange -= __onNetworkChange;
    }

    void AddMessage()
    {
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Add("INIT_MAIN_PAGE_USER_MENU_COMPLETE", this);
        
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Add("INIT_VIDEO_REQUEST_COMPLETE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Add("SET_SELECT_VIDEO_LIST", this);
    }

    void RemoveMessage()
    {
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Remove("INIT_MAIN_PAGE_USER_MENU_COMPLETE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Remove("INIT_VIDEO_REQUEST_COMPLETE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Remove("SET_SELECT_VIDEO_LIST", this);
    }

    /// <summary>
    /// Routes replies from MessageCenter by event code. Payloads are cast with as, so a payload of
    /// another type arrives at the handler as null.
    /// </summary>
    public override void Execute(string eventCode, object message)
    {
        base.Execute(eventCode, message);
        switch (eventCode)
        {
            case "INIT_MAIN_PAGE_USER_MENU_COMPLETE":
                List<ListMenuVo> tempListMenuVoList = message as List<ListMenuVo>;
                InitMainPagePanelUserDataGrid(tempListMenuVoList);
                break;            
            case "INIT_VIDEO_REQUEST_COMPLETE":
                VideoListMenuValueObject tempVideoListMenuValueObject = message as VideoListMenuValueObject;
                OpenListPagePanel(tempVideoListMenuValueObject);
                break;
            case "SET_SELECT_VIDEO_LIST":
                List<SelectVO> selectVOList = message as List<SelectVO>;
                SetSelectData(selectVOList);
                break;
        }
    }

    #region PrivateMethod
    /// <summary>
    /// Clears every featured slot once on first entry, before any SET_SELECT_VIDEO_LIST reply has
    /// arrived.
    /// </summary>
    void InitSelectedDataGrid()
    {
        for (int i = 0; i < selectItems.Length; i++)
        {
            selectItems[i].Data = null;
        }
    }

    /// <summary>
    /// With needCheckReady false, the readiness gate is skipped and only the text is updated. The
    /// avatar load runs only when the flag is true.
    /// </summary>
    public void RefreshLoginView(bool needCheckReady = true)
    {
        if (!SingletonManager<VELTATIAManager>.Instance.isReady && needCheckReady)
        {
            return;
        }

        // UserGlobal is read right after this dispatch, so the view shows whatever login state it
        // holds once the dispatch returns.
        SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.USER, "GET_LOGIN_INFO", null);
        if (UserGlobal.USER_LOGIN)
        {            
            string userName = UserGlobal.USER_NICKNAME;
            // Names up to 10 characters are shown whole; longer ones are cut to 10 characters plus
            // "...".
            if (userName.Length > 10)
            {
                UserNameText.text = userName.Substring(0, 10) + "...";
                // An 11-character string made of 1, then 3, 4, 5, 7 or 8, then nine digits
                // replaces the truncated text with a mask. The first 3 and last 4 characters are
                // kept, so 13900001111 shows as 139****1111. Such strings always reach this branch
                // because 11 exceeds the 10-character limit.
                Regex regex = new Regex("^[1][34578][0-9]\\d{8}$");
                if (regex.IsMatch(userName))
                {
                    UserNameText.text = userName.Substring(0, 3) + "****" + userName.Substring(7, 4);
                }
            }
            else
            {
                UserNameText.text = userName;
            }

            if (needCheckReady)
            {
                SingletonManager<NetworkManager>.Instance.LoadHeadImg(UserGlobal.USER_AVATAR, headImg, defaultLoginTexture);
            }
        }
        else
        {
            // Logged-out state shows a fixed prompt and the logout texture in place of name and
            // avatar.
            UserNameText.text = "部分功能需登录后使用";
            headImg.GetComponent<RawImage>().texture = logoutTexture;
        }
    }

    /// <summary>
    /// Only requests the data; the reply arrives as SET_SELECT_VIDEO_LIST and is applied by
    /// SetSelectData through Execute.
    /// </summary>
    public void GetSelectedData()
    {
        if (!SingletonManager<VELTATIAManager>.Instance.isReady)
        {
            return;
        }
        SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.VIDEO_LIST, "GET_SELECT_VIDEO_LIST", null);
    }

    void SetSelectData(List<SelectVO> selectData)
    {
        // Replies that arrive while the panel's object is inactive are dropped, not queued.
        if (!gameObject.activeSelf)
        {
            return;
        }
        // Copies the lesser of the two counts. With 3 items and 5 slots, slots 0–2 are filled and
        // slots 3–4 keep their earlier Data; with 7 items and 5 slots, items 5 and 6 are ignored.
        if (selectData.Count >= selectItems.Length)
        {
            for (int i = 0; i < selectItems.Length; i++)
            {
                selectItems[i].Data = selectData[i];
            }
        }
        else
        {
            for (int i = 0; i < selectData.Count; i++)
            {
                selectItems[i].Data = selectData[i];
            }
        }
    }
    /// <summary>
    /// Rebuilds the user menu from the INIT_MAIN_PAGE_USER_MENU_COMPLETE reply: it clears the grid,
    /// allows up to 4 cells, uses the shared menu prefab and starts with no selection.
    /// </summary>
    void InitMainPagePanelUserDataGrid(List<ListMenuVo> menuList)
    {
        UserDataGrid.Reset();
        UserDataGrid.minimumDataLength = 0;
        UserDataGrid.maximumDataLength = 4;
        UserDataGrid._prefab = SingletonManager<VeltaTiaResourceManager>.Instance.menuPrefab;
        // The selection handler is added on every call, not only the first.
        UserDataGrid.onSelectionChanged += __onUserPanelSelectionChanged;
        UserDataGrid.datalist = menuList.ToArray();
        UserDataGrid.selectedIndex = -1;
    }

    /// <summary>
    /// Handles INIT_VIDEO_REQUEST_COMPLETE. Both list grids are reset, but only the menu grid is
    /// filled. PaintImmediately builds its cells before the panel is shown, so they exist when
    /// ShowPanel runs.
    /// </summary>
    void OpenListPagePanel(VideoListMenuValueObject videoListMenuValueObject)
    {
        ListPagePanel listPagePanel = SingletonManager<PanelManager>.Instance.GetPanel<ListPagePanel>(PanelType.ListPagePanel);
        listPagePanel.menuTitleTxt.text = videoListMenuValueObject.title;
        listPagePanel.listMenuGrid.Reset();
        listPagePanel.listPageGrid.Reset();
        listPagePanel.listMenuGrid.datalist = videoListMenuValueObject.menuList.ToArray();
        listPagePanel.listMenuGrid.PaintImmediately();
        listPagePanel.IsUserVideo = videoListMenuValueObject.isUserVideo;
        SingletonManager<PanelManager>.Instance.ShowPanel(PanelType.ListPagePanel, false);
    }

    /// <summary>
    /// Uses the narrow focus sprite on the list menu and starts its selection at index 0 before
    /// requesting the 3D list.
    /// </summary>
    void __open3DPagePanel()
    {
        ListPagePanel listPagePanel = SingletonManager<PanelManager>.Instance.GetPanel<ListPagePanel>(PanelType.ListPagePanel);
        listPagePanel.listMenuGrid._prefab.GetComponentInChildren<SelectableGraphic>().spriteState.rolloverSprite = focus;
        foreach (var item in listPagePanel.listMenuGrid.GetComponentsInChildren<SelectableGraphic>(true))
        {
            item.spriteState.rolloverSprite = focus;
        }
        listPagePanel.lastSelectIndex = 0;
        SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.VIDEO_LIST, "INIT_VIDEO_REQUEST", VideoRequestEnum.ThreeDVideo);
    }
    /// <summary>
    /// Same as __open3DPagePanel but requests the panorama video list.
    /// </summary>
    void __openPanoramaPagePanel()
    {
        ListPagePanel listPagePanel = SingletonManager<PanelManager>.Instance.GetPanel<ListPagePanel>(PanelType.ListPagePanel);
        listPagePanel.listMenuGrid._prefab.GetComponentInChildren<SelectableGraphic>().spriteState.rolloverSprite = focus;
        foreach (var item in listPagePanel.listMenuGrid.GetComponentsInChildren<SelectableGraphic>(true))
        {
            item.spriteState.rolloverSprite = focus;
        }
        listPagePanel.lastSelectIndex = 0;
        SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.VIDEO_LIST, "INIT_VIDEO_REQUEST", VideoRequestEnum.PanoVideo);
    }
 
    /// <summary>
    /// Switches the list menu prefab and cells to focus_wide. That prefab is shared with
    /// UserDataGrid, which is why EnterFunc restores focus on return.
    /// </summary>
    void __onUserPanelSelectionChanged(DataGrid grid, int oldIndex, int newIndex, bool isProgrammatic)
    {
        SingletonManager<PanelManager>.Instance.GetPanel<ListPagePanel>(PanelType.ListPagePanel).listMenuGrid._prefab.GetComponentInChildren<SelectableGraphic>().spriteState.rolloverSprite = focus_wide;
        foreach (var item in SingletonManager<PanelManager>.Instance.GetPanel<ListPagePanel>(PanelType.ListPagePanel).listMenuGrid.GetComponentsInChildren<SelectableGraphic>(true))
        {
            item.spriteState.rolloverSprite = focus_wide;
        }
        ListMenuVo obj = grid.selectedItem as ListMenuVo;
        ListPagePanel listPagePanel = SingletonManager<PanelManager>.Instance.GetPanel<ListPagePanel>(PanelType.ListPagePanel);
        // Only a ListMenuVo selection opens the user video list. The chosen index becomes the list
        // page's starting selection, and the home grid's selection is cleared.
        if (obj != null)
        {
            UserDataGrid.selectedIndex = -1;
            listPagePanel.lastSelectIndex = newIndex;
            SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.VIDEO_LIST, "INIT_VIDEO_REQUEST", VideoRequestEnum.UserVideo);
        }
    }
    void __onSeletedPanelSelectionChanged(DataGrid grid, int oldIndex, int newIndex, bool isProgrammatic)
    {
        VideoVo obj = grid.selectedItem as VideoVo;
        if (obj != null)
        {
            SingletonManager<VideoManager>.Instance.RequestPlay(obj, false);
        }
    }
    /// <summary>
    /// Hovering any of the three areas gives focus to its nearest BaseTweenPanel ancestor through
    /// TweenManager.
    /// </summary>
    void __onFocus(GameObject go)
    {
        SingletonManager<TweenManager>.Instance.SetFocus(go.GetComponentInParent<BaseTweenPanel>().gameObject, true);
    }
    /// <summary>
    /// Unknown, NoNetwork and Data all call SetNotice(0), while Wifi does not. Data and Wifi
    /// refresh login and featured data, both still gated on isReady.
    /// </summary>
    void __onNetworkChange(VELTATIAManager.NetworkState networkState)
    {
        switch (networkState)
        {
            case VELTATIAManager.NetworkState.Unknown:
                SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(0);
                break;
            case VELTATIAManager.NetworkState.NoNetwork:
                SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(0);
                break;
            case VELTATIAManager.NetworkState.Data:
                SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(0);
                RefreshLoginView();
                GetSelectedData();
                break;
            case VELTATIAManager.NetworkState.Wifi:
                RefreshLoginView();
                GetSelectedData();                
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Leaves the shared menu prefab with the narrow focus sprite, since its rollover sprite is
    /// changed at runtime and the prefab outlives this panel.
    /// </summary>
    void OnDestroy()
    {
        UserDataGrid._prefab.GetComponentInChildren<SelectableGraphic>().spriteState.rolloverSprite = focus;
    }
    #endregion
}
