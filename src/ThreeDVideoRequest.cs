/*
 * Serves the 3D section of the video list: a fixed seven-entry category menu and pages of six
 * videos fetched through the shared VideoListModule. GetVideo turns the current client page into a
 * request page (three client pages per request page), clears VELTATIAManager's canGetData flag and
 * asks the module to fetch. SetVideo takes the returned data, sets the flag again, reads the page
 * total for the current class, cuts out the six videos for the current client page and dispatches
 * them as SET_VIDEO_LIST to the VIDEO_LIST area. The menu is built the first time ListMenu is read
 * and then reused.
 */
using System;
using System.Collections.Generic;

public class ThreeDVideoRequest : BaseVideoRequest
{
    /// <summary>
    /// Stays null until the first ListMenu read, which fills it once.
    /// </summary>
    private List<ListMenuVo> menu3DList;
    public ThreeDVideoRequest()
    {
    }

    public override string Title
    {
        get
        {
            return "3D影视";
        }
    }

    public override List<ListMenuVo> ListMenu
    {
        get
        {
            if (menu3DList == null)
                InitMenu3DList();
            return menu3DList;
        }
    }

    public override bool IsUserVideo
    {
        get
        {
            return false;
        }
    }

    protected override void RequestVideo()
    {
        // Takes no page or class argument, so the module fetches from its own state; GetVideo sets
        // CurrentRequestPage before calling this.
        VideoListModule module = ModuleManager.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule);
        module.GetThreeDVideoData();
    }

    public override void GetVideo()
    {
        VideoListModule module = ModuleManager.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule);
        // Integer division maps client pages 1-3 to request page 1 and 4-6 to page 2; for example,
        // client page 5 gives (5 + 2) / 3 = 2.
        module.CurrentRequestPage = (module.CurrentClientPage + 2) / 3;
        // Stays false while a fetch is pending; SetVideo sets it back to true when data arrives.
        VELTATIAManager.Instance.canGetData = false;
        RequestVideo();
    }

    public override void SetVideo(List<VideoVo> data)
    {
        VideoListModule module = ModuleManager.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule);
        VELTATIAManager.Instance.canGetData = true;
        module.TotalClientPage = module.classPageDic[module.CurrentSearchClass];
        // An empty page still goes to the view: it shows the no-video image and the page numbers.
        if (data.Count <= 0)
        {
            MessageCenter.Instance.Dispatch(AreaCode.VIDEO_LIST, "SET_VIDEO_LIST", new VideoListPageResponseValueObject { data = data, currentPage = module.CurrentClientPage, totalPage = module.TotalClientPage });
            return;
        }
        // num is the end index, inside one request page's data, of the current client page's six
        // videos; for client page 5 it is ((4 % 3) + 1) * 6 = 12, so the slice starts at 6.
        int num = ((module.CurrentClientPage - 1) % 3 + 1) * 6;
        List<VideoVo> videoList = new List<VideoVo>();
        // A short last page takes only the remainder: with 10 items on client page 2 the slice
        // starts at 6 and takes 10 % 6 = 4 items.
        if (data.Count < num)
            videoList = data.GetRange((module.CurrentClientPage - 1) % 3 * 6, data.Count % 6);
        else
            videoList = data.GetRange((module.CurrentClientPage - 1) % 3 * 6, 6);
        VideoListPageResponseValueObject pageResponse = new VideoListPageResponseValueObject();
        pageResponse.data = videoList;
        pageResponse.currentPage = module.CurrentClientPage;
        pageResponse.totalPage = module.TotalClientPage;
        MessageCenter.Instance.Dispatch(AreaCode.VIDEO_LIST, "SET_VIDEO_LIST", pageResponse);
    }

    private void InitMenu3DList()
    {
        // Entries appear in the menu in insertion order; the first entry's classId is "3D", while
        // the others use numeric strings.
        this.menu3DList = new List<ListMenuVo>();
        ListMenuVo data = new ListMenuVo();
        data.name = "全部";
        data.classId = "3D";
        this.menu3DList.Add(data);
        ListMenuVo data2 = new ListMenuVo();
        data2.name = "电影";
        data2.classId = "2";
        this.menu3DList.Add(data2);
        ListMenuVo data3 = new ListMenuVo();
        data3.name = "动画";
        data3.classId = "1";
        this.menu3DList.Add(data3);
        ListMenuVo data4 = new ListMenuVo();
        data4.name = "美人";
        data4.classId = "21";
        this.menu3DList.Add(data4);
        ListMenuVo data5 = new ListMenuVo();
        data5.name = "体验";
        data5.classId = "7";
        this.menu3DList.Add(data5);

        ListMenuVo data6 = new ListMenuVo();
        data6.name = "纪实";
        data6.classId = "3";
        this.menu3DList.Add(data6);

        ListMenuVo data7 = new ListMenuVo();
        data7.name = "音乐";
        data7.classId = "6";
        this.menu3DList.Add(data7);
    }

}
