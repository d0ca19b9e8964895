/*
 * Sends requests through a natively linked UnityRequest function and delivers the replies to
 * managed callbacks. Request files the caller's callbacks under a new GUID string in a static
 * table. It then passes that GUID, together with function pointers to two static handlers, to the
 * native call. The native side answers with the GUID; the handler looks it up, invokes the
 * matching callback once and removes the entry. Replies with unknown GUIDs are ignored.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class VeltaTiaIOSRequest
{
    [DllImport("__Internal")]
	private static extern void UnityRequest(string url, string id, string guid, IntPtr successCallback, IntPtr failCallback);
    
    /// <summary>
    /// These signatures and the Cdecl convention must match the way the native code calls back.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void SuccessCallback(string result, string id, string guid);
    
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void FailCallback(string guid);

    /// <summary>
    /// An entry stays in this table until a success or failure reply with its GUID arrives. A
    /// request that never gets a reply stays in the table.
    /// </summary>
    public static Dictionary<string, UnityRequestObject> UnityRequestDic = new Dictionary<string, UnityRequestObject>();

    /// <summary>
    /// MonoPInvokeCallback marks this static method so that ahead-of-time builds can call it from
    /// native code.
    /// </summary>
    [AOT.MonoPInvokeCallback(typeof(SuccessCallback))]
    private static void SuccessCallbackFunc(string result, string id, string guid)
    {
        if (UnityRequestDic.ContainsKey(guid))
        {
            UnityRequestObject unityRequestObject = UnityRequestDic[guid];
            if (unityRequestObject.UnitySuccessCallback != null)
            {
                // Only result and id reach the caller; the GUID serves only for the lookup.
                unityRequestObject.UnitySuccessCallback(result, id);
            }
            UnityRequestDic.Remove(guid);
        }
    }

    [AOT.MonoPInvokeCallback(typeof(FailCallback))]
    private static void FailCallbackFunc(string guid)
    {
        if (UnityRequestDic.ContainsKey(guid))
        {
            UnityRequestObject unityRequestObject = UnityRequestDic[guid];
            if (unityRequestObject.UnityFailCallback != null)
            {
                unityRequestObject.UnityFailCallback();
            }
            UnityRequestDic.Remove(guid);
        }
    }

    public static void Request(string url, string id, Action<string, string> successCallback, Action failCallback)
    {
        UnityRequestObject unityRequestObject = new UnityRequestObject();
        unityRequestObject.UnitySuccessCallback = successCallback;
        unityRequestObject.UnityFailCallback = failCallback;
        SuccessCallback successCallbackFunc = SuccessCallbackFunc;
        FailCallback failCallbackFunc = FailCallbackFunc;
        IntPtr successCallbackPtr = Marshal.GetFunctionPointerForDelegate(successCallbackFunc);
        IntPtr failCallbackPtr = Marshal.GetFunctionPointerForDelegate(failCallbackFunc);
        Guid guid = new Guid();
        guid = Guid.NewGuid();
        string guidStr = guid.ToString();
        // The entry is added before the native call, so a reply delivered during that call still
        // finds its callbacks.
        UnityRequestDic.Add(guidStr, unityRequestObject);
        UnityRequest(url, id, guidStr, successCallbackPtr, failCallbackPtr);
    }
}
