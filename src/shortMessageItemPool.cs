/*
 * Pools short message items; returning one reparents it under the pool object, resets its scale,
 * clears it and deactivates it.
 */
using UnityEngine;

public class shortMessageItemPool : ObjectPool
{
    public override string PoolName
    {
        get
        {
            return "shortMessageItemPool";
        }
    }

    /// <summary>
    /// 重置对象
    /// </summary>
    /// <param name="go"></param>
    public override void ResetObject(GameObject go)
    {
        go.transform.SetParent(Pool.transform);
        // Unlike the chat item pools, scale is reset evenly to 0.2 and alpha is not touched;
        // ResetItem also receives the object itself.
        go.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        go.GetComponent<LCShortMessageItem>().ResetItem(go);
        go.SetActive(false);
    }
}
