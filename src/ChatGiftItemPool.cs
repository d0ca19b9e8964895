/*
 * Pools gift chat items; returning one hides it with alpha 0, squashes its scale, clears its
 * content and deactivates it.
 */
using UnityEngine;

public class ChatGiftItemPool : ObjectPool
{
    public override string PoolName
    {
        get
        {
            return "ChatGiftItemPool";
        }
    }

    /// <summary>
    /// 重置对象
    /// </summary>
    /// <param name="go"></param>
    public override void ResetObject(GameObject go)
    {
        go.transform.SetParent(Pool.transform);
        // The prefab must carry a CanvasGroup and an LCGiftChatItem, or these component calls fail
        // on return.
        go.GetComponent<CanvasGroup>().alpha = 0;
        go.transform.localScale = new Vector3(0.2f, 0, 0.2f);
        go.GetComponent<LCGiftChatItem>().ResetItem();
        go.SetActive(false);
    }
}
