/*
 * Pools gift notice items; returning one clears it, sets its alpha to 0 and deactivates it under
 * the pool object.
 */
using UnityEngine;

class GiftNoticePool : ObjectPool
{
    public override string PoolName
    {
        get
        {
            return "GiftNoticePool";
        }
    }
    /// <summary>
    /// 重置对象
    /// </summary>
    /// <param name="go"></param>
    public override void ResetObject(GameObject go)
    {
        go.transform.SetParent(Pool.transform);
        go.GetComponent<LCGiftNoticeItem>().ResetItem();
        // Only alpha is cleared here; scale is left as it was, unlike in the chat item pools.
        go.GetComponent<CanvasGroup>().alpha = 0;
        go.SetActive(false);
    }
}
