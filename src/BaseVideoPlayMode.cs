/*
 * Base for the video play modes: Set(ratio, scale) saves the ratio and scale, then fetches the
 * video and infobar panels from the panel manager, and Change replays the saved values into
 * SetSize before calling SetPlayMode. Set(ratio, scale) has to run before Change, because the
 * overrides use the panel fields it fills.
 */
using UnityEngine;

public class BaseVideoPlayMode : ISetPlayMode, ISetSize
{
    /// <summary>
    /// Video面板引用
    /// </summary>
    protected VideoPanel videoPanel;
    /// <summary>
    /// VideoInfobar面板引用
    /// </summary>
    protected VideoInfobarPanel videoInfobarPanel;

    /// <summary>
    /// 当前的视频矩形比
    /// </summary>
    protected IRatio currentRatio;

    /// <summary>
    /// 当前屏幕尺寸比例
    /// </summary>
    protected IScale currentScale;

    /// <summary>
    /// 设置面板参数
    /// </summary>
    public virtual void SetSizeParam(IRatio ratio, IScale scale)
    {
        currentRatio = ratio;
        currentScale = scale;
    }

    /// <summary>
    /// 设置面板参数
    /// </summary>
    public virtual void SetPanelParam()
    {
        videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
        videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
    }
    /// <summary>
    /// 设置面板尺寸
    /// </summary>
    public virtual void SetSize(IRatio ratio, IScale scale)
    {

    }

    /// <summary>
    /// 设置模式
    /// </summary>
    public virtual void SetPlayMode()
    {

    }

    public void Set(IRatio ratio, IScale scale)
    {
        SetSizeParam(ratio, scale);
        SetPanelParam();
    }

    public void Set()
    {

    }

    /// <summary>
    /// Passes the saved ratio and scale, which stay null if Set(ratio, scale) never ran; the size
    /// layout goes first, then the mode.
    /// </summary>
    public void Change()
    {
        SetSize(currentRatio, currentScale);
        SetPlayMode();
    }

    public void Breathe()
    {

    }

}
