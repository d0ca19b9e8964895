/*
 * Abstract video source that exposes a title, a class menu and a user-video flag, and starts a
 * fetch and takes its parsed list.
 */
using System.Collections.Generic;
public abstract class BaseVideoRequest
{
    #region 属性
    public abstract string Title
    {
        get;
    }

    public abstract List<ListMenuVo> ListMenu
    {
        get;
    }

    public abstract bool IsUserVideo
    {
        get;
    }
    #endregion

    public abstract void GetVideo();

    protected abstract void RequestVideo();

    public abstract void SetVideo(List<VideoVo> data);
}
