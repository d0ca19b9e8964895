/*
 * Holds four platform implementations: data exchange, ads, the player and the live player. The
 * constructor maps each EnvironmentEnum value to an init method. SetEnvironment runs the mapped
 * method, which replaces all four fields together. Until SetEnvironment has run, each getter logs
 * an error and returns null, so it must be called before any getter is used.
 */
using System;
using System.Collections.Generic;

public class VeltaTiaEnvironment : SingletonWithoutMono<VeltaTiaEnvironment> {
    private AbstractDataExchange currentDataEnvironment;
    public AbstractDataExchange CurrentDataEnvironment {
        // The getter logs an error but still returns null, so a caller that reads it too early
        // fails later at its first member access. The three getters below behave the same way.
        get {
            if (currentDataEnvironment == null) {
                UnityEngine.Debug.LogError("Current Data Environment not Initialized!!!");
            }
            return currentDataEnvironment;
        }
    }

    private AbstractAD currentADEnvironment;
    public AbstractAD CurrentADEnvironment {
        get {
            if (currentADEnvironment == null) {
                UnityEngine.Debug.LogError("Current AD Environment not Initialized!!!");
            }
            return currentADEnvironment;
        }
    }

    private AbstractPlayer currentPlayerEnvironment;
    public AbstractPlayer CurrentPlayerEnvironment {
        get {
            if (currentPlayerEnvironment == null) {
                UnityEngine.Debug.LogError("Current Player Environment not Initialized!!!");
            }
            return currentPlayerEnvironment;
        }
    }

    private AbstractPlayer currentLivePlayerEnvironment;
    public AbstractPlayer CurrentLivePlayerEnvironment {
        get {
            if (currentLivePlayerEnvironment == null) {
                UnityEngine.Debug.LogError("Current LivePlayer Environment not Initialized!!!");
            }
            return currentLivePlayerEnvironment;
        }
    }
    
    /// <summary>
    /// Has one entry each for Android, iOS and Editor. Adding another platform needs an entry here,
    /// or SetEnvironment will ignore that platform.
    /// </summary>
    private Dictionary<EnvironmentEnum, Action> environmentDic = new Dictionary<EnvironmentEnum, Action>();

    public VeltaTiaEnvironment()
    {
        environmentDic.Add(EnvironmentEnum.Android, this.InitAndroidEnvironment);
        environmentDic.Add(EnvironmentEnum.iOS, this.InitiOSEnvironment);
        environmentDic.Add(EnvironmentEnum.Editor, this.InitEditorEnvironment);
    }

    public void SetEnvironment(EnvironmentEnum environment)
    {
        // A value that is not in the dictionary is silently ignored, and the fields keep their
        // previous values. Each matched call builds four new instances, replacing the old ones.
        if (environmentDic.ContainsKey(environment))
        {
            environmentDic[environment]();
        }
    }


    #region 不同平台初始化

    private void InitAndroidEnvironment()
    {
        currentDataEnvironment = new AndroidDataExchange();
        currentADEnvironment = new AndroidAD();
        currentPlayerEnvironment = new AndroidPlayer();
        currentLivePlayerEnvironment = new AndroidLivePlayer();
    }

    private void InitiOSEnvironment()
    {
        currentDataEnvironment = new iOSDataExchange();
        currentADEnvironment = new iOSAD();
        currentPlayerEnvironment = new NewiOSPlayer();
        currentLivePlayerEnvironment = new NewiOSLivePlayer();
    }

    /// <summary>
    /// The editor uses its own data and ad classes but reuses the Android player and live player
    /// classes.
    /// </summary>
    private void InitEditorEnvironment() {
        currentDataEnvironment = new EditorDataExchange();
        currentADEnvironment = new EditorAD();
        currentPlayerEnvironment = new AndroidPlayer();
        currentLivePlayerEnvironment = new AndroidLivePlayer();
    }

    #endregion
}
