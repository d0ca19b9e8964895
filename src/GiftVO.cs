using UnityEngine;

/// <summary>
/// 礼物vo
/// </summary>
public class GiftVO
{
    /// <summary>
    /// 礼物ID
    /// </summary>
    public int giftId;
    /// <summary>
    /// 礼物图片
    /// </summary>
    public string giftImg=string.Empty;
    /// <summary>
    /// 礼物名称
    /// </summary>
    public string giftname=string.Empty;
    /// <summary>
    /// 礼物价格
    /// </summary>
    public string giftPrice=string.Empty;
    /// <summary>
    /// 礼物类型
    /// </summary>
    public string giftType=string.Empty;
    /// <summary>
    /// 守护
    /// </summary>
    public string guard=string.Empty;
}
