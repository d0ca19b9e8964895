/*
 * Serves the user's own section of the video list, with four fixed categories whose classId
 * matches their display name. GetVideo clears canGetData and asks VideoListModule for the data of
 * the current class. SetVideo receives the whole list for that class, pulls the current client
 * page back into range and dispatches six items per page as SET_VIDEO_LIST. Unlike the 3D request,
 * it computes no request page, because all the paging is done on the list it receives.
 */
using System;
using System.Collections.Generic;

public class UserVideoRequest : BaseVideoRequest
{
    /// <summary>
    /// Built on the first ListMenu read and reused after that.
    /// </summary>
    private List<ListMenuVo> menuUserList;
    public UserVideoRequest()
    {
    }

    public override string Title
    {
        get
        {
            return "我的";
        }
    }

    public override List<ListMenuVo> ListMenu
    {
        get
        {
            if (this.menuUserList == null)
                InitMenuUserList();
            return this.menuUserList;
        }
    }

    public override bool IsUserVideo
    {
        get
        {
            return true;
        }
    }

    protected override void RequestVideo()
    {
        VideoListModule module = ModuleManager.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule);
        // CurrentSearchClass holds one of the classIds from InitMenuUserList, such as "历史".
        module.GetUserDataMethod(module.CurrentSearchClass);
    }

    public override void GetVideo()
    {
        VideoListModule module = ModuleManager.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule);
        VELTATIAManager.Instance.canGetData = false;
        RequestVideo();
    }

    public override void SetVideo(List<VideoVo> data)
    {
        VideoListModule module = ModuleManager.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule);
        VELTATIAManager.Instance.canGetData = true;
        module.TotalClientPage = module.classPageDic[module.CurrentSearchClass];
        // An empty list is still dispatched, so the view can show its empty state together with
        // the page numbers.
        if (data.Count <= 0)
        {
            VideoListPageResponseValueObject pageResponse = new VideoListPageResponseValueObject();
            pageResponse.data = data;
            pageResponse.currentPage = module.CurrentClientPage;
            pageResponse.totalPage = module.TotalClientPage;
            MessageCenter.Instance.Dispatch(AreaCode.VIDEO_LIST, "SET_VIDEO_LIST", pageResponse);
            return;
        }

        // If the list has shrunk below the current page, the page is moved to the last one the
        // data fills: 13 items give ceil(13 / 6) = 3, so page 5 becomes 3 and is stored in
        // classCurrentPageDic under the current class.
        if (Math.Ceiling(data.Count / 6.0) < module.CurrentClientPage)
        {
            module.CurrentClientPage = (int)Math.Ceiling(data.Count / 6.0);
            module.classCurrentPageDic.EMSave(module.CurrentSearchClass, module.CurrentClientPage);
        }
        // A second limit from the class's page total taken from classPageDic, applied after the
        // data-based one.
        if (module.CurrentClientPage > module.TotalClientPage)
            module.CurrentClientPage = module.TotalClientPage;

        List<VideoVo> newData = new List<VideoVo>();
        // End index of the current page; on page 3 it is 18, and with 13 items the slice starts at
        // 12 and takes 13 % 6 = 1 item.
        int num = module.CurrentClientPage * 6;
        if (data.Count < num)
            newData = data.GetRange(((module.CurrentClientPage - 1) * 6), data.Count % 6);
        else
            newData = data.GetRange(((module.CurrentClientPage - 1) * 6), 6);

        VideoListPageResponseValueObject pageResponse2 = new VideoListPageResponseValueObject();
        pageResponse2.data = newData;
        pageResponse2.currentPage = module.CurrentClientPage;
        pageResponse2.totalPage = module.TotalClientPage;
        MessageCenter.Instance.Dispatch(AreaCode.VIDEO_LIST, "SET_VIDEO_LIST", pageResponse2);
    }

    /// <summary>
    /// The strings "本地" and "缓存" are also the video id values that VideoPlayModule.SetVideoSource
    /// maps to Local and Cache.
    /// </summary>
    private void InitMenuUserList()
    {
        this.menuUserList = new List<ListMenuVo>();
        ListMenuVo data = new ListMenuVo();
        data.name = "本地";
        data.classId = "本地";
        this.menuUserList.Add(data);
        ListMenuVo data2 = new ListMenuVo();
        data2.name = "缓存";
        data2.classId = "缓存";
        this.menuUserList.Add(data2);
        ListMenuVo data3 = new ListMenuVo();
        data3.name = "历史";
        data3.classId = "历史";
        this.menuUserList.Add(data3);
        ListMenuVo data4 = new ListMenuVo();
        data4.name = "收藏";
        data4.classId = "收藏";
        this.menuUserList.Add(data4);
    }
}
