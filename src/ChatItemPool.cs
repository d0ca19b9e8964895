/*
 * Pools ordinary chat items; a returned item is reparented under the pool object, hidden,
 * squashed, cleared and deactivated.
 */
using UnityEngine;
/// <summary>
/// 聊天游戏对象资源池
/// </summary>
public class ChatItemPool : ObjectPool
{
    public override string PoolName
    {
        get
        {
            return "ChatItemPool";
        }
    }

    /// <summary>
    /// 重置对象
    /// </summary>
    /// <param name="go"></param>
    public override void ResetObject(GameObject go)
    {
        go.transform.SetParent(Pool.transform);
        // Alpha 0 together with the flattened scale below keeps the item invisible until both are
        // restored.
        go.GetComponent<CanvasGroup>().alpha = 0;
        go.transform.localScale = new Vector3(0.2f, 0, 0.2f);
        go.GetComponent<LCChatItem>().ResetItem();
        go.SetActive(false);
    }
}
