/*
 * Pools rank items; returning one reparents it under the pool object, clears it through ResetItem
 * and deactivates it.
 */
using UnityEngine;

public class RankItemPool : ObjectPool
{
    public override string PoolName
    {
        get
        {
            return "RankItemPool";
        }
    }

    /// <summary>
    /// 重置对象
    /// </summary>
    /// <param name="go"></param>
    public override void ResetObject(GameObject go)
    {
        go.transform.SetParent(Pool.transform);
        go.GetComponent<RankItem>().ResetItem();
        go.SetActive(false);
    }
}
