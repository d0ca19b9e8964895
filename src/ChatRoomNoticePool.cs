/*
 * Pools room notice chat items; returning one hides it with alpha 0, squashes its scale, clears it
 * and deactivates it.
 */
using UnityEngine;

public class ChatRoomNoticePool : ObjectPool
{
    public override string PoolName
    {
        get
        {
            return "ChatRoomNoticePool";
        }
    }

    /// <summary>
    ///重置对象
    /// </summary>
    /// <param name="go"></param>
    public override void ResetObject(GameObject go)
    {
        go.transform.SetParent(Pool.transform);
        go.GetComponent<CanvasGroup>().alpha = 0;
        // The Y scale of 0 flattens the item, while X and Z stay at 0.2.
        go.transform.localScale = new Vector3(0.2f, 0, 0.2f);
        go.GetComponent<LCRoomNoticeChatItem>().ResetItem();
        go.SetActive(false);
    }
}
