/*
 * Runs the data side of the video list screen. It listens for VIDEO_LIST events, picks one of
 * three shared request objects as CurrentVideoRequest, keeps the paging state, and fetches data
 * through NetworkManager or the current data environment. Replies are parsed with MiniJson into
 * VideoVo lists and handed to CurrentVideoRequest.SetVideo, while the featured SelectVO list is
 * cached and dispatched directly. INIT_VIDEO_REQUEST has to arrive before GET_VIDEO_LIST, because
 * GetVideoList and every VideoVo parser dereference CurrentVideoRequest. The request objects and
 * parsers share CurrentSearchClass, CurrentClientPage, CurrentRequestPage and classPageDic, and
 * userDataValidDic records which user categories hold loaded data.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class VideoListModule : VeltaTiaBusinessModule
{
    /// <summary>
    /// Cached featured list; an empty list means it still has to be fetched, which is how
    /// GetSelectVideoList chooses between dispatching and fetching.
    /// </summary>
    List<SelectVO> selectData = new List<SelectVO>();

    public List<SelectVO> SelectData
    {
        get
        {
            return selectData;
        }
        set
        {
            selectData = value;
        }
    }

    /// <summary>
    /// Total client pages (six videos each) per class id or user category key, written by the
    /// parsers and read by the request objects' SetVideo.
    /// </summary>
    public Dictionary<string, int> classPageDic = new Dictionary<string, int>();

    /// <summary>
    /// Remembered client page per class; GetVideoList reads it when asked for a negative page, and
    /// ResetCurrentPage puts every menu class back to 1.
    /// </summary>
    public Dictionary<string, int> classCurrentPageDic = new Dictionary<string, int>();

    /// <summary>
    /// One shared instance per request kind; CurrentVideoRequest always points at one of these, so
    /// lazily built menus are created only once.
    /// </summary>
    public Dictionary<VideoRequestEnum, BaseVideoRequest> videoRequestDic = new Dictionary<VideoRequestEnum, BaseVideoRequest>() {
        { VideoRequestEnum.UserVideo,new UserVideoRequest()},
        { VideoRequestEnum.ThreeDVideo,new ThreeDVideoRequest()},
        { VideoRequestEnum.PanoVideo,new PanoVideoRequest()}
    };

    /// <summary>
    /// Keys are the four user categories, also used as classPageDic keys; the parsers set an entry
    /// to true after loading that category, and the reset methods set entries back to false.
    /// </summary>
    public Dictionary<string, bool> userDataValidDic = new Dictionary<string, bool>() {
        {"本地",false },
        {"缓存",false },
        {"历史",false },
        {"收藏",false }
    };

    /// <summary>
    /// 1-based page the user sees, six videos per page.
    /// </summary>
    private int currentClientPage = 1;
    public int CurrentClientPage
    {
        get
        {
            return currentClientPage;
        }
        set
        {
            currentClientPage = value;
        }
    }

    private int totalClientPage = 1;
    public int TotalClientPage
    {
        get
        {
            return totalClientPage;
        }
        set
        {
            totalClientPage = value;
        }
    }

    /// <summary>
    /// Server page sent with getClassList; the panoramic request derives it from CurrentClientPage
    /// in GetVideo.
    /// </summary>
    private int currentRequestPage = 1;
    public int CurrentRequestPage
    {
        get
        {
            return currentRequestPage;
        }
        set
        {
            currentRequestPage = value;
        }
    }

    /// <summary>
    /// Class id of the list being shown; AnalyzeVideoData compares the classid returned with a
    /// reply against it to drop replies for a class the user has already left.
    /// </summary>
    private string currentSearchClass = string.Empty;
    public string CurrentSearchClass
    {
        get
        {
            return currentSearchClass;
        }
        set
        {
            currentSearchClass = value;
        }
    }

    /// <summary>
    /// Null until the first INIT_VIDEO_REQUEST; set only through SetVideoRequest.
    /// </summary>
    private BaseVideoRequest currentVideoRequest;
    public BaseVideoRequest CurrentVideoRequest
    {
        get
        {
            return currentVideoRequest;
        }
        set
        {
            currentVideoRequest = value;
        }
    }


    /// <summary>
    /// Registers for six event codes; OnBusinessRemove has to remove the same six so no stale
    /// observer stays behind.
    /// </summary>
    public override void OnBusinessAdd()
    {
        base.OnBusinessAdd();
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Add("INIT_MAIN_PAGE_USER_MENU", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Add("INIT_VIDEO_REQUEST", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Add("GET_SELECT_VIDEO_LIST", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Add("GET_VIDEO_LIST", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Add("RESET_CACHED_PAGE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Add("RESET_USER_DATA_VALID", this);
    }

    public override void OnBusinessRemove()
    {
        base.OnBusinessRemove();
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Remove("INIT_MAIN_PAGE_USER_MENU", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Remove("INIT_VIDEO_REQUEST", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Remove("GET_SELECT_VIDEO_LIST", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Remove("GET_VIDEO_LIST", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Remove("RESET_CACHED_PAGE", this);
        SingletonWithoutMono<MessageCenter>.Instance.GetObserver(AreaCode.VIDEO_LIST).Remove("RESET_USER_DATA_VALID", this);
    }

    /// <summary>
    /// Routes each event code to its handler; only two events carry a message, which is converted
    /// here to the type the handler needs.
    /// </summary>
    public override void Execute(string eventCode, object message)
    {
        base.Execute(eventCode, message);
        switch (eventCode)
        {
            case "INIT_MAIN_PAGE_USER_MENU":
                InitMainPageUserMenu();
                break;
            case "INIT_VIDEO_REQUEST":
                // The message is unboxed as int before the cast, so the sender passes the request
                // kind as its integer value.
                VideoRequestEnum videoRequestEnum = (VideoRequestEnum)(int)message;
                InitVideoRequest(videoRequestEnum);
                break;
            case "GET_SELECT_VIDEO_LIST":
                GetSelectVideoList();
                break;
            case "GET_VIDEO_LIST":
                VideoListPageRequestValueObject videoListPageRequestVO = message as VideoListPageRequestValueObject;
                GetVideoList(videoListPageRequestVO);
                break;
            case "RESET_CACHED_PAGE":
                ResetCurrentPage();
                break;
            case "RESET_USER_DATA_VALID":
                ResetAllUserDataInvalid();
                break;
        }
    }

    #region 事件实现
    private void InitMainPageUserMenu()
    {
        // Always reads the user-video request's menu, whatever request is current, so the main
        // page can build its user menu before any INIT_VIDEO_REQUEST.
        List<ListMenuVo> listMenu = videoRequestDic[VideoRequestEnum.UserVideo].ListMenu;
        SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.VIDEO_LIST, "INIT_MAIN_PAGE_USER_MENU_COMPLETE", listMenu);
    }

    private void InitVideoRequest(VideoRequestEnum videoRequestEnum)
    {
        // Must run first, because the value object below reads title, menu and flag from
        // CurrentVideoRequest.
        SetVideoRequest(videoRequestEnum);

        VideoListMenuValueObject videoListMenuVo = new VideoListMenuValueObject()
        {
            title = CurrentVideoRequest.Title,
            menuList = CurrentVideoRequest.ListMenu,
            isUserVideo = CurrentVideoRequest.IsUserVideo
        };

        SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.VIDEO_LIST, "INIT_VIDEO_REQUEST_COMPLETE", videoListMenuVo);
    }

    private void GetSelectVideoList()
    {
        // With cached data it dispatches at once; with none it lowers canGetSelectedData and
        // fetches, and AnalyzeSelectVideoData calls back into this method once the cache is
        // filled.
        if (SelectData.Count != 0)
        {
            SingletonManager<VELTATIAManager>.Instance.canGetSelectedData = true;
            SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.VIDEO_LIST, "SET_SELECT_VIDEO_LIST", SelectData);
        }
        else
        {
            SingletonManager<VELTATIAManager>.Instance.canGetSelectedData = false;
            GetSelectVideoData();
        }
    }

    private void GetVideoList(VideoListPageRequestValueObject videoListPageRequestVO)
    {
        // The history category is marked invalid on every user-video request, so history is loaded
        // again each time.
        if (CurrentVideoRequest.IsUserVideo)
        {
            //每次请求的用户数据时都进行请求
            ResetUserDataInvalid("历史");
        }

        string searchClass = videoListPageRequestVO.searchClass;
        int searchPage = videoListPageRequestVO.searchPage;

        // An empty searchClass keeps the previous class, e.g. when only the page changes.
        if (!string.IsNullOrEmpty(searchClass))
        {
            CurrentSearchClass = searchClass;
        }

        // A negative page means restore: the class's remembered page, or 1 if none; e.g.
        // searchPage -1 for class 190 with 4 remembered shows page 4. A non-negative page is shown
        // and stored under CurrentSearchClass.
        if (searchPage < 0)
        {
            if (classCurrentPageDic.ContainsKey(searchClass))
            {
                CurrentClientPage = classCurrentPageDic[searchClass];
            }
            else
            {
                CurrentClientPage = 1;
            }
        }
        else
        {
            CurrentClientPage = searchPage;
            classCurrentPageDic.EMSave(CurrentSearchClass, searchPage);
        }

        // Hands over to the current request, which computes its server page and fetches; the reply
        // comes back through one of the parsers below.
        CurrentVideoRequest.GetVideo();
    }

    public void ResetCurrentPage()
    {
        foreach (var item in videoRequestDic.Values)
        {
            // Reading ListMenu also builds each request's menu if it was not built yet.
            foreach (var currentClassVo in item.ListMenu)
            {
                classCurrentPageDic.EMSave(currentClassVo.classId, 1);
            }
        }
    }

    public void ResetAllUserDataInvalid()
    {
        // The keys are copied first because assigning through the indexer while enumerating Keys
        // can throw InvalidOperationException on older .NET runtimes.
        List<string> keyList = new List<string>();
        foreach (var item in userDataValidDic.Keys)
        {
            keyList.Add(item);
        }

        foreach (var item in keyList)
        {
            userDataValidDic[item] = false;
        }
    }

    /// <summary>
    /// Unknown keys are ignored; the same holds for SetUserDataValid, and CheckUserDataValid
    /// returns false for them.
    /// </summary>
    public void ResetUserDataInvalid(string key)
    {
        if (userDataValidDic.ContainsKey(key))
        {
            userDataValidDic[key] = false;
        }
    }

    public void SetUserDataValid(string key)
    {
        if (userDataValidDic.ContainsKey(key))
        {
            userDataValidDic[key] = true;
        }
    }

    public bool CheckUserDataValid(string key)
    {
        if (userDataValidDic.ContainsKey(key))
        {
            return userDataValidDic[key];
        }
        return false;
    }
    #endregion

    #region videoRequest实现
    private void SetVideoRequest(VideoRequestEnum videoRequestEnum)
    {
        // An enum value without an entry throws KeyNotFoundException.
        CurrentVideoRequest = videoRequestDic[videoRequestEnum];
    }
    #endregion

    #region 3d视频api
    public void GetThreeDVideoData()
    {
        // Passes the current class, a fixed type argument and the request page as a string;
        // AnalyzeVideoData handles the reply and a failure shows the notice panel.
        SingletonManager<NetworkManager>.Instance.getClassList(CurrentSearchClass, "-1", CurrentRequestPage + "", AnalyzeVideoData, () =>
        {
            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(0);
        });
    }
    #endregion

    #region 全景视频api
    public void GetPanoVideoData()
    {
        // Same as GetThreeDVideoData except for the type argument, so both kinds share one parser.
        SingletonManager<NetworkManager>.Instance.getClassList(CurrentSearchClass, "1", CurrentRequestPage + "", AnalyzeVideoData, () =>
        {
            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(0);
        });
    }
    #endregion

    private void AnalyzeVideoData(string jsonTxt, string classid)
    {
        Debug.Log(jsonTxt);

        // An empty or "error" reply is dropped without resetting canGetData.
        if (string.IsNullOrEmpty(jsonTxt) || jsonTxt == "error")
        {
            return;
        }

        if (CurrentSearchClass != classid)
        {
            //防止出现异步造成的错乱
            return;
        }

        // A reply whose root is not a JSON object yields null and is dropped.
        Dictionary<string, object> obj = Libs.Utils.MiniJson.Deserialize(jsonTxt) as Dictionary<string, object>;

        if (obj == null)
        {
            return;
        }

        if (obj.ContainsKey("body"))
        {
            Dictionary<string, object> bodyObj = obj["body"] as Dictionary<string, object>;
            if (bodyObj.ContainsKey("movieList"))
            {
                // The paging block sits at the top level, next to body; without it classPageDic
                // keeps the class's previous total.
                if (obj.ContainsKey("page"))
                {
                    Dictionary<string, object> pageObj = obj["page"] as Dictionary<string, object>;
                    if (pageObj.ContainsKey("count"))
                    {
                        int totalCount = Convert.ToInt32(pageObj["count"]);
                        // Rounds up to whole client pages of six: a count of 20 gives (20 + 5) / 6
                        // = 4 pages.
                        int pageCount = (totalCount + 5) / 6;
                        classPageDic[CurrentSearchClass] = pageCount;
                    }
                }

                //请求的数据要先发送到前面做处理
                List<VideoVo> tmpVideoList = new List<VideoVo>();

                List<object> dataList = bodyObj["movieList"] as List<object>;
                // Every entry has to be a JSON object carrying all keys read below; a missing key
                // throws KeyNotFoundException out of the callback.
                foreach (Dictionary<string, object> data in dataList)
                {
                    VideoVo videoVo = new VideoVo();
                    videoVo.id = Convert.ToString(data["id"]);
                    videoVo.is3D = Convert.ToString(data["is3d"]);
                    videoVo.classId = Convert.ToString(data["classid"]);
                    videoVo.crossImageUrl = Convert.ToString(data["crossimages"]);
                    videoVo.isOver = Convert.ToString(data["isover"]);
                    videoVo.picUrl = Convert.ToString(data["images"]);
                    videoVo.playNum = Convert.ToString(data["playnum"]);
                    videoVo.pptvId = Convert.ToString(data["pptvmovieid"]);
                    videoVo.type = Convert.ToString(data["type"]);
                    videoVo.videoDefination = Convert.ToString(data["movie_definition"]);
                    videoVo.videoName = Convert.ToString(data["chinesename"]);
                    tmpVideoList.Add(videoVo);
                }

                // Passes the whole server page; the request object cuts out the six videos of the
                // client page.
                CurrentVideoRequest.SetVideo(tmpVideoList);
            }
        }
    }
    #region 精选api
    public void GetSelectVideoData()
    {
        // On failure the featured flag is raised again, undoing the false set in
        // GetSelectVideoList.
        SingletonManager<NetworkManager>.Instance.getHomePageData(AnalyzeSelectVideoData, () =>
        {
            Debug.LogError("获取精选数据失败");
            SingletonManager<VELTATIAManager>.Instance.canGetSelectedData = true;
        });
    }

    /// <summary>
    /// The second argument is not used; the featured list carries no class to check.
    /// </summary>
    private void AnalyzeSelectVideoData(string jsonTxt, string empty)
    {
        if (string.IsNullOrEmpty(jsonTxt) || jsonTxt == "error")
        {
            return;
        }

        Dictionary<string, object> obj = Libs.Utils.MiniJson.Deserialize(jsonTxt) as Dictionary<string, object>;

        Debug.Log(jsonTxt);
        if (obj == null)
        {
            return;
        }

        if (obj.ContainsKey("body"))
        {
            Dictionary<string, object> bodyObj = obj["body"] as Dictionary<string, object>;
            if (bodyObj.ContainsKey("movieList"))
            {
                // The cache is replaced as soon as body has a movieList key, so a null movieList
                // leaves it empty and canGetSelectedData unchanged.
                selectData = new List<SelectVO>();
                if (bodyObj["movieList"] != null)
                {
                    List<object> dataList = bodyObj["movieList"] as List<object>;
                    foreach (Dictionary<string, object> data in dataList)
                    {
                        SelectVO selectVO = new SelectVO();
                        if (data.ContainsKey("rectype"))
                            selectVO.rectype = Convert.ToString(data["rectype"]);
                        else
                            selectVO.rectype = "movie";
                        selectVO.id = Convert.ToString(data["id"]);
                        selectVO.chinesename = Convert.ToString(data["chinesename"]);
                        selectVO.pptvmovieid = Convert.ToString(data["pptvmovieid"]);
                        selectVO.createtime = Convert.ToString(data["createtime"]);
                        selectVO.datatype = Convert.ToString(data["datatype"]);
                        selectVO.web_url = Convert.ToString(data["web_url"]);
                        selectVO.type = Convert.ToString(data["type"]);
                        // Numeric and flag fields go through Convert, so they accept JSON numbers,
                        // numeric strings and booleans; a missing key throws.
                        selectVO.isborder = Convert.ToInt32(data["isborder"]);
                        selectVO.isover = Convert.ToInt32(data["isover"]);
                        selectVO.is3d = Convert.ToInt32(data["is3d"]);
                        selectVO.ishd = Convert.ToBoolean(data["ishd"]);
                        selectVO.isInteractived = Convert.ToBoolean(data["isInteractived"]);
                        selectVO.movie_definition = Convert.ToString(data["movie_definition"]);
                        selectVO.images = Convert.ToString(data["images"]);
                        selectVO.crossimages = Convert.ToString(data["crossimages"]);
                        selectVO.playnum = Convert.ToString(data["playnum"]);
                        selectVO.recommend = Convert.ToInt32(data["recommend"]);

                        selectData.Add(selectVO);
                    }

                    // Re-entering GetSelectVideoList now finds data and dispatches it; an empty
                    // list only takes the spinner away, and the next entry fetches again.
                    if (selectData.Count != 0)
                        GetSelectVideoList();
                    else
                        SingletonManager<VELTATIAManager>.Instance.canGetSelectedData = true;
                }
            }
        }
    }
    #endregion

    #region 历史记录api
    public void GetHistoryVideoData()
    {
        // Fetches the history list; AnalyzeHistoryVideoData handles the reply and a failure shows
        // the notice panel.
        SingletonManager<NetworkManager>.Instance.getHistoryList(AnalyzeHistoryVideoData, () =>
        {
            Debug.LogError("获取历史数据失败");
            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(0);
        });
    }

    /// <summary>
    /// Parses the history reply. An empty history arrives as a noteslist whose string form is
    /// empty; a real list's string form is its type name, so it passes on to parsing.
    /// </summary>
    private void AnalyzeHistoryVideoData(string jsonTxt, string empty)
    {
        Debug.Log("========================================== 刷新历史 ==========================================");
        Debug.Log(jsonTxt);
        if (string.IsNullOrEmpty(jsonTxt) || jsonTxt == "error")
        {
            return;
        }

        Dictionary<string, object> obj = Libs.Utils.MiniJson.Deserialize(jsonTxt) as Dictionary<string, object>;

        if (obj.ContainsKey("body"))
        {
            Dictionary<string, object> bodyObj = obj["body"] as Dictionary<string, object>;
            if (bodyObj.ContainsKey("noteslist"))
            {
                int pageCount = 1;
                // One page is set first so that the empty-history path below still reports a
                // single page.
                classPageDic["历史"] = pageCount;

                try
                {
                    if (Convert.ToString(bodyObj["noteslist"]) == string.Empty)
                    {
                        SetUserDataValid("历史");
                        ListPagePanel panel = SingletonManager<PanelManager>.Instance.GetPanel<ListPagePanel>(PanelType.ListPagePanel);
                        // The empty list is sent only while the list panel is open; otherwise only
                        // the valid flag changes.
                        if (panel.gameObject.activeSelf)
                        {
                            CurrentVideoRequest.SetVideo(new List<VideoVo>());
                        }
                        return;
                    }
                }
                catch (Exception)
                {
                    Debug.Log("====================HistoryList Data Exist==================");
                }

                List<object> dataList = bodyObj["noteslist"] as List<object>;
                if (dataList.Count >= 0)
                {
                    //计算出总页数
                    pageCount = (dataList.Count + 5) / 6;
                    classPageDic["历史"] = pageCount;

                    List<VideoVo> tmpVideoList = new List<VideoVo>();

                    foreach (Dictionary<string, object> data in dataList)
                    {
                        VideoVo videoVo = new VideoVo();
                        // A missing key stops filling this entry, but the partly filled VideoVo is
                        // still added, so one bad record does not drop the list.
                        try
                        {
                            videoVo.id = Convert.ToString(data["id"]);
                            videoVo.is3D = Convert.ToString(data["is3d"]);
                            videoVo.crossImageUrl = Convert.ToString(data["crossimages"]);
                            videoVo.isOver = Convert.ToString(data["isover"]);
                            videoVo.picUrl = Convert.ToString(data["images"]);
                            videoVo.pptvId = Convert.ToString(data["pptvmovieid"]);
                            videoVo.type = Convert.ToString(data["type"]);
                            videoVo.videoDefination = Convert.ToString(data["movie_definition"]);
                            // History and collection records carry the name under title and the
                            // playback position under time and totaltime.
                            videoVo.videoName = Convert.ToString(data["title"]);
                            videoVo.currentTime = Convert.ToString(data["time"]);
                            videoVo.totalTime = Convert.ToString(data["totaltime"]);
                        }
                        catch (Exception e)
                        {
                            Debug.Log(e.ToString());
                        }
                        tmpVideoList.Add(videoVo);
                    }

                    SetUserDataValid("历史");
                    CurrentVideoRequest.SetVideo(tmpVideoList);
                }
            }
        }
    }
    #endregion

    #region 收藏记录api
    public void GetCollectionVideoData()
    {
        // Fetches the collection list; AnalyzeCollectionVideoData handles the reply and a failure
        // shows the notice panel.
        SingletonManager<NetworkManager>.Instance.getCollectionList(AnalyzeCollectionVideoData, () =>
        {
            Debug.LogError("获取收藏数据失败");
            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(0);
        });
    }

    /// <summary>
    /// Same parsing as the history parser, but the results go under the collection key.
    /// </summary>
    private void AnalyzeCollectionVideoData(string jsonTxt, string empty)
    {
        Debug.Log("========================================== 刷新收藏 ==========================================");
        Debug.Log(jsonTxt);
        if (string.IsNullOrEmpty(jsonTxt) || jsonTxt == "error")
        {
            return;
        }

        Dictionary<string, object> obj = Libs.Utils.MiniJson.Deserialize(jsonTxt) as Dictionary<string, object>;

        if (obj.ContainsKey("body"))
        {
            Dictionary<string, object> bodyObj = obj["body"] as Dictionary<string, object>;
            if (bodyObj.ContainsKey("noteslist"))
            {
                int pageCount = 1;
                classPageDic["收藏"] = pageCount;
                try
                {
                    if (Convert.ToString(bodyObj["noteslist"]) == string.Empty)
                    {
                        SetUserDataValid("收藏");
                        ListPagePanel panel = SingletonManager<PanelManager>.Instance.GetPanel<ListPagePanel>(PanelType.ListPagePanel);
                        if (panel.gameObject.activeSelf)
                        {
                            CurrentVideoRequest.SetVideo(new List<VideoVo>());
                        }
                        return;
                    }
                }
                catch (Exception)
                {
                    Debug.Log("====================Collection Data Exist==================");
                }
                
                List<object> dataList = bodyObj["noteslist"] as List<object>;
                if (dataList.Count >= 0)
                {
                    //计算出总页数
                    pageCount = (dataList.Count + 5) / 6;
                    classPageDic["收藏"] = pageCount;

                    List<VideoVo> tmpVideoList = new List<VideoVo>();

                    foreach (Dictionary<string, object> data in dataList)
                    {
                        VideoVo videoVo = new VideoVo();
                        try
                        {
                            videoVo.id = Convert.ToString(data["id"]);
                            videoVo.is3D = Convert.ToString(data["is3d"]);
                            videoVo.crossImageUrl = Convert.ToString(data["crossimages"]);
                            videoVo.isOver = Convert.ToString(data["isover"]);
                            videoVo.picUrl = Convert.ToString(data["images"]);
                            videoVo.pptvId = Convert.ToString(data["pptvmovieid"]);
                            videoVo.type = Convert.ToString(data["type"]);
                            videoVo.videoDefination = Convert.ToString(data["movie_definition"]);
                            videoVo.videoName = Convert.ToString(data["title"]);
                            videoVo.currentTime = Convert.ToString(data["time"]);
                            videoVo.totalTime = Convert.ToString(data["totaltime"]);
                        }
                        catch (Exception e)
                        {
                            Debug.Log(e.ToString());
                        }
                        tmpVideoList.Add(videoVo);
                    }

                    SetUserDataValid("收藏");
                    CurrentVideoRequest.SetVideo(tmpVideoList);
                }
            }
        }
    }
    #endregion
    #region 本地数据api
    /// <summary>
    /// Parses the local list, where body is the array itself rather than an object holding
    /// noteslist.
    /// </summary>
    public void AnalyzeLocalVideoData(string jsonTxt)
    {
        Debug.Log("========================================== 刷新本地 ==========================================");
        Debug.Log(jsonTxt);
        if (string.IsNullOrEmpty(jsonTxt) || jsonTxt == "error")
        {
            return;
        }

        Dictionary<string, object> obj = Libs.Utils.MiniJson.Deserialize(jsonTxt) as Dictionary<string, object>;
        if (obj.ContainsKey("body"))
        {
            List<object> dataList = obj["body"] as List<object>;
            if (dataList.Count >= 0)
            {
                //计算出总页数
                int pageCount = (dataList.Count + 5) / 6;
                // The page count has a floor of 1: zero items give (0 + 5) / 6 = 0, raised to 1,
                // and 13 items give 3.
                pageCount = (pageCount == 0) ? 1 : pageCount;
                Dictionary<string, int> pageDic = classPageDic;
                pageDic["本地"] = pageCount;

                List<VideoVo> tmpVideoList = new List<VideoVo>();

                foreach (Dictionary<string, object> data in dataList)
                {
                    VideoVo videoVo = new VideoVo();
                    try
                    {
                        // The id is set to the category key rather than a server id, which marks
                        // these entries as local files.
                        videoVo.id = "本地";
                        videoVo.url = Convert.ToString(data["url"]);
                        videoVo.videoName = Convert.ToString(data["name"]);
                        videoVo.crossImageUrl = Convert.ToString(data["thumbnailFile"]);
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.ToString());
                    }
                    tmpVideoList.Add(videoVo);
                }

                SetUserDataValid("本地");
                CurrentVideoRequest.SetVideo(tmpVideoList);
            }
        }
    }
    #endregion

    #region 下载数据api
    /// <summary>
    /// Parses the download list in the same shape as the local list, with the file path under
    /// localURL and the thumbnail under imageStr.
    /// </summary>
    public void AnalyzeDownloadVideoData(string jsonTxt)
    {
        Debug.Log("========================================== 刷新缓存 ==========================================");
        Debug.Log(jsonTxt);
        if (string.IsNullOrEmpty(jsonTxt) || jsonTxt == "error")
        {
            return;
        }

        Dictionary<string, object> obj = Libs.Utils.MiniJson.Deserialize(jsonTxt) as Dictionary<string, object>;
        if (obj.ContainsKey("body"))
        {
            List<object> dataList = obj["body"] as List<object>;
            if (dataList.Count >= 0)
            {
                //计算出总页数
                Dictionary<string, int> pageDic = classPageDic;
                int pageCount = (dataList.Count + 5) / 6;
                pageCount = (pageCount == 0) ? 1 : pageCount;
                pageDic["缓存"] = pageCount;

                List<VideoVo> tmpVideoList = new List<VideoVo>();

                foreach (Dictionary<string, object> data in dataList)
                {
                    VideoVo videoVo = new VideoVo();
                    try
                    {
                        // As with local files, the id holds the category key.
                        videoVo.id = "缓存";
                        videoVo.url = Convert.ToString(data["localURL"]);
                        videoVo.videoName = Convert.ToString(data["name"]);
                        videoVo.crossImageUrl = Convert.ToString(data["imageStr"]);
                        videoVo.is3D = Convert.ToString(data["is3d"]);
                        videoVo.isOver = Convert.ToString(data["isover"]);
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.ToString());
                    }
                    tmpVideoList.Add(videoVo);
                }

                SetUserDataValid("缓存");
                CurrentVideoRequest.SetVideo(tmpVideoList);
            }
        }
    }
    #endregion

    /// <summary>
    /// Starts loading one user category: local and cache go through CurrentDataEnvironment, and
    /// history and collection through NetworkManager. Any other key does nothing.
    /// </summary>
    public void GetUserDataMethod(string dataClass)
    {
        switch (dataClass)
        {
            case "本地":
                Debug.Log("请求本地数据");
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.GetLocalList();
                break;
            case "缓存":
                Debug.Log("请求缓存数据");
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.GetDownloadList();
                break;
            case "历史":
                Debug.Log("请求历史数据");
                GetHistoryVideoData();
                break;
            case "收藏":
                Debug.Log("请求收藏数据");
                GetCollectionVideoData();
                break;
        }
    }
}
