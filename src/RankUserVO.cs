using UnityEngine;

/// <summary>
/// 榜单用户信息VO
/// </summary>
public class RankUserVO 
{
    /// <summary>
    /// 用户头像
    /// </summary>
    public string headImg = string.Empty;
    /// <summary>
    /// 用户昵称
    /// </summary>
    public string nickName = string.Empty;
    /// <summary>
    ///用户等级
    /// </summary>
    public int userLevel;
    /// <summary>
    /// 贡献值
    /// </summary>
    public long contribution;
    /// <summary>
    /// 勋章
    /// </summary>
    public bool medal;
}
