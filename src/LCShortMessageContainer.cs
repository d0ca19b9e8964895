/*
 * Rebuilds the quick-message list from scratch on each AddItem. It first returns every current
 * item to the short message pool. It then takes one pooled item per entry, parents and resets it
 * under this transform, records it, and hands it the text and this container.
 */
using System.Collections.Generic;
using UnityEngine;

public class LCShortMessageContainer : LCBaseContainer
{
    public List<GameObject> shortMessageItemList = new List<GameObject>();
    public void AddItem(List<object> shortMessageList)
    {
        ResetContainer();
        foreach (object text in shortMessageList)
        {
            GameObject item = SingletonManager<LCPoolManager>.Instance.GetPool<shortMessageItemPool>(LCPoolManager.PoolType.ShortMessageItem).GetObject();
            SingletonManager<LCPoolManager>.Instance.SetObject(item, transform);
            SingletonManager<LCPoolManager>.Instance.SetRect(item, new Vector3(0, 0, 0), new Vector2(1f, 1f), new Vector2(0f, 1f), new Vector2(0, 0),
                new Vector2(0, 0));
            item.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
            item.transform.localRotation = Quaternion.Euler(0, 0, 0);
            item.transform.localScale = new Vector3(1, 1, 1);
            shortMessageItemList.Add(item);
            // Each entry is cast to string, so the list must hold only strings; any other type
            // throws InvalidCastException.
            item.GetComponent<LCShortMessageItem>().RefreshItem((string)text, this);
        }
    }
    public void ResetContainer()
    {
        foreach (GameObject item in shortMessageItemList)
        {
            SingletonManager<LCPoolManager>.Instance.GetPool<shortMessageItemPool>(LCPoolManager.PoolType.ShortMessageItem).ReturnObject(item);
        }
        shortMessageItemList.Clear();
    }
}
