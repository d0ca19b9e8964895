/*
 * Pools rank containers; a returned container is only moved under the pool object and deactivated,
 * with no content reset.
 */
using UnityEngine;

public class RankContainerPool : ObjectPool
{
    public override string PoolName
    {
        get
        {
            return "RankContainerPool";
        }
    }

    /// <summary>
    /// 重置对象
    /// </summary>
    /// <param name="go"></param>
    public override void ResetObject(GameObject go)
    {
        go.transform.SetParent(Pool.transform);
        go.SetActive(false);
    }
}
