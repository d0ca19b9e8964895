/*
 * Pools gift items; returning one reparents it under the pool object, clears it through ResetItem
 * and deactivates it.
 */
using UnityEngine;

public class GiftItemPool : ObjectPool
{
    public override string PoolName
    {
        get
        {
            return "GiftItemPool";
        }
    }

    /// <summary>
    /// 重置对象
    /// </summary>
    /// <param name="go"></param>
    public override void ResetObject(GameObject go)
    {
        go.transform.SetParent(Pool.transform);
        go.GetComponent<LCGiftItem>().ResetItem();
        go.SetActive(false);
    }
}
