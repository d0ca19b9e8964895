/*
 * Pools guard chat items; a returned item is hidden by alpha, squashed on Y, cleared and
 * deactivated under the pool object.
 */
using UnityEngine;

public class ChatGuardItemPool : ObjectPool
{
    public override string PoolName
    {
        get
        {
            return "ChatGuardItemPool";
        }
    }

    /// <summary>
    /// 重置对象
    /// </summary>
    /// <param name="go"></param>
    public override void ResetObject(GameObject go)
    {
        // Pool must be assigned before any item is returned, since every reset reparents under it.
        go.transform.SetParent(Pool.transform);
        go.GetComponent<CanvasGroup>().alpha = 0;
        go.transform.localScale = new Vector3(0.2f, 0, 0.2f);
        go.GetComponent<LCGuardChatItem>().ResetItem();
        go.SetActive(false);
    }
}
