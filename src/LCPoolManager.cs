/*
 * Pools reusable UI objects for chat, gifts, ranks and barrages. Each PoolType maps to one
 * ObjectPool subclass, which gets its prefab from an inspector field. Start first registers the
 * pools and then assigns the prefabs. Only after both steps does Init give each pool a parent
 * GameObject, so GetPool calls made before Start return null. SetObject and SetRect place a pooled
 * object in a scroll area and set its RectTransform.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池管理器
/// </summary>
public class LCPoolManager : SingletonManager<LCPoolManager>
{
    /// <summary>
    /// Keys for poolDic. Start registers one pool for each of the 16 values.
    /// </summary>
    public enum PoolType
    {
        ChatItem,
        ChatAnchorItem,
        ChatGiftItem,
        ChatRoomNotice,
        ChatSystemNotice,
        ChatContainer,
        ChatGuardItem,
        ShortMessageItem,
        GiftItem,
        GiftNotice,
        GiftContainer,
        RankItem,
        RankContainer,
        BarrageItem,
        VideoBarrageItem,
        MoreVideoItem
    }

    public GameObject chatItem;
    public GameObject chatAnchorItem;
    public GameObject chatGiftItem;
    public GameObject chatRoomNotice;
    public GameObject chatSystemNotice;
    public GameObject chatContainer;
    public GameObject shortMessageItem;
    public GameObject giftItem;
    public GameObject giftNotice;
    public GameObject giftContainer;
    public GameObject rankItem;
    public GameObject rankContainer;
    public GameObject chatGuardItem;
    public GameObject barrageItem;
    public GameObject videoBarrageItem;
    public GameObject moreVideoItem;

    /// <summary>
    /// The only lookup from PoolType to pool. It stays empty until Start runs.
    /// </summary>
    private Dictionary<PoolType, ObjectPool> poolDic = new Dictionary<PoolType, ObjectPool>();

    /// <summary>
    /// Pools must exist before the Prefab assignments that follow, because those index poolDic
    /// directly and would throw on a missing key.
    /// </summary>
    void Start()
    {
        //聊天
        poolDic.Add(LCPoolManager.PoolType.ChatItem, new ChatItemPool());
        poolDic.Add(LCPoolManager.PoolType.ChatAnchorItem, new ChatAnchorItemPool());
        poolDic.Add(LCPoolManager.PoolType.ChatGiftItem, new ChatGiftItemPool());
        poolDic.Add(LCPoolManager.PoolType.ChatRoomNotice, new ChatRoomNoticePool());
        poolDic.Add(LCPoolManager.PoolType.ChatSystemNotice, new ChatSystemNoticePool());
        poolDic.Add(LCPoolManager.PoolType.ChatContainer, new ChatContainerPool());


        poolDic.Add(LCPoolManager.PoolType.ShortMessageItem, new shortMessageItemPool());

        //礼物
        poolDic.Add(LCPoolManager.PoolType.GiftItem, new GiftItemPool());
        poolDic.Add(LCPoolManager.PoolType.GiftNotice, new GiftNoticePool());
        poolDic.Add(LCPoolManager.PoolType.GiftContainer, new GiftContainerPool());

        //排行
        poolDic.Add(LCPoolManager.PoolType.RankItem, new RankItemPool());
        poolDic.Add(LCPoolManager.PoolType.RankContainer, new RankContainerPool());

        //守护
        poolDic.Add(LCPoolManager.PoolType.ChatGuardItem, new ChatGuardItemPool());

        //弹幕
        poolDic.Add(LCPoolManager.PoolType.BarrageItem, new BarrageItemPool());
        poolDic.Add(LCPoolManager.PoolType.VideoBarrageItem, new VideoBarrageItemPool());
        poolDic.Add(LCPoolManager.PoolType.MoreVideoItem, new MoreVideoItemPool());

        //聊天
        poolDic[LCPoolManager.PoolType.ChatItem].Prefab = chatItem;
        poolDic[LCPoolManager.PoolType.ChatAnchorItem].Prefab = chatAnchorItem;
        poolDic[LCPoolManager.PoolType.ChatGiftItem].Prefab = chatGiftItem;
        poolDic[LCPoolManager.PoolType.ChatSystemNotice].Prefab = chatSystemNotice;
        poolDic[LCPoolManager.PoolType.ChatRoomNotice].Prefab = chatRoomNotice;
        poolDic[LCPoolManager.PoolType.ChatContainer].Prefab = chatContainer;

        //快捷消息
        poolDic[LCPoolManager.PoolType.ShortMessageItem].Prefab = shortMessageItem;

        //礼物
        poolDic[LCPoolManager.PoolType.GiftItem].Prefab = giftItem;
        poolDic[LCPoolManager.PoolType.GiftNotice].Prefab = giftNotice;
        poolDic[LCPoolManager.PoolType.GiftContainer].Prefab = giftContainer;

        //排行
        poolDic[LCPoolManager.PoolType.RankItem].Prefab = rankItem;
        poolDic[LCPoolManager.PoolType.RankContainer].Prefab = rankContainer;

        //聊天守护
        poolDic[LCPoolManager.PoolType.ChatGuardItem].Prefab = chatGuardItem;

        poolDic[LCPoolManager.PoolType.BarrageItem].Prefab = barrageItem;
        poolDic[LCPoolManager.PoolType.VideoBarrageItem].Prefab = videoBarrageItem;
        poolDic[LCPoolManager.PoolType.MoreVideoItem].Prefab = moreVideoItem;

        // Runs after the prefabs are assigned, once every pool is in poolDic.
        Init();
    }


    private void Init()
    {
        //每个池都创建一个父对象
        foreach (var pool in poolDic.Values)
        {
            // A new GameObject in the active scene, named after the pool. It becomes the pool's
            // container.
            GameObject parent = new GameObject(pool.PoolName);
            pool.Pool = parent;
        }
    }

    /// <summary>
    /// Returns null when the type is not registered, and also when the pool is not a T, because the
    /// as cast fails.
    /// </summary>
    public T GetPool<T>(LCPoolManager.PoolType poolType) where T : ObjectPool
    {
        ObjectPool pool = null;
        if (poolDic.ContainsKey(poolType))
        {
            pool = poolDic[poolType];
        }
        else
        {
            Debug.LogError("This Pool not exits or regist");
        }
        return pool as T;
    }


    /// <summary>
    /// 设置对象在滚动区域的位置
    /// </summary>
    /// <param name="go"></param>
    /// <param name="parent"></param>
    /// <param name="needFirstSibling">是否在第一个</param>
    public void SetObject(GameObject go, Transform parent, bool needFirstSibling = false)
    {
        // The object is activated before it is reparented, so it shows in the new parent's layout.
        go.SetActive(true);
        // SetParent without a second argument keeps the object's world position.
        go.transform.SetParent(parent);
        if (needFirstSibling)
        {
            // Moves the object to the top of the parent's children, for example to put the newest
            // chat line first.
            go.transform.SetAsFirstSibling();
        }
    }

    /// <summary>
    /// Sets anchors and offsets first, then the position. Setting anchoredPosition3D last decides
    /// the final position, because changing it also moves the offsets.
    /// </summary>
    public void SetRect(GameObject go, Vector3 position, Vector2 anchorMax, Vector2 anchorMin, Vector2 offsetMax, Vector2 offsetMin)
    {
        go.GetComponent<RectTransform>().anchorMax = anchorMax;
        go.GetComponent<RectTransform>().anchorMin = anchorMin;
        go.GetComponent<RectTransform>().offsetMax = offsetMax;
        go.GetComponent<RectTransform>().offsetMin = offsetMin;
        go.GetComponent<RectTransform>().anchoredPosition3D = position;
    }

    void OnDestroy()
    {
    }
}
