/*
 * Provides static helpers for chunked logging and for a global tick timer. TimerUtil builds that
 * timer from a prefab and drives it through a TimerMono component. InitTimer must run before the
 * start, pause or stop calls, which otherwise only log an error.
 */
using System;
using UnityEngine;

public class LogUtils
{
    public static void SplitLog(String logStr)
    {
        // Logs in pieces of at most 500 characters by recursion; a 1200-character string prints
        // 500, then 500, then 200.
        if (logStr.Length > 500)
        {
            Debug.Log(logStr.Substring(0, 500));
            int residueCount = logStr.Length - 500;
            String residueStr = logStr.Substring(500, residueCount);
            SplitLog(residueStr);
        }
        else
        {
            Debug.Log(logStr);
        }
    }
}

public class TimerUtil
{
    /// <summary>
    /// Subscribers receive the running tick count that TimerMono raises after each interval.
    /// </summary>
    public static Action<int> timeTick;

    private static TimerMono timerMono;

    public static void InitTimer(int Interval)
    {
        // Each call instantiates another copy of the Resources prefab and replaces the stored
        // reference.
        GameObject timerGameObject = Resources.Load<GameObject>("Timer/Timer");
        timerMono = GameObject.Instantiate(timerGameObject).GetComponent<TimerMono>();
        timerMono.SetInterval(Interval);
    }
    public static void DestroyTimer()
    {
        // Destroys the TimerMono component immediately; the instantiated GameObject itself is not
        // destroyed here.
        MonoBehaviour.DestroyImmediate(timerMono);
    }
    public static void StartTimer()
    {
        if (timerMono == null)
        {
            Debug.LogError("Init Timer Please!");
            return;
        }
        timerMono.StartTimer();
    }
    public static void PauseTimer()
    {
        if (timerMono == null)
        {
            Debug.LogError("Init Timer Please!");
            return;
        }
        timerMono.PauseTimer();
    }
    public static void StopTimer()
    {
        if (timerMono == null)
        {
            Debug.LogError("Init Timer Please!");
            return;
        }
        timerMono.StopTimer();
    }
}
