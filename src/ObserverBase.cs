/*
 * Base class for area observers. For each event code it keeps a list of IExecute listeners, and
 * its own Execute forwards an event and its payload to each listener in registration order.
 * Because an observer is itself an IExecute, MessageCenter can dispatch to it like any listener.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 观察者基类
/// </summary>
public abstract class ObserverBase : IExecute
{
    /// <summary>
    /// key 事件
    /// List<IExecute> 事件发生后要响应的方法
    /// </summary>
    private Dictionary<string, List<IExecute>> dict = new Dictionary<string, List<IExecute>>();

    protected ObserverBase()
    {
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    public void Add(string eventCode, IExecute mono)
    {
        List<IExecute> temp = null;
        //判斷當前字典里是否有該事件
        if (!dict.ContainsKey(eventCode))
        {
            temp = new List<IExecute>();
            temp.Add(mono);
            dict.Add(eventCode, temp);
        }
        else
        {
            temp = dict[eventCode];
            // The same listener can be added twice and is then called twice per event.
            temp.Add(mono);
        }
    }

    /// <summary>
    /// 移除事件
    /// </summary>
    public void Remove(string eventCode, IExecute mono)
    {
        if (!dict.ContainsKey(eventCode))
        {
            Debug.LogWarning("没有这个事件" + eventCode + "注册");
            return;
        }

        List<IExecute> temp = dict[eventCode];
        if (temp.Count == 1)
        {
            dict.Remove(eventCode);
        }
        else
        {
            temp.Remove(mono);
        }
    }

    public void Execute(string eventCode, object message)
    {
        if (!dict.ContainsKey(eventCode))
        {
            // An event with no listeners logs an error and is ignored.
            Debug.LogError("this eventCode not exist ! EventCode ： " + eventCode);
            return;
        }

        List<IExecute> temp = dict[eventCode];

        // Count is read on each pass, so a listener added to this event during dispatch also runs
        // in the same pass. An exception from one listener stops the ones after it.
        for (int i = 0; i < temp.Count; i++)
        {
            temp[i].Execute(eventCode, message);
        }
    }
}
