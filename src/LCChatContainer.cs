/*
 * Returns a container's pooled chat lines to their pools so it can be reused. ResetContainer hands
 * each non-null line in chatItemList to ReturnItem, which picks the pool by the first matching
 * component in a fixed order (anchor, gift, guard, room notice, system notice), then empties the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds chat lines taken from the chat pools; resetting returns each line to the pool of its
/// kind, so a reused container starts empty.
/// </summary>
public class LCChatContainer : LCBaseContainer
{
    public List<GameObject> chatItemList = new List<GameObject>();

    public void ResetContainer()
    {
        foreach (GameObject item in chatItemList)
        {
            // A destroyed line compares equal to null in Unity and is skipped, so only live
            // objects go back to a pool.
            if (item != null)
            {
                ReturnItem(item);
            }
        }
        // The list is cleared after the loop, not during it, because changing a List while foreach
        // walks it throws.
        chatItemList.Clear();
    }

    private static void ReturnItem(GameObject item)
    {
        LCPoolManager poolManager = SingletonManager<LCPoolManager>.Instance;
        if (item.GetComponent<LCAnchorChatItem>() != null)
        {
            poolManager.GetPool<ChatAnchorItemPool>(LCPoolManager.PoolType.ChatAnchorItem).ReturnObject(item);
        }
        else if (item.GetComponent<LCGiftChatItem>() != null)
        {
            poolManager.GetPool<ChatGiftItemPool>(LCPoolManager.PoolType.ChatGiftItem).ReturnObject(item);
        }
        else if (item.GetComponent<LCGuardChatItem>() != null)
        {
            poolManager.GetPool<ChatGuardItemPool>(LCPoolManager.PoolType.ChatGuardItem).ReturnObject(item);
        }
        else if (item.GetComponent<LCRoomNoticeChatItem>() != null)
        {
            poolManager.GetPool<ChatRoomNoticePool>(LCPoolManager.PoolType.ChatRoomNotice).ReturnObject(item);
        }
        else if (item.GetComponent<LCSystemNoticeChatItem>() != null)
        {
            poolManager.GetPool<ChatSystemNoticePool>(LCPoolManager.PoolType.ChatSystemNotice).ReturnObject(item);
        }
        else
        {
            // A line with none of the checked components goes to the general chat pool.
            poolManager.GetPool<ChatItemPool>(LCPoolManager.PoolType.ChatItem).ReturnObject(item);
        }
    }
}
