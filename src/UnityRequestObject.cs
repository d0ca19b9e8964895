/*
 * Holds one request's success and failure callbacks, which VeltaTiaIOSRequest stores under a GUID.
 */
using System;

public class UnityRequestObject
{
    public Action<string, string> UnitySuccessCallback;
    public Action UnityFailCallback;
}
