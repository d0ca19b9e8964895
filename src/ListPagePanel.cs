/*
 * Runs a paged video list screen. A menu grid picks a category, arrow buttons step through pages,
 * and a page grid starts playback of the chosen video. Requests go out as GET_VIDEO_LIST messages
 * through MessageCenter, and replies come back to Execute as SET_VIDEO_LIST, which fills the page
 * grid and updates the page counters. The enter and exit hooks add and remove the message
 * subscription, the button listeners and the network handler, and they switch the cursor, notice
 * containers, skybox and list ads. Update reads the page counters every frame to set the arrow
 * buttons, page text and loading overlay.
 */
using System.Collections.Generic;
using Libs.Core;
using Libs.Utils;
using UGUIExt;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ListPagePanel : BasePanel
{
    private const int TIME_OUT=500;

    public DataGrid listPageGrid;
    public DataGrid listMenuGrid;

    public Button leftClickBtn;
    public Button rightClickBtn;

    public Text pageTxt;
    public GameObject backBtn;
    public GameObject recenterBtn;

    public Text menuTitleTxt;

    public Text contentTitleTxt;

    public GameObject loadImg;
    public GameObject loadBG;
    public Image noVideoImg;

    private Image leftClickBtnImg;
    private Image rightClickBtnImg;

    private GridLayoutGroup listMenuGridLayoutGroup;

    private static Dictionary<string, int> so;
    /// <summary>
    /// When true, Update shows the menu as one wide column and lets cells 2 and 3 depend on the
    /// login state.
    /// </summary>
    public  bool IsUserVideo { get; set; }
    /// <summary>
    /// Name of the chosen menu item. Update copies it into contentTitleTxt every frame.
    /// </summary>
    private string m_currentName=string.Empty;

    /// <summary>
    /// Menu index of the last choice, kept after exit so EnterFunc can restore it on the menu grid.
    /// A value of -1 means nothing is selected.
    /// </summary>
    [HideInInspector] public int lastSelectIndex = -1;

    /// <summary>
    /// Caches the arrow images and the menu layout group, because Update uses them every frame.
    /// </summary>
    private void Awake()
    {
        
        leftClickBtnImg = leftClickBtn.GetComponent<Image>();
        rightClickBtnImg = rightClickBtn.GetComponent<Image>();
        listMenuGridLayoutGroup = listMenuGrid.GetComponent<GridLayoutGroup>(); 
    }
 
    /// <summary>
    /// Binds the click handlers of the arrow, back and recenter buttons. It also binds the hover
    /// focus handler on each button and on the empty-list image.
    /// </summary>
    private void Start()
    {


        rightClickBtn.GetComponent<TriggerController>().listener = __rightClick;
        leftClickBtn.GetComponent<TriggerController>().listener = __leftClick;
        backBtn.GetComponent<TriggerController>().listener = __openMainPagePanel;
        recenterBtn.GetComponent<TriggerController>().listener = SingletonManager<UIManager>.Instance.Recenter;
        

        EventTriggerListener.Get(rightClickBtn.gameObject).onEnter += __onFocus;
        EventTriggerListener.Get(leftClickBtn.gameObject).onEnter += __onFocus;
        EventTriggerListener.Get(backBtn.gameObject).onEnter += __onFocus;
        EventTriggerListener.Get(recenterBtn.gameObject).onEnter += __onFocus;
        EventTriggerListener.Get(noVideoImg.gameObject).onEnter += __onFocus;
        
    }

    /// <summary>
    /// Shared by both enter paths, so a normal enter and an immediate enter leave the panel in the
    /// same state.
    /// </summary>
    private void EnterFunc()
    {
        AddMessage();
        AddEvent();
        SingletonManager<UIManager>.Instance.isShowCursor = true;
        listMenuGrid.selectedIndex = lastSelectIndex;
        HandPanel handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);
        VideoPanel videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
        // Alpha and blocksRaycasts are set together, so the VR notice is shown and clickable while
        // the hand notice is hidden and lets pointer rays pass through.
        videoPanel.vrNoticeContainer.alpha = 1;
        videoPanel.vrNoticeContainer.blocksRaycasts = true;
        handPanel.handNoticeContainer.alpha = 0;
        handPanel.handNoticeContainer.blocksRaycasts = false;
        // Puts the cursor 10 units forward at a size of 0.4 for this screen.
        SingletonManager<UIManager>.Instance.cursor.transform.GetComponent<RectTransform>().anchoredPosition3D=new Vector3(0,0,10);
        SingletonManager<UIManager>.Instance.cursor.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(0.4f,0.4f);
        SingletonManager<VeltaTiaResourceManager>.Instance.loadImg.GetComponent<RectTransform>().sizeDelta=new Vector2(0.6f,0.6f);
    
        RenderSettings.skybox = SingletonManager<VeltaTiaResourceManager>.Instance.skyboxHome;
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentADEnvironment.showListAD();
        
    }
    
    public override void OnEnter()
    {
        base.OnEnter();
        // Runs after the base enter. The exit methods do the reverse and run their teardown before
        // the base exit.
        EnterFunc();
    }

    public override void OnEnterImmediate()
    {
        base.OnEnterImmediate();
        EnterFunc();
    }

    private  void ExitFunc()
    {
        // Dispatched before the message subscription is removed, as the panel leaves.
        SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.VIDEO_LIST, VideoListEvent.RESET_USER_DATA_VALID, null);
        SingletonManager<UIManager>.Instance.isShowCursor = false;
        // Clears the visible menu selection. lastSelectIndex keeps the old value so the next enter
        // can restore it.
        listMenuGrid.selectedIndex = -1;
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentADEnvironment.hideListAD();
        RemoveMessage();
        RemoveEvent();
    }
    
    public override void OnExit()
    {
        ExitFunc();
        base.OnExit();
    }
    public override void OnExitImmediate()
    {
        ExitFunc();
        base.OnExitImmediate();
    }
    
    
    /// <summary>
    /// Each handler added here is removed by RemoveEvent, which ExitFunc calls.
    /// </summary>
    private void AddEvent()
    {
      
        rightClickBtn.GetComponent<TriggerController>().listener += __rightClick;
        leftClickBtn.GetComponent<TriggerController>().listener += __leftClick;
        backBtn.GetComponent<TriggerController>().listener += __openMainPagePanel;
        recenterBtn.GetComponent<TriggerController>().listener += SingletonManager<UIManager>.Instance.Recenter;
        
        EventTriggerListener.Get(rightClickBtn.gameObject).onEnter += __onFocus;
        EventTriggerListener.Get(leftClickBtn.gameObject).onEnter += __onFocus;
        EventTriggerListener.Get(backBtn.gameObject).onEnter += __onFocus;
        EventTriggerListener.Get(recenterBtn.gameObject).onEnter += __onFocus;
        EventTriggerListener.Get(noVideoImg.gameObject).onEnter += __onFocus;

        // Hooks network changes only while the panel is entered, so page reloads from
        // __onNetworkChange happen only then.
        SingletonManager<VELTATIAManager>.Instance.OnNetworkChange += __onNetworkChange;
    }

    private void RemoveEvent()
    {
       
        rightClickBtn.GetComponent<TriggerController>().listener -= __rightClick;
        leftClickBtn.GetComponent<TriggerController>().listener -= __leftClick;
        backBtn.GetComponent<TriggerController>().listener -= __openMainPagePanel;
        recenterBtn.GetComponent<TriggerController>().listener -= SingletonManager<UIManager>.Instance.Recenter;
        EventTriggerListener.Get(rightClickBtn.gameObject).onEnter -= __onFocus;
        EventTriggerListener.Get(leftClickBtn.gameObject).onEnter -= __onFocus;
        EventTriggerListener.Get(backBtn.gameObject).onEnter -= __onFocus;
        EventTriggerListener.Get(recenterBtn.gameObject).onEnter -= __onFocus;
        EventTriggerListener.Get(noVideoImg.gameObject).onEnter -= __onFocus;
        SingletonManager<VELTATIAManager>.Instance.OnNetworkChange -= __onNetworkChange;

    }

    private void AddMessage()
    {
        // Registers this panel for SET_VIDEO_LIST between enter and exit. This is how list replies
        // reach Execute.
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Add(VideoListEvent.SET_VIDEO_LIST,this);
    }

    private void RemoveMessage()
    {
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Remove(VideoListEvent.SET_VIDEO_LIST,this);
    }

    public override void Execute(string eventCode, object message)
    {
        base.Execute(eventCode, message);
  
        switch (eventCode)
        {
            case VideoListEvent.SET_VIDEO_LIST:
                // The message is expected to be the list reply object, which carries the items and
                // both page counters.
                VideoListPageResponseValueObject vo = message as VideoListPageResponseValueObject;
                SetVideo(vo.data,vo.currentPage,vo.totalPage);
                break;
        }
    }

    /// <summary>
    /// Applies a list reply. For example, data with 8 items on page 2 of 5 sets the counters to 2
    /// and 5 and fills the grid with those 8 items.
    /// </summary>
    private  void SetVideo(List<VideoVo> data, int currentPage, int totalPage)
    {
        // Replies that arrive while the panel's object is inactive are dropped and leave the
        // counters unchanged.
        if (!gameObject.activeSelf) return;
        ViewCurrentPage = currentPage;
        ViewTotalPage = totalPage;
        // When the list is empty, the counters are still updated and the no-video image is shown.
        // The grid stays as the last request reset it.
        if (data == null || data.Count<=0)
        {
            noVideoImg.EMSetEnable(true);
            return;
        }
        listPageGrid.datalist = data.ToArray();
        // Clears the selection in the new page so no item starts out selected.
        listPageGrid.selectedIndex = -1;
    }

    public int ViewCurrentPage { get; set; }
    public int ViewTotalPage { get; set; }

    /// <summary>
    /// Hides the no-video image and resets the page grid before dispatching the request. The screen
    /// stays empty until Execute receives the reply.
    /// </summary>
    private void SendVideoListRequestMessage(string classId, int searchPage)
    {
        noVideoImg.EMSetEnable(false);
        listPageGrid.Reset();
        VideoListPageRequestValueObject vo = new VideoListPageRequestValueObject();
        vo.searchClass = classId;
        vo.searchPage = searchPage;
        SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.VIDEO_LIST, VideoListEvent.GET_VIDEO_LIST, vo);

    }

    private void __onNetworkChange(VELTATIAManager.NetworkState networkState)
    {
     
        // Unknown, NoNetwork and Data all show the same network notice. Only Data and Wifi request
        // the current page again.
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
                SendVideoListRequestMessage(string.Empty,ViewCurrentPage);
                break;
            case VELTATIAManager.NetworkState.Wifi:
                SendVideoListRequestMessage(string.Empty,ViewCurrentPage);
                break;
        }
    }
    
    
    /// <summary>
    /// Moves back one page, but not below 1. From page 3 the request is for page 2, while on page 1
    /// page 1 is requested again.
    /// </summary>
    private void __leftClick()
    {
        if (ViewCurrentPage > 1)
        {
            ViewCurrentPage--;
        }
        SendVideoListRequestMessage(string.Empty,ViewCurrentPage);
    }

    /// <summary>
    /// Moves forward one page, but not past ViewTotalPage. From 4 of 5 the request is for 5, while
    /// on 5 of 5 page 5 is requested again.
    /// </summary>
    private void __rightClick()
    {
        if (ViewCurrentPage < ViewTotalPage)
        {
            ViewCurrentPage++;
        }
        SendVideoListRequestMessage(string.Empty,ViewCurrentPage);
    }

    /// <summary>
    /// Page counters drive the arrows here rather than in the click handlers, so they follow each
    /// reply without any further call.
    /// </summary>
    private void Update()
    {
        // The right arrow is live only when there is a next page. For example, at 5/5 it turns off
        // both raycasting and interaction.
        if (ViewCurrentPage < ViewTotalPage)
        {
            rightClickBtnImg.EMSetRaycasetTarget(true);
            rightClickBtn.EMSetInteractable(true);
        }
        else
        {
            rightClickBtnImg.EMSetRaycasetTarget(false);
            rightClickBtn.EMSetInteractable(false);
        }

        if (ViewCurrentPage > 1)
        {
            leftClickBtnImg.EMSetRaycasetTarget(true);
            leftClickBtn.EMSetInteractable(true);
        }
        else
        {
            leftClickBtnImg.EMSetRaycasetTarget(false);
            leftClickBtn.EMSetInteractable(false);
        } 

        pageTxt.text = ViewCurrentPage.ToString() + "/" + ViewTotalPage.ToString();
        // Shows the loading overlay only while data cannot be fetched and no notice panel is open,
        // so it does not sit on top of the notice.
        if (SingletonManager<VELTATIAManager>.Instance.canGetData||SingletonManager<PanelManager>.Instance.CheckExist(PanelType.NoticePanel))
        {
            loadImg.EMSetActive(false);
            loadBG.EMSetActive(false);
        }
        else
        {
            loadImg.EMSetActive(true);
            loadBG.EMSetActive(true);
        }
        
        contentTitleTxt.text = m_currentName;

        if (IsUserVideo)
        {
            // Menu cells 2 and 3 are enabled only for a logged-in user, so the menu grid must hold
            // at least four cells.
            listMenuGrid.cellList[2].enabled= UserGlobal.USER_LOGIN;
            listMenuGrid.cellList[3].enabled = UserGlobal.USER_LOGIN;
            // User mode uses one column of 324x88 cells, and the other mode uses two columns of
            // 161x112 cells.
            listMenuGridLayoutGroup.EMSetCellSize(new Vector2(324,88));
            listMenuGridLayoutGroup.constraintCount = 1;
        }
        else
        {
            listMenuGridLayoutGroup.EMSetCellSize(new Vector2(161, 112));
            listMenuGridLayoutGroup.constraintCount = 2;
        }

        // Escape does the same as the back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            __openMainPagePanel();
        }
    }


    /// <summary>
    /// Menu choice handler. It records the index for the next enter, takes the item's name for the
    /// title and requests that class with -1 as the page argument. Items that are not ListMenuVo
    /// change only lastSelectIndex.
    /// </summary>
    public  void __onGridSelectionChanged(DataGrid grid, int oldIndex, int newIndex, bool isProgrammatic)
    {
     
        lastSelectIndex = newIndex;
        ListMenuVo vo = grid.selectedItem as ListMenuVo;


        if (vo != null)
        {
            m_currentName = vo.name;
            SendVideoListRequestMessage(vo.classId,-1);
        }
    }


    /// <summary>
    /// Starts playback of the chosen video. Selections that do not hold a VideoVo are ignored.
    /// </summary>
    public  void __onPageGridSelectionChanged(DataGrid grid, int oldIndex, int newIndex, bool isProgrammatic)
    {
        VideoVo vo = grid.selectedItem as VideoVo;
        if (vo != null)
        {
            SingletonManager<VideoManager>.Instance.RequestPlay(vo, false);
        }
    }
    
    private void __openMainPagePanel()
    {
        SingletonManager<PanelManager>.Instance.HidePanel(false);
    }

    private  void __onFocus(GameObject go)
    {
        // Focuses the nearest BaseTweenPanel above the hovered object, so each hovered control
        // must sit under one.
        SingletonManager<TweenManager>.Instance.SetFocus(go.GetComponentInParent<BaseTweenPanel>().gameObject, true);
    }
}
