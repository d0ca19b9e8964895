/*
 * Fills this container with pooled more-video items, one per recommended video. Each call first
 * returns the previous items to the pool, then takes a fresh item per entry, parents it here,
 * resets its transform and gives it its video data. moreVideoItemList tracks the live items
 * between calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoreVideonContainer : MonoBehaviour
{

    [HideInInspector]
    public List<GameObject> moreVideoItemList = new List<GameObject>();

    public void AddItem(List<VideoVo> recommandVideoList)
    {
        // Clearing first keeps items from piling up across calls; an empty list simply leaves the
        // container empty.
        ClearItem();

        foreach (VideoVo videoVo in recommandVideoList)
        {
            GameObject obj = SingletonManager<LCPoolManager>.Instance.GetPool<MoreVideoItemPool>(LCPoolManager.PoolType.MoreVideoItem).GetObject();
            SingletonManager<LCPoolManager>.Instance.SetObject(obj, base.transform, false);

            // Resets position, rotation and scale so each reused item starts from the same layout.
            obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
            obj.transform.localRotation = Quaternion.Euler(0, 0, 0);
            obj.transform.localScale = new Vector3(1, 1, 1);

            obj.GetComponent<MoreVideoItem>().VideoData = videoVo;

            moreVideoItemList.Add(obj);
        }
    }

    void ClearItem()
    {
        foreach (GameObject obj in moreVideoItemList)
        {
            SingletonManager<LCPoolManager>.Instance.GetPool<MoreVideoItemPool>(LCPoolManager.PoolType.MoreVideoItem).ReturnObject(obj);
        }
        // Emptying the list after returning the items means a later clear cannot return them
        // twice.
        moreVideoItemList.Clear();
    }
}
