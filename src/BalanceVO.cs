using UnityEngine;

/// <summary>
/// 余额vo
/// </summary>
public class BalanceVO : MonoBehaviour
{
    /// <summary>
    /// 金币
    /// </summary>
    public long Account;
    /// <summary>
    /// 银币
    /// </summary>
    public long Beam;
}
