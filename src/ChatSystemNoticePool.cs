/*
 * Pools system notice chat items; returning one hides, squashes, clears and deactivates it under
 * the pool object.
 */
using UnityEngine;

public class ChatSystemNoticePool : ObjectPool
{
    public override string PoolName
    {
        get
        {
            return "ChatSystemNoticePool";
        }
    }

    /// <summary>
    /// 重置对象
    /// </summary>
    /// <param name="go"></param>
    public override void ResetObject(GameObject go)
    {
        go.transform.SetParent(Pool.transform);
        go.GetComponent<CanvasGroup>().alpha = 0;
        // The prefab must carry an LCSystemNoticeChatItem, or this reset fails when the item is
        // returned.
        go.transform.localScale = new Vector3(0.2f, 0, 0.2f);
        go.GetComponent<LCSystemNoticeChatItem>().ResetItem();
        go.SetActive(false);
    }
}
