using UnityEngine;
/// <summary>
/// 礼物提示vo
/// </summary>
class GiftNoticeVO
{
    /// <summary>
    /// 礼物ID
    /// </summary>
    public int giftid=-1;
    /// <summary>
    /// 礼物名字
    /// </summary>
    public string giftName=string.Empty;
    /// <summary>
    /// 礼物图片
    /// </summary>
    public string giftImg=string.Empty;
    /// <summary>
    /// 用户昵称
    /// </summary>
    public string uesrNickName=string.Empty;
    /// <summary>
    /// 用户头像
    /// </summary>
    public string userHeadImg=string.Empty;
    /// <summary>
    /// 礼物当前数量
    /// </summary>
    public int Combo=1;
}
