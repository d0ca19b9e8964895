using UnityEngine;

/// <summary>
/// 主播VO
/// </summary>
public class AnchorVO
{
    /// <summary>
    /// 直播流地址
    /// </summary>
    public string liveUrl;
    /// <summary>
    /// 主播ID
    /// </summary>
    public string anchorId;
    /// <summary>
    /// 主播昵称
    /// </summary>
    public string anchorName;
    /// <summary>
    /// 主播头像
    /// </summary>
    public string headImg;
    /// <summary>
    /// 主播封面图
    /// </summary>
    public string post;
    /// <summary>
    /// 直播状态
    /// </summary>
    public int stat;
    /// <summary>
    /// 直播模式
    /// </summary>
    public int mode;
}
