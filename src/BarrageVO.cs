using UnityEngine;

/// <summary>
/// 服务器接收的弹幕数据类
/// </summary>

public class BarrageVO
{
    /// <summary>
    /// 弹幕弹出的时间
    /// </summary>
    public long barrageTime;
    
    /// <summary>
    /// 弹幕的位置
    /// </summary>
    public Vector3 barragePosition;

    /// <summary>
    /// 弹幕的具体内容
    /// </summary>
    public string barrageContent;
    
    /// <summary>
    /// 发弹幕的用户ID
    /// </summary>
    public string userid;
}
