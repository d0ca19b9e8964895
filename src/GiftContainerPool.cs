/*
 * Pools gift containers; a returned container is moved under the pool object, cleared through its
 * own reset and deactivated.
 */
using UnityEngine;

/// <summary>
/// 礼物容器资源
/// </summary>
public class GiftContainerPool : ObjectPool
{
    public override string PoolName
    {
        get
        {
            return "GiftContainerPool";
        }
    }
    /// <summary>
    /// 重置对象
    /// </summary>
    /// <param name="go"></param>
    public override void ResetObject(GameObject go)
    {
        go.transform.SetParent(Pool.transform);
        go.GetComponent<LCGiftContainer>().ResetContainer();
        go.SetActive(false);
    }
}
