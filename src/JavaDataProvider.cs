/*
 * Lazily creates Android Java handles and caches them in static fields. The handles are the Unity
 * player's current activity, a TalkToUnity Java object and the TalkToUnity Java class. Each one is
 * created on its first read and reused on every later read.
 */
using UnityEngine;

public class JavaDataProvider : SingletonWithoutMono<JavaDataProvider>
{
    public JavaDataProvider()
    {

    }
    /// <summary>
    /// This field is static and is never reset in this class, so once it is set, later reads keep
    /// returning the first activity that was fetched.
    /// </summary>
    private static AndroidJavaObject currentJavaActivity = null;
    /// <summary>
    /// 获取当前Java Activity对象
    /// </summary>
    public static AndroidJavaObject CurrentJavaActivity
    {
        get
        {
            if (currentJavaActivity == null)
            {
                AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject cur = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                currentJavaActivity = cur;
            }
            return currentJavaActivity;
        }
    }
    private static AndroidJavaObject talkToUnity = null;
    public static AndroidJavaObject TalkToUnityObject
    {

        get

        {
            if (talkToUnity == null)
            {
                // Creates a Java instance through its constructor. TalkToUnityClass below caches a
                // separate class handle, which is used for static members.
                talkToUnity = new AndroidJavaObject("com.lorleto.VeltaTiaPlayer.TalkToUnity");
            }
            return talkToUnity;
        }

    }
    private static AndroidJavaClass talkToUnityClass = null;
    public static AndroidJavaClass TalkToUnityClass
    {

        get
        {
            if (talkToUnityClass == null)
            {
                talkToUnityClass = new AndroidJavaClass("com.lorleto.VeltaTiaPlayer.TalkToUnity");
            }
            return talkToUnityClass;
        }

    }

}
