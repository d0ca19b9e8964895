/*
 * Gathers launch and error text in a shared in-memory queue and appends each entry as a line to
 * outLog.txt under the persistent data path. Start queues the launch time and any crash reports
 * Unity kept from earlier runs, clears those reports and then subscribes HandleLog. Update drains
 * the queue to disk every frame.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class CrashReporter : MonoBehaviour
{
    string outpath;
    /// <summary>
    /// Static, so entries queued through any instance share one queue and one drain.
    /// </summary>
    private static List<string> mWriteTxt = new List<string>();

    void Start()
    {
        //保存日志文件路径+文件名
        outpath = Application.persistentDataPath + "/outLog.txt";
        //保存启动时间到txt
        mWriteTxt.Add("启动时间 ： " + System.DateTime.Now.ToString());
        mWriteTxt.Add("上次启动崩溃日志 ： ");
        //当前手机是否有抛出的异常日志，如果有则进行添加
        if (CrashReport.reports != null)
        {
            foreach (CrashReport report in CrashReport.reports)
            {
                //保存崩溃日志到txt
                mWriteTxt.Add(report.text);
            }
            // Clearing the stored reports keeps the next launch from writing them again.
            CrashReport.RemoveAll();
        }
        //当Unity抛出异常时调用event
        Application.logMessageReceived += HandleLog;
    }

    //每帧写入txt
    void Update()
    {
        if (mWriteTxt.Count > 0)
        {
            //把序列转为数组，等待把 数据写入txt
            string[] temlist = mWriteTxt.ToArray();
            // Entries queued while this loop runs are not in the snapshot, so they stay queued
            // until the next frame.
            foreach (string log in temlist)
            {
                // The file is reopened in append mode for every single entry.
                using (StreamWriter sw = new StreamWriter(outpath, true, Encoding.UTF8))
                {
                    sw.WriteLine(log);
                }
                mWriteTxt.Remove(log);
            }
        }
    }

    /// <summary>
    /// 异常处理
    /// </summary>
    void HandleLog(string logString, string stackTrace, LogType type)
    {
        // Warnings, asserts and plain logs are not queued.
        if (type == LogType.Exception || type == LogType.Error)
        {
            mWriteTxt.Add("抛出异常 ： " + logString);
            mWriteTxt.Add("异常位置 ： " + stackTrace);
        }
    }
}
