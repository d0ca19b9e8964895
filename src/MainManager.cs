/*
 * Boots the app and handles app-wide housekeeping. Awake sets the frame rate, selects the Android
 * environment, and initializes the message center and module manager. Start, which Unity runs only
 * after Awake, then starts ads, sends the init command, shows the main page and phone-info panel,
 * and begins a periodic asset-unload loop. Quit is the shared exit path: it may report the replay
 * position, reset the panels to main, and notify the data environment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainManager : SingletonManager<MainManager>
{
    void Awake()
    {
        // A value of -1 leaves the frame rate to the platform default rather than a fixed cap.
        Application.targetFrameRate = -1;

        // The environment is chosen before Start and Quit read its ad and data environments.
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.SetEnvironment(EnvironmentEnum.Android);


        SingletonWithoutMono<MessageCenter>.Instance.Init();
        SingletonWithoutMono<ModuleManager>.Instance.Init();
    }

    void Start()
    {
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentADEnvironment.InitAD();
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage(LCCommandMessage.COMMAND_INIT, null);
        SingletonManager<PanelManager>.Instance.ShowPanel(PanelType.MainPgePanel, false);
        
        
        SingletonManager<PanelManager>.Instance.GetPanel<PhoneInfoPanel>(PanelType.PhoneInfoPanel).gameObject.EMSetActive(true);

        StartCoroutine(Collect());
    }

    IEnumerator Collect()
    {
        while (true)
        {
            // This loop runs for the object's lifetime. Every 60 seconds it asks Unity to free
            // unreferenced assets, then waits one end of frame if that is not finished before the
            // next wait starts.
            yield return new WaitForSeconds(60);
            AsyncOperation ao = Resources.UnloadUnusedAssets();
            if (!ao.isDone)
            {
                yield return new WaitForEndOfFrame();
            }
        }
    }

    /// <summary>
    /// 退出Unity
    /// </summary>
    /// <param name="sendToiOS">If set to <c>true</c> send to iOS.</param>
    public void Quit(bool sendToiOS, bool needResetMain = true)

    {
        if (SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).gameObject.activeSelf)
        {
            String url = SingletonManager<LCLiveManager>.Instance.currentUrl;
            // Only a replay seeks: the URL must be non-empty and start with http, and the
            // landscape panel must not be live.
            if (!String.IsNullOrEmpty(url) && url.StartsWith("http") && !SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).isLive)
            {
                float position = SingletonManager<LCLiveManager>.Instance.Time;
                Debug.Log("--------- Unity : SeekReplayPostionToiOS : " + position + "---------");
                // A NaN playback time prints as NaN, so this string test keeps it from being sent
                // as a seek position.
                if (!"NaN".Equals(position.ToString()))
                {
                    SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.SeekReplayPosition(position);
                }
            }
        }
        if (needResetMain)
        {
            SingletonManager<PanelManager>.Instance.ResetToMainWithoutRefreshSelect();
        }
        if (sendToiOS)
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.ExitUnity();
        }
    }
}
