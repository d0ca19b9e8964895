using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for barrage display states. Set must run before Change or Breathe, because subclasses use
/// the panel fields that only SetPanelParam fills.
/// </summary>
public class BaseVideoBarrage : IChangeBarrage
{
    /// <summary>
    /// Video面板引用
    /// </summary>
    protected VideoInfobarPanel videoInfobarPanel;
    /// <summary>
    /// Hand面板引用
    /// </summary>
    protected HandPanel handPanel;

    /// <summary>
    /// 弹幕切换
    /// </summary>
    public virtual void ChangeBarrage()
    {

    }

    /// <summary>
    /// 弹幕出现
    /// </summary>
    public virtual void BarrageBreathe()
    {

    }

    /// <summary>
    /// 设置面板参数
    /// </summary>
    public virtual void SetPanelParam()
    {
        // Panels are looked up again on every Set, so the fields follow whichever panel instances
        // PanelManager holds at that moment.
        videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
        handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);
    }
    /// <summary>
    /// 数据设置
    /// </summary>
    public void Set()
    {
        SetPanelParam();
    }

    /// <summary>
    /// 呼吸
    /// </summary>
    public void Breathe()
    {
        BarrageBreathe();
    }
    /// <summary>
    /// 切换
    /// </summary>
    public void Change()
    {
        ChangeBarrage();
    }
}
