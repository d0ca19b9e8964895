/*
 * Shows a gift list in a fixed set of gift slots. Start registers this container with every slot.
 * AddItem writes gifts into slots in order and drops gifts beyond the slot count. When the list
 * fits, it first clears every slot so unused ones stay hidden: with 8 slots and 5 gifts, slots 5
 * to 7 are left empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class LCGiftContainer : LCBaseContainer
{
    public LCGiftItem[] giftItemList;
    private List<GameObject> itemList = new List<GameObject>();
    private void Start()
    {
        foreach (LCGiftItem item in giftItemList)
        {
            item.AddContainer(this);
        }
    }
    public void AddItem(List<GiftVO> giftList)
    {
        if (giftItemList.Length < giftList.Count)
        {
            for (int i = 0; i < giftItemList.Length; i++)
            {
                giftItemList[i].Data = giftList[i];
            }
        }
        else
        {
            ResetGiftItemList();
            for (int i = 0; i < giftList.Count; i++)
            {
                giftItemList[i].Data = giftList[i];
            }
        }
    }
    public void ResetGiftItemList()
    {
        for (int i = 0; i < giftItemList.Length; i++)
        {
            giftItemList[i].ResetItem();
        }
    }
    public void ResetContainer()
    {
        foreach (GameObject item in itemList)
        {
            SingletonManager<LCPoolManager>.Instance.GetPool<GiftItemPool>(LCPoolManager.PoolType.GiftItem).ReturnObject(item);
        }
        itemList.Clear();
    }
}
