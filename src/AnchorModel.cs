/*
 * Keeps the state of the room being watched and moves data between the server, the player and the
 * UI for it. GetRoomList fetches the room list, parses it into CurrentRoomList and
 * userIdRoomIdDic, and then runs a caller's callback. GetRandomRoom and GetUserCount both work
 * inside that callback: the first picks another live room and moves the Current fields to it, and
 * the second looks up the current room id to fetch its member count and guard list.
 * RoomBeforeChange keeps a shallow snapshot of the model, so RestoreRoom can undo a switch.
 * Results go out as LCMessageCenter messages rather than as return values.
 */
using Libs.Utils;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class AnchorModel : LCBaseModel
{
    /// <summary>
    /// 当前房间Id
    /// </summary>
    public string CurrentRoomId { get; set; }

    /// <summary>
    /// 当前主播Id
    /// </summary>
    public string CurrentAnchorId { get; set; }

    /// <summary>
    /// 当前直播链接
    /// </summary>
    public string CurrentLiveURL { get; set; }

    /// <summary>
    /// 当前直播昵称
    /// </summary>
    public string CurrentAnchorName { get; set; }

    /// <summary>
    /// 当前直播头像链接
    /// </summary>
    public string CurrentAnchorHeadImg { get; set; }

    /// <summary>
    /// 主播海报
    /// </summary>
    public string CurrentAnchorPost { get; set; }
    /// <summary>
    /// 当前房间状态
    /// </summary>
    public int CurrentStat { get; set; }

    /// <summary>
    ///  直播模式
    /// </summary>
    public int CurrentMode { get; set; }

    /// <summary>
    /// 存储房间列表
    /// </summary>
    public List<RoomVO> CurrentRoomList { get; set; }

    /// <summary>
    /// 记录该已经拼过的房间列表
    /// </summary>
    private List<string> pickedRoomList = new List<string>();

    /// <summary>
    /// Candidates from the last GetRandomRoom run: rooms in CurrentRoomList whose stat is not 1 and
    /// whose user id differs from CurrentAnchorId. It is rebuilt on every run.
    /// </summary>
    private List<RoomVO> liveRoomList;

    /// <summary>
    /// Copies the Current fields into a new AnchorVO and sends it as VIEW_GET_ANCHOR_INFO. The
    /// model itself is not changed.
    /// </summary>
    public void GetAnchorInfo()
    {
        AnchorVO _vo = new AnchorVO();
        _vo.anchorId = this.CurrentAnchorId;
        // \p{Cs} matches UTF-16 surrogate code units, so any character outside the Basic
        // Multilingual Plane, such as many emoji, is dropped from the name. Regex.Replace throws
        // on null input, so CurrentAnchorName must be set before this call.
        _vo.anchorName = System.Text.RegularExpressions.Regex.Replace(CurrentAnchorName, @"\p{Cs}", String.Empty);
        _vo.liveUrl = this.CurrentLiveURL;
        _vo.headImg = this.CurrentAnchorHeadImg;
        _vo.post = this.CurrentAnchorPost;
        _vo.stat = this.CurrentStat;
        _vo.mode = this.CurrentMode;

        LCMessageCenter.Instance.LCSendMessage(LCViewMessage.VIEW_GET_ANCHOR_INFO, _vo);
    }

    public void LiveStop()
    {
        // Unloads the current stream first, so the panel's stop state does not run over a player
        // that is still loaded.
        LCLiveManager.Instance.UnloadAndClearSeekPosition();
        PanelManager.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).LiveStop();
    }

    public void LiveStart(string url)
    {
        // The old stream is unloaded before Play, so the new url does not start on top of it.
        // LiveReplay follows the same order.
        LCLiveManager.Instance.UnloadAndClearSeekPosition();
        LCLiveManager.Instance.Play(url);
        PanelManager.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).LiveStart();
    }

    public void LiveReplay(string url)
    {
        LCLiveManager.Instance.UnloadAndClearSeekPosition();
        LCLiveManager.Instance.Play(url);
        PanelManager.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).LiveReplay();
    }

    /// <summary>
    /// 获取房间数量信息
    /// </summary>
    public void GetRoomList(bool NeedGetShortMessage, Action SuccessCallback = null)
    {
        // The list is parsed only on a successful request with a "200" retStatus and a body.list.
        // Any other path returns before SuccessCallback runs, and the request-failure path does
        // the same.
        SingletonManager<NetworkManager>.Instance.GetRoomList((string jsonTxt, string id) =>
        {
            Debug.Log(jsonTxt);
            Dictionary<string, object> infoMap = MiniJson.Deserialize(jsonTxt) as Dictionary<string, object>;
            if (infoMap == null)
            {
                return;
            }

            if (infoMap.ContainsKey("header"))
            {
                Dictionary<string, object> headerMap = infoMap["header"] as Dictionary<string, object>;
                if (headerMap.ContainsKey("retStatus"))
                {
                    object retStatus = headerMap["retStatus"];
                    // retStatus is compared as text, so both the number 200 and the string "200"
                    // pass. When the header or retStatus is missing, parsing goes on.
                    if (retStatus.ToString() != "200")
                    {
                        Debug.LogError("获取房间列表失败!!!");
                        return;
                    }
                }
            }

            if (infoMap.ContainsKey("body"))
            {
                Dictionary<string, object> bodyMap = infoMap["body"] as Dictionary<string, object>;
                if (bodyMap.ContainsKey("list"))
                {
                    List<object> roomObjList = bodyMap["list"] as List<object>;
                    // Both collections are replaced before the null check below. A body.list that
                    // is not a list therefore leaves them empty, and neither callback runs.
                    CurrentRoomList = new List<RoomVO>();
                    userIdRoomIdDic = new Dictionary<int, string>();

                    if (roomObjList == null)
                    {
                        return;
                    }

                    // Each entry must be a dictionary that has every key read below except type
                    // and url_v0604; a missing key throws from the Dictionary indexer.
                    foreach (Dictionary<string, object> item in roomObjList)
                    {
                        RoomVO vo = new RoomVO();
                        vo.id = Convert.ToString(item["id"]);
                        vo.post = Convert.ToString(item["image"]);
                        vo.userid = Convert.ToInt32(item["userid"]);
                        vo.nickname = Convert.ToString(item["nickname"]);
                        vo.avatar = Convert.ToString(item["avatar"]);
                        vo.liveURL = Convert.ToString(item["liveURL"]); 
                        vo.level = Convert.ToInt32(item["level"]);
                        vo.stat = Convert.ToInt32(item["stat"]);//直播状态
                        vo.online = Convert.ToInt32(item["online"]);
                        if (item.ContainsKey("type")) {
                            vo.type = Convert.ToInt32(item["type"]);
                        }
                        if (item.ContainsKey("url_v0604"))
                        {
                            Dictionary<string, object> urlMap = item["url_v0604"] as Dictionary<string, object>;
                            vo.mode = Convert.ToInt32(urlMap["mode"]);//0竖屏1横屏
                        }
                        else
                        {
                            vo.mode = 1;//默认横屏
                        }
                        // The dictionary gets every room, but CurrentRoomList leaves out the
                        // viewer's own room. When an entry has a type, it also leaves out rooms
                        // that checkGameRoom flags for that stat and type.
                        if (SingletonManager<LCModelManager>.Instance.getModel<UserModel>(LCModelType.User).CurrentUserId != vo.userid.ToString()
                            && (!item.ContainsKey("type") || !SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.checkIsGameRoom(vo.stat,vo.type)))
                            CurrentRoomList.Add(vo);
                        // When one user has several rooms, the first room in the list wins for
                        // that user.
                        if (!userIdRoomIdDic.ContainsKey(vo.userid))
                        {
                            userIdRoomIdDic.Add(vo.userid, vo.id);
                        }
                    }
                    // SuccessCallback runs before the short-message command is sent. When that
                    // command's handler reads userIdRoomIdDic, it sees the map that was just
                    // rebuilt.
                    if (SuccessCallback != null)
                    {
                        SuccessCallback();
                    }
                    if (NeedGetShortMessage)
                    {
                        LCMessageCenter.Instance.LCSendMessage(LCCommandMessage.COMMAND_GET_SHORT_MESSAGE, null);
                    }
                }
            }
        }, () =>
        {
            // A failed request only logs. CurrentRoomList, userIdRoomIdDic and the callbacks stay
            // as they were.
            Debug.LogError("获取主播房间列表失败!");
        });
    }

    //同时记录userId与房间Id，以便查询人数
    public Dictionary<int, string> userIdRoomIdDic { get; set; }

    /// <summary>
    /// Picks a random live room other than the current one, preferring rooms not visited since the
    /// history was last cleared. It then switches the shared AnchorModel to that room and sends
    /// VIEW_CHANGE_ROOM.
    /// </summary>
    public void GetRandomRoom()
    {
        // The user count is cleared before the refresh, so the count of the room being left is not
        // shown for the new one.
        SingletonManager<LCModelManager>.Instance.getModel<RankModel>(LCModelType.Rank).CurrentUserCount = 0;
        // pickedRoomList holds user ids as strings. Adding the current anchor keeps the loop below
        // from picking the room already on screen.
        if (!pickedRoomList.Contains(this.CurrentAnchorId))
        {
            pickedRoomList.Add(this.CurrentAnchorId);
        }
        this.GetRoomList(true, () =>
        {
            liveRoomList = new List<RoomVO>();
            foreach (RoomVO roomVO in CurrentRoomList)
            {
                // Example: with rooms whose stat is 1, 0 and 2, and the second room belonging to
                // the current anchor, only the third room becomes a candidate.
                if (roomVO.stat != 1 && roomVO.userid.ToString() != this.CurrentAnchorId)
                {
                    liveRoomList.Add(roomVO);
                }
            }
            Debug.Log("列表个数 : " + liveRoomList.Count);
            // When there is no candidate, nothing is switched and no message is sent.
            if (liveRoomList.Count != 0)
            {
                // Random.Range on ints excludes its upper bound, so the index runs from 0 to Count
                // - 1. Example: Count 3 gives 0, 1 or 2.
                RoomVO vo = liveRoomList[UnityEngine.Random.Range(0, liveRoomList.Count)];
                // The retry loop runs only while fewer ids are picked than candidates and at least
                // one candidate has not been picked yet. Otherwise the history is cleared and the
                // first random room is kept.
                if (pickedRoomList.Count < liveRoomList.Count
                    && liveRoomList.Exists(r => !pickedRoomList.Contains(r.userid.ToString())))
                {
                    while (pickedRoomList.Contains(vo.userid.ToString()))
                    {
                        vo = liveRoomList[UnityEngine.Random.Range(0, liveRoomList.Count)];
                    }
                    pickedRoomList.Add(vo.userid.ToString());
                }
                else
                {
                    pickedRoomList.Clear();
                }

                AnchorModel model = SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor);

                // MemberwiseClone is shallow. The snapshot shares the lists and dictionary with
                // the live model, and only the Current fields written below differ.
                model.RoomBeforeChange = (AnchorModel)model.MemberwiseClone();
                model.CurrentAnchorId = vo.userid.ToString();
                model.CurrentLiveURL = vo.liveURL;
                model.CurrentAnchorName = vo.nickname;
                model.CurrentAnchorHeadImg = vo.avatar;
                model.CurrentAnchorPost = vo.post;
                model.CurrentStat = vo.stat;
                model.CurrentRoomId = vo.id;
                model.CurrentMode = vo.mode;
                Debug.Log("ChangeCurrentRoomId : " + model.CurrentRoomId);
                // The chosen RoomVO goes to the view. RestoreRoom can still undo the field changes
                // through RoomBeforeChange.
                LCMessageCenter.Instance.LCSendMessage(LCViewMessage.VIEW_CHANGE_ROOM, vo);
            }
        });
    }

    /// <summary>
    /// The room GetRandomRoom left; RestoreRoom puts it back when the host does not confirm the
    /// switch, ChangeAnchor drops it when it does.
    /// </summary>
    public AnchorModel RoomBeforeChange { get; set; }

    /// <summary>
    /// After a failed switch the anchor still on screen stays the current one, so the rank
    /// refresh, follow and gifts keep to it.
    /// </summary>
    public void RestoreRoom()
    {
        // With no pending snapshot, for example after a second call, nothing changes.
        if (RoomBeforeChange == null)
        {
            return;
        }
        CurrentAnchorId = RoomBeforeChange.CurrentAnchorId;
        CurrentLiveURL = RoomBeforeChange.CurrentLiveURL;
        CurrentAnchorName = RoomBeforeChange.CurrentAnchorName;
        CurrentAnchorHeadImg = RoomBeforeChange.CurrentAnchorHeadImg;
        CurrentAnchorPost = RoomBeforeChange.CurrentAnchorPost;
        CurrentStat = RoomBeforeChange.CurrentStat;
        CurrentRoomId = RoomBeforeChange.CurrentRoomId;
        CurrentMode = RoomBeforeChange.CurrentMode;
        // Dropping the snapshot makes the restore happen at most once for each switch.
        RoomBeforeChange = null;
    }

    /// <summary>
    /// 包含守护的列表
    /// </summary>
    public List<string> guardList { get; set; }

    /// <summary>
    /// Refreshes the room list without asking for short messages, then requests the member list for
    /// the current anchor's room. It publishes the count and the guard status.
    /// </summary>
    public void GetUserCount()
    {
        // Emptied before the request, so checkGuard and any reader see only guards from the latest
        // response.
        guardList = new List<string>();
        this.GetRoomList(false, () =>
        {
            string _roomId = string.Empty;
            // CurrentAnchorId must be a numeric string for Convert.ToInt32. When no room is mapped
            // to it, the member request is skipped.
            if (userIdRoomIdDic.ContainsKey(System.Convert.ToInt32(this.CurrentAnchorId)))
            {
                _roomId = userIdRoomIdDic[System.Convert.ToInt32(this.CurrentAnchorId)];
            }
            else
            {
                return;
            }

            string _userId = SingletonManager<LCModelManager>.Instance.getModel<UserModel>(LCModelType.User).CurrentUserId;
            string _sessId = SingletonManager<LCModelManager>.Instance.getModel<UserModel>(LCModelType.User).CurrentSessId;
            SingletonManager<NetworkManager>.Instance.GetUserList(_roomId, _userId, _sessId, (string jsonTxt, string id) =>
            {
                Dictionary<string, object> infoMap = MiniJson.Deserialize(jsonTxt) as Dictionary<string, object>;
                if (infoMap == null)
                {
                    return;
                }
                if (infoMap.ContainsKey("header"))
                {
                    Dictionary<string, object> headerMap = infoMap["header"] as Dictionary<string, object>;
                    if (headerMap.ContainsKey("retStatus"))
                    {
                        object retStatus = headerMap["retStatus"];
                        if (retStatus.ToString() != "200")
                        {
                            Debug.LogError("获取用户数量失败!!!" + retStatus.ToString());
                            return;
                        }
                    }
                }
                //获取人数				
                if (infoMap.ContainsKey("body"))
                {
                    Dictionary<string, object> bodyMap = infoMap["body"] as Dictionary<string, object>;
                    if (bodyMap.ContainsKey("data"))
                    {
                        Dictionary<string, object> dataMap = bodyMap["data"] as Dictionary<string, object>;
                        object count = dataMap["count"];
                        // The published count is one less than the server's count. Example: a
                        // count of 5 sends 4 to RankModel and to VIEW_GET_USER_COUNT.
                        int _temp = System.Convert.ToInt32(count) - 1;
                        SingletonManager<LCModelManager>.Instance.getModel<RankModel>(LCModelType.Rank).CurrentUserCount = _temp;
                        LCMessageCenter.Instance.LCSendMessage(LCViewMessage.VIEW_GET_USER_COUNT, _temp);
                        if (dataMap.ContainsKey("member"))
                        {
                            List<object> nameList = dataMap["member"] as List<object>;
                            for (int i = 0; i < nameList.Count; i++)
                            {
                                Dictionary<string, object> Map = nameList[i] as Dictionary<string, object>;
                                // Only members whose authority converts to 7 are added. Entries
                                // without authority are skipped.
                                if (Map.ContainsKey("authority") && System.Convert.ToInt32(Map["authority"]) == 7)
                                {
                                    guardList.Add(System.Convert.ToString(Map["userid"]));
                                }
                            }
                        }
                        // Runs only when body.data is present. A response without it leaves the
                        // guard state unpublished.
                        checkGuard();
                    }
                }
            }, () =>
            {

            });
        });
    }

    /// <summary>
    /// Sends VIEW_CHECK_GUARD with true when the signed-in user's id is in guardList, and with
    /// false otherwise.
    /// </summary>
    private void checkGuard()
    {
        UserModel model = SingletonManager<LCModelManager>.Instance.getModel<UserModel>(LCModelType.User);
        if (guardList.Contains(model.CurrentUserId))
        {
            Debug.Log("是守护");
            LCMessageCenter.Instance.LCSendMessage(LCViewMessage.VIEW_CHECK_GUARD, true);
            return;
        }
        Debug.Log("不是守护");
        LCMessageCenter.Instance.LCSendMessage(LCViewMessage.VIEW_CHECK_GUARD, false);
    }

}
