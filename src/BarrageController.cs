/*
 * Keeps the timed comment overlay ("barrage") for the current video in two collections: a full
 * list of every loaded comment and a queue that playback consumes. GetBarrage fills both from the
 * network through SortBarrage, or rebuilds the queue from the list when the same video is asked
 * for again. After a seek, ClipQueue drops comments whose time has passed, and ShowQueue then
 * releases them one at a time as play time moves past each. The video ids "本地" and "缓存" get no
 * comments: both collections are cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Libs.Utils;
using System.Collections;
using UnityEngine;

public class BarrageController
{
    /// <summary>
    /// Created on first read of Instance; the private constructor leaves this as the only way to
    /// get an object.
    /// </summary>
    private static BarrageController _instance;
    /// <summary>
    /// Every comment loaded or sent for the current video; ReloadQueue refills the queue from it
    /// without a network call.
    /// </summary>
    private List<BarrageVO> fullbarrageList = new List<BarrageVO>();
    /// <summary>
    /// Playback cursor: ClipQueue and ShowQueue dequeue from the front, so the queue only shrinks
    /// until the next reload.
    /// </summary>
    private Queue<BarrageVO> barrageQueue = new Queue<BarrageVO>();
    private BarrageController()
    {
       
    }
    public static BarrageController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BarrageController();
            }
            return _instance;
        }
    }

    public void GetBarrage(string movieId)
    {
        if (movieId == "本地" || movieId == "缓存")
        {
            ClearBarrageQueue();
            return;
        }
        VideoInfobarPanel panel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
        //为加载弹幕，解决换集后弹幕不加载的问题。
        if (fullbarrageList.Count != 0 && movieId == panel.currentVideo.id)
        {
            Debug.Log("装填已有弹幕");
            ReloadQueue();
            ClipQueue(SingletonManager<VideoManager>.Instance.currentPlayer.Time);
            return;
        }

        // Old comments are dropped before the request so the response is not appended to another
        // video's list.
        ClearBarrageQueue();
        SingletonManager<NetworkManager>.Instance.getBarrage(movieId, "1", "9999", SortBarrage,()=> {
            Debug.LogError("获取弹幕失败");
        });
    }
    public void SetBarrage(string movieId, string posX, string posY, string posZ, string content, string movtime, string userid,string sessid)
    {
        // An empty user id stops the method here, so nothing is sent and nothing is cached
        // locally.
        if (string.IsNullOrEmpty(userid))
        {
            Debug.LogError("未登录不可发送弹幕");
            return;
        }
        SingletonManager<NetworkManager>.Instance.SetBarrage(movieId, posX, posY, posZ, content, movtime, userid, sessid,(result,id)=> {
            Debug.Log(result);
            Dictionary<string, object> Json = MiniJson.Deserialize(result) as Dictionary<string, object>;
            if (Json == null)
            {
                return;
            }
            // The response only reports task progress (beanNum, isComplete); comment data already
            // in the list is not touched here.
            if (Json.ContainsKey("body"))
            {
                Dictionary<string, object> Body = Json["body"] as Dictionary<string, object>;
                if (Body.ContainsKey("task"))
                {
                    Dictionary<string, object> barrageTask = Body["task"] as Dictionary<string, object>;
                    int beanNum = Convert.ToInt32(barrageTask["beanNum"]);
                    bool isComplete = Convert.ToBoolean(barrageTask["isComplete"]);
                    SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UnitySendDanMuStatistics(isComplete, beanNum.ToString());
                }
            }

        },()=> {

        });
        //本地缓存用于弹幕压栈。
        Debug.Log("缓存用户弹幕");
        BarrageVO barrageVO = new BarrageVO();
        // The coordinates and movtime arrive as strings; float.Parse and long.Parse throw if any
        // of them is not numeric, after the send has started.
        Vector3 magicPos = new Vector3(float.Parse(posX), float.Parse(posY), float.Parse(posZ));
        barrageVO.barrageTime = long.Parse(movtime);
        barrageVO.barragePosition = magicPos;
        barrageVO.barrageContent = content;
        barrageVO.userid = userid;
        // Only the full list gets the new comment; the queue sees it after the next ReloadQueue.
        fullbarrageList.Add(barrageVO);
        fullbarrageList = fullbarrageList.OrderBy(vo=>vo.barrageTime).ToList();
    }

    private void SortBarrage(string result,string movieId)
    {
        VideoInfobarPanel panel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
        Debug.Log("收弹幕结果 ： "+result);
        if (string.IsNullOrEmpty(result))
        {
            Debug.Log("result空");
            return;
        }
        // A response that arrives after the user moved to another video is ignored, so its
        // comments do not show over the new one.
        if (movieId != panel.currentVideo.id)
        {
            Debug.Log("id不一致");
            return;
        }
        Dictionary<string, object> retJson = MiniJson.Deserialize(result) as Dictionary<string, object>;
        if (retJson == null)
        {
            return;
        }
        
        if (retJson.ContainsKey("body"))
        {
            Dictionary<string, object> BodyList = retJson["body"] as Dictionary<string, object>;
            List<BarrageVO> tempQueue = new List<BarrageVO>();

            if (BodyList == null)
            {
                Debug.Log("BodyList Null");
                return;
            }
            if (BodyList.ContainsKey("list"))
            {
                List<object> list = BodyList["list"] as List<object>;
                foreach (Dictionary<string, object> stopBody in list)
                {
                    BarrageVO barrageVO = new BarrageVO();
                    barrageVO.barrageTime = Convert.ToInt64(stopBody["t"]);
                    float x = (float)Convert.ToDouble(stopBody["x"]);
                    float y = (float)Convert.ToDouble(stopBody["y"]);
                    float z = (float)Convert.ToDouble(stopBody["z"]);
                    barrageVO.barragePosition = new Vector3(x, y, z);
                    barrageVO.barrageContent = Convert.ToString(stopBody["c"]);
                    barrageVO.userid = Convert.ToString(stopBody["u"]);
                    tempQueue.Add(barrageVO);

                }
                // Each batch is sorted by time before it is queued, because ClipQueue and
                // ShowQueue stop at the first comment that is not yet due.
                tempQueue= tempQueue.OrderBy(barrageVO => barrageVO.barrageTime).ToList();
                foreach(BarrageVO barrageVO in tempQueue)
                {
                    barrageQueue.Enqueue(barrageVO);
                    fullbarrageList.Add(barrageVO);
                }
                // Skips comments before the current play position, as when loading finishes
                // mid-video.
                ClipQueue(SingletonManager<VideoManager>.Instance.currentPlayer.Time);
            }
        }
    }
    //重置弹幕队列
    public void ReloadQueue()
    {
        VideoInfobarPanel panel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
        if (panel.currentVideo.id == "本地" || panel.currentVideo.id == "缓存")
        {
            ClearBarrageQueue();
            return;
        }
        barrageQueue.Clear();
        foreach (BarrageVO barragevo in fullbarrageList)
        {
            barrageQueue.Enqueue(barragevo);
        }
    }
    /// <summary>
    /// Same as ReloadQueue(), but takes the video to check as an argument instead of reading it
    /// from the info bar panel.
    /// </summary>
    public void ReloadQueue(VideoVo videoVO)
    {
        if (videoVO.id == "本地" || videoVO.id == "缓存")
        {
            ClearBarrageQueue();
            return;
        }
        barrageQueue.Clear();
        foreach (BarrageVO barragevo in fullbarrageList)
        {
            barrageQueue.Enqueue(barragevo);
        }
    }

    /// <summary>
    /// 跳转播放时，进行截断，删除之前已播放的队列
    /// </summary>
    public int ClipQueue(long time)
    {
        if (barrageQueue.Count == 0)
        {
            return 0;
        }
        try
        {
            Debug.Log("截断时间 ： " + time);
            while (barrageQueue.Count != 0 && barrageQueue.Peek().barrageTime < time)
            {
                //小于当前时间的 都出队列  防止因为出队列大于等于当前时间的，所以判定不出队。
                barrageQueue.Dequeue();
            }
        }
        catch(Exception ex)
        {
            Debug.LogError(barrageQueue + " " + barrageQueue.Count);
            Debug.LogError("弹幕错误: " + ex.ToString());
        }
        return barrageQueue.Count;
    }

    /// <summary>
    /// 展示弹幕队列
    /// </summary>
    public BarrageVO ShowQueue(long time)
    {
        if (barrageQueue.Count == 0)
        {
            return null;
        }
        //判定是否出队
        BarrageVO temp = barrageQueue.Peek();
        if (temp.barrageTime < time)
        {
            barrageQueue.Dequeue();
            return temp; 
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Empties both the queue and the full list, so a later GetBarrage for the same id fetches from
    /// the network again.
    /// </summary>
    public void ClearBarrageQueue()
    {
        barrageQueue.Clear();
        fullbarrageList.Clear();
    }
}
