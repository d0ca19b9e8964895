/*
 * Routes string events to per-area observers. Init registers a UserObserver, a VideoListObserver
 * and a VideoPlayerObserver under the AreaCode keys. Dispatch hands an event and an optional
 * payload to that area's observer, which calls its listeners. Business modules look up observers
 * with GetObserver to subscribe, so Init must run before those modules are added; Destroy removes
 * the three areas again.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageCenter : SingletonWithoutMono<MessageCenter>
{
    /// <summary>
    /// Holds at most one observer per area code; the dictionary is public, so other code can also
    /// change it directly.
    /// </summary>
    public Dictionary<int, ObserverBase> areaObserverDic = new Dictionary<int, ObserverBase>();

    public MessageCenter()
    {
    }

    public void Init()
    {
        AddObserver(AreaCode.USER, new UserObserver());
        AddObserver(AreaCode.VIDEO_LIST, new VideoListObserver());
        AddObserver(AreaCode.VIDEO_PLAYER, new VideoPlayerObserver());
    }

    public void Destroy()
    {
        RemoveObserver(AreaCode.USER);
        RemoveObserver(AreaCode.VIDEO_LIST);
        RemoveObserver(AreaCode.VIDEO_PLAYER);
    }

    /// <summary>
    /// 添加观察者
    /// </summary>
    /// <param name="areaCode">区域编码</param>
    /// <param name="observer">观察者</param>
    public void AddObserver(int areaCode, ObserverBase observer)
    {
        // A duplicate key is rejected with an error log and the first observer is kept, so a
        // second Init leaves the original observers in place.
        if (!areaObserverDic.ContainsKey(areaCode))
        {

            areaObserverDic.Add(areaCode, observer);
        }
        else
        {
            Debug.LogError("This areaCode already exist ! AreaCode : " + areaCode);
        }
    }

    /// <summary>
    /// 移除观察者
    /// </summary>
    /// <param name="areaCode">区域编码</param>
    public void RemoveObserver(int areaCode)
    {
        // A missing key is only logged; Dictionary.Remove on an absent key returns false without
        // throwing, so the call still completes.
        if (!areaObserverDic.ContainsKey(areaCode))
        {
            Debug.LogError("This observer does not added! AreaCode : " + areaCode);
        }

        areaObserverDic.Remove(areaCode);
    }

    public ObserverBase GetObserver(int areaCode)
    {
        if (areaObserverDic.ContainsKey(areaCode))
        {
            return areaObserverDic[areaCode];
        }
        else
        {
            Debug.LogError("This Observer not exist ! AreaCode : " + areaCode);
            // Callers that chain a call onto this result, as UserModule does, get a
            // NullReferenceException when the area is missing.
            return null;
        }
    }

    /// <summary>
    /// 分发消息
    /// </summary>
    /// <param name="areaCode">区域编码</param>
    /// <param name="eventCode">事件编码</param>
    /// <param name="message">消息内容</param>
    public void Dispatch(int areaCode, string eventCode, object message = null)
    {
        // An unknown area logs an error and the message is dropped.
        if (areaObserverDic.ContainsKey(areaCode))
        {
            areaObserverDic[areaCode].Execute(eventCode, message);
        }
        else
        {
            Debug.LogError("Can not dispatch this message ! AreaCode : " + areaCode);
        }
    }
}
