/*
 * Runs the global tick coroutine behind TimerUtil, raising TimerUtil.timeTick with a count that
 * rises each interval. Pausing keeps the count, and only StopTimer resets it.
 */
using UnityEngine;
using System.Collections;

public class TimerMono : MonoBehaviour
{
    private WaitForSeconds waitInterval;
    private int count = 0;

    public void Awake()
    {
        // Keeps the timer's object alive across scene loads.
        DontDestroyOnLoad(this);
    }

    public void StartTimer()
    {
        // Started by name so the pause and stop methods can cancel it by the same name; each call
        // starts another loop.
        StartCoroutine("Timer");
    }
    public void PauseTimer()
    {
        StopCoroutine("Timer");
    }
    public void StopTimer()
    {
        count = 0;
        StopCoroutine("Timer");
    }

    /// <summary>
    /// 间隔单位毫秒
    /// </summary>
    /// <param name="interval"></param>
    public void SetInterval(int interval)
    {
        // The interval is given in milliseconds, e.g. 250 waits 0.25 s.
        waitInterval = new WaitForSeconds(interval / 1000f);
    }

    private IEnumerator Timer()
    {
       while(true)
        {
            // If SetInterval was never called, the wait defaults to one second.
            if (waitInterval == null)
                waitInterval = new WaitForSeconds(1);
            yield return waitInterval;
            // The count rises after the wait, so the first tick reports 1.
            count++;
            if (TimerUtil.timeTick != null)
                TimerUtil.timeTick(count);
        }
    }
}
