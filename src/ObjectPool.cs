/*
 * Keeps every instance it has created together with an in-use flag, handing out a free instance or
 * instantiating Prefab when none is free. Returned objects go through the subclass's ResetObject
 * and are then flagged free. Instances are never destroyed, so the pool grows to the largest
 * number handed out at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool
{
    /// <summary>
    /// 预制
    /// </summary>
    public GameObject Prefab { get; set; }

    /// <summary>
    /// 对象池
    /// </summary>
    public GameObject Pool { get; set; }

    public virtual string PrefabName { get; set; }

    public virtual string PoolName { get; set; }

    /// <summary>
    /// 对象池
    /// </summary>
    Dictionary<GameObject, bool> objectPool = new Dictionary<GameObject, bool>();

    /// <summary>
    /// 对象池缓存
    /// </summary>
    Dictionary<GameObject, bool> objectPoolBuffer;

    /// <summary>
    /// 获取对象
    /// </summary>
    public virtual GameObject GetObject()
    {
        GameObject go = null;
        // ContainsValue scans all flags, so each request walks the whole pool.
        if (objectPool.Count > 0 && objectPool.ContainsValue(false))
        {
            // Flags are walked on a copy because writing objectPool[go] while enumerating
            // objectPool itself would invalidate the enumerator.
            objectPoolBuffer = new Dictionary<GameObject, bool>();
            foreach (KeyValuePair<GameObject, bool> item in objectPool)
            {
                objectPoolBuffer.Add(item.Key, item.Value);
            }

            foreach (KeyValuePair<GameObject, bool> item in objectPoolBuffer)
            {
                if (!item.Value)
                {
                    go = item.Key;
                    objectPool[go] = true;
                    break;
                }
            }
        }
        else
        {
            // Prefab must be assigned before the first request that finds no free instance.
            go = GameObject.Instantiate(Prefab) as GameObject;
            objectPool.Add(go, true);
        }
        return go;
    }

    /// <summary>
    /// 归还预制
    /// </summary>
    public virtual void ReturnObject(GameObject go)
    {
        ResetObject(go);

        // An object this pool did not create is still reset and reparented, but it is not tracked
        // afterwards.
        if (objectPool.ContainsKey(go))
        {
            objectPool[go] = false;
        }
    }

    /// <summary>
    /// 重置对象
    /// </summary>
    /// <param name="go"></param>
    public virtual void ResetObject(GameObject go) { }
}
