/*
 * Pools chat containers; a returned container is moved under the pool object, cleared through its
 * own reset and deactivated.
 */
using UnityEngine;

/// <summary>
/// 聊天游戏对象容器资源池
/// </summary>
public class ChatContainerPool : ObjectPool
{
    public override string PoolName
    {
        get
        {
            return "ChatContainerPool";
        }
    }

    /// <summary>
    /// 重置对象
    /// </summary>
    /// <param name="go"></param>
    public override void ResetObject(GameObject go)
    {
        go.transform.SetParent(Pool.transform);
        go.GetComponent<LCChatContainer>().ResetContainer();
        go.SetActive(false);
    }
}
