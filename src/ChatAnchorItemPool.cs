/*
 * Pools anchor chat items; returning one parks it under the pool object hidden, squashed, cleared
 * of content and deactivated.
 */
using UnityEngine;

public class ChatAnchorItemPool : ObjectPool
{
    public override string PoolName
    {
        get
        {
            return "ChatAnchorItemPool";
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
        // Zero Y scale flattens the item, and with alpha 0 it stays unseen until both are raised
        // again.
        go.transform.localScale = new Vector3(0.2f, 0, 0.2f);
        go.GetComponent<LCAnchorChatItem>().ResetItem();
        go.SetActive(false);
    }
}
