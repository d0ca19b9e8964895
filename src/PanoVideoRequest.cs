/*
 * Serves the panoramic video list. It exposes a fixed class menu and turns the client page into a
 * server request page before asking VideoListModule to fetch. When the parsed list comes back, it
 * cuts out the six videos of the current client page and dispatches SET_VIDEO_LIST. GetVideo
 * clears VELTATIAManager.canGetData and SetVideo sets it again, bracketing one fetch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Libs.Utils;
using UnityEngine;
public class PanoVideoRequest : BaseVideoRequest
{
    public override string Title
    {
        get
        {
            return "全景视频";
        }
    }

    /// <summary>
    /// Built on the first read of ListMenu and reused afterwards, so every caller gets the same
    /// list instance.
    /// </summary>
    private List<ListMenuVo> menuOverList;
    public override List<ListMenuVo> ListMenu
    {
        get
        {
            if (menuOverList == null)
            {
                InitMenuOverList();
            }
            return menuOverList;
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
        VideoListModule videoListModule = SingletonWithoutMono<ModuleManager>.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule);
        videoListModule.GetPanoVideoData();
    }

    public override void GetVideo()
    {
        VideoListModule videoListModule = SingletonWithoutMono<ModuleManager>.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule);
        // One server page covers three client pages of six videos: client pages 1 to 3 map to
        // request page 1 and pages 4 to 6 to request page 2, e.g. (5 + 2) / 3 = 2. It must be set
        // before RequestVideo, which sends CurrentRequestPage.
        videoListModule.CurrentRequestPage = (videoListModule.CurrentClientPage + 2) / 3;
        SingletonManager<VELTATIAManager>.Instance.canGetData = false;
        RequestVideo();
    }

    public override void SetVideo(List<VideoVo> data)
    {
        VideoListModule videoListModule = SingletonWithoutMono<ModuleManager>.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule);
        SingletonManager<VELTATIAManager>.Instance.canGetData = true;

        // classPageDic holds the class's total client pages, written by the response parser before
        // it calls this method.
        videoListModule.TotalClientPage = videoListModule.classPageDic[videoListModule.CurrentSearchClass];

        // An empty page still goes to the view: it shows the no-video image and the page numbers.
        if (data.Count == 0)
        {
            SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.VIDEO_LIST, "SET_VIDEO_LIST", new VideoListPageResponseValueObject { data = data, currentPage = videoListModule.CurrentClientPage, totalPage = videoListModule.TotalClientPage });
            return;
        }

        // startNum is the end offset of the client page inside the server page: for client page 5,
        // (4 % 3 + 1) * 6 = 12, so the page covers items 6 to 11.
        int startNum = ((videoListModule.CurrentClientPage - 1) % 3 + 1) * 6;

        List<VideoVo> currentClientPageData = new List<VideoVo>();
        // A short server page yields only its remainder: with 10 items on client page 5,
        // GetRange(6, 10 % 6) takes items 6 to 9.
        if (data.Count < startNum)
        {
            currentClientPageData = data.GetRange(((videoListModule.CurrentClientPage - 1) % 3) * 6, data.Count % 6);
        }
        else
        {
            currentClientPageData = data.GetRange(((videoListModule.CurrentClientPage - 1) % 3) * 6, 6);
        }

        VideoListPageResponseValueObject videoListPageResponseVO = new VideoListPageResponseValueObject();
        videoListPageResponseVO.data = currentClientPageData;
        videoListPageResponseVO.currentPage = videoListModule.CurrentClientPage;
        videoListPageResponseVO.totalPage = videoListModule.TotalClientPage;
        SingletonWithoutMono<MessageCenter>.Instance.Dispatch(AreaCode.VIDEO_LIST, "SET_VIDEO_LIST", videoListPageResponseVO);
    }

    private void InitMenuOverList()
    {
        menuOverList = new List<ListMenuVo>();

        // The entry with classId Over comes first in the menu; every classId here is also a key
        // that ResetCurrentPage sets back to page 1.
        ListMenuVo menuAllVo = new ListMenuVo();
        menuAllVo.name = "全部";
        menuAllVo.classId = "Over";
        menuOverList.Add(menuAllVo);

        ListMenuVo menu1Vo = new ListMenuVo();
        menu1Vo.name = "美女霸屏";
        menu1Vo.classId = "190";
        menuOverList.Add(menu1Vo);

        ListMenuVo menu2Vo = new ListMenuVo();
        menu2Vo.name = "科幻恐怖";
        menu2Vo.classId = "192";
        menuOverList.Add(menu2Vo);

        ListMenuVo menu3Vo = new ListMenuVo();
        menu3Vo.name = "极速狂飙";
        menu3Vo.classId = "194";
        menuOverList.Add(menu3Vo);

        ListMenuVo menu4Vo = new ListMenuVo();
        menu4Vo.name = "魅力歌舞";
        menu4Vo.classId = "189";
        menuOverList.Add(menu4Vo);

        ListMenuVo menu5Vo = new ListMenuVo();
        menu5Vo.name = "世界美景";
        menu5Vo.classId = "191";
        menuOverList.Add(menu5Vo);

        ListMenuVo menu6Vo = new ListMenuVo();
        menu6Vo.name = "休闲娱乐";
        menu6Vo.classId = "193";
        menuOverList.Add(menu6Vo);

        ListMenuVo menu7Vo = new ListMenuVo();
        menu7Vo.name = "全景大赛";
        menu7Vo.classId = "195";
        menuOverList.Add(menu7Vo);
    }
}
