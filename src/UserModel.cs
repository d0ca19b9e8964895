/*
 * Holds the signed-in user's id, session id, cached balance and an in-memory list of muted
 * anchors, and turns server replies into view messages. The balance object is shared: GetBalance
 * overwrites its two amounts from the server, RefreshBalance rebroadcasts it without a request,
 * and GiftModel debits it directly when sending gifts. Follow checks, follows and unfollows go to
 * the network manager for the current anchor. Every mute change ends by broadcasting the current
 * anchor's mute state, and the requests pass the ids that InitUserInfo copies from UserGlobal.
 */
using Libs.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用户model
/// </summary>
class UserModel : LCBaseModel
{
    /// <summary>
    /// 余额数据
    /// </summary>
    BalanceVO m_currentBalance = new BalanceVO();


    /// <summary>
    /// 获取当前用户ID
    /// </summary>
    public string CurrentUserId { get; set; }

    /// <summary>
    /// 获取当前用户token
    /// </summary>
    public string CurrentSessId { get; set; }
    /// <summary>
    /// 禁言主播列表
    /// </summary>
    List<string> muteAnchorList = new List<string>();

    /// <summary>
    /// Callers get this same instance, so replacing it through the setter leaves earlier holders
    /// with the old object.
    /// </summary>
    public BalanceVO CurrentBalance
    {
        get { return m_currentBalance; }
        set { m_currentBalance = value; }
    }

    /// <summary>
    /// 初始化用户信息
    /// </summary>
    public void InitUserInfo()
    {
        CurrentUserId = UserGlobal.USER_USERID;
        CurrentSessId = UserGlobal.USER_SESSID;
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_INIT_USER_INFO", CurrentUserId);
    }

    /// <summary>
    /// 获取余额
    /// </summary>
    public void GetBalance()
    {
        SingletonManager<NetworkManager>.Instance.CheckBalance(CurrentUserId, CurrentSessId, (jsonTxt, id) =>
        {
            Debug.Log("余额 ： " + jsonTxt);
            // An empty reply is ignored, leaving the cached balance as it was.
            if (!String.IsNullOrEmpty(jsonTxt.ToString()))
            {
                Dictionary<string, object> root = MiniJson.Deserialize(jsonTxt.ToString()) as Dictionary<string, object>;
                if (root.ContainsKey("header"))
                {
                    Dictionary<string, object> dic_header = root["header"] as Dictionary<string, object>;

                    if (dic_header.ContainsKey("retStatus"))
                    {
                        object retStatus = dic_header["retStatus"];
                        // Any status text other than 200 aborts before the body is read; a missing
                        // header or status does not.
                        if (retStatus.ToString() != "200")
                        {
                            Debug.LogError("获取余额失败!!!");
                            return;
                        }
                    }
                }
                if (root.ContainsKey("body"))
                {
                    Dictionary<string, object> dic_body = root["body"] as Dictionary<string, object>;
                    if (dic_body.ContainsKey("balance"))
                    {
                        Dictionary<string, object> dic_balance = dic_body["balance"] as Dictionary<string, object>;
                        // Both amounts are written into the existing object, so anyone holding
                        // CurrentBalance sees the new values.
                        CurrentBalance.Account = System.Convert.ToInt64(dic_balance["account"]);
                        CurrentBalance.Beam = System.Convert.ToInt64(dic_balance["beam"]);
                        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_GET_BALANCE", CurrentBalance);
                    }
                }
            }
        }, () => { });
    }

    /// <summary>
    /// 刷新余额显示
    /// </summary>
    public void RefreshBalance()
    {
        // Rebroadcasts the cached amounts, including local debits made since the last server
        // fetch.
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_GET_BALANCE", CurrentBalance);
    }

    /// <summary>
    /// 检查关注
    /// </summary>
    public void CheckFollow()
    {
        string anchorId = SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).CurrentAnchorId;

        // A guest gets false at once, and no request is sent.
        if (!UserGlobal.USER_LOGIN)
        {
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_CHECK_FOLLOW", false);
            return;
        }

        SingletonManager<NetworkManager>.Instance.CheckFollow(CurrentUserId, anchorId, (jsonTxt, id) =>
        {
            Debug.Log("检查关注结果 ： " + jsonTxt);
            if (!String.IsNullOrEmpty(jsonTxt.ToString()))
            {
                Dictionary<string, object> root = MiniJson.Deserialize(jsonTxt.ToString()) as Dictionary<string, object>;
                if (root.ContainsKey("body"))
                {
                    Dictionary<string, object> dic_body = root["body"] as Dictionary<string, object>;
                    if (dic_body.ContainsKey("retMessage"))
                    {
                        bool isFollow = false;
                        // Only the exact text ok counts as following; any other message reports
                        // not following.
                        if (dic_body["retMessage"].ToString() == "ok")
                        {
                            isFollow = true;
                        }
                        else
                        {
                            isFollow = false;
                        }
                        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_CHECK_FOLLOW", isFollow);
                    }
                }
            }
        }, null);
    }

    /// <summary>
    /// 取消关注
    /// </summary>
    public void DeleteFollow()
    {
        string anchorId = SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).CurrentAnchorId;

        // The reply is only logged; nothing here changes follow state or notifies views.
        SingletonManager<NetworkManager>.Instance.DeleteFollow(CurrentUserId, anchorId, (jsonTxt, id) =>
        {
            Debug.Log("取消关注结果 ： " + jsonTxt);
            Debug.Log("取消关注成功");
        }, null);
    }

    /// <summary>
    /// 关注主播
    /// </summary>
    public void FollowAnchor()
    {
        string anchorId = SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).CurrentAnchorId;

        // As with unfollow, success is logged for any reply that reaches this callback.
        SingletonManager<NetworkManager>.Instance.FollowAnchor(CurrentUserId, anchorId, (jsonTxt, id) =>
        {
            Debug.Log("关注结果 ： " + jsonTxt);
            Debug.Log("关注主播成功");
        }, null);
    }

    /// <summary>
    /// A null or empty id means the current anchor; repeated adds keep a single entry.
    /// </summary>
    public void AddMuteAnchor(string anchorId)
    {
        if (string.IsNullOrEmpty(anchorId))
        {
            anchorId = SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).CurrentAnchorId;
        }

        if (!muteAnchorList.Contains(anchorId))
        {
            muteAnchorList.Add(anchorId);
        }
        SetMuteAnchor();
    }

    /// <summary>
    /// Removing an id that is not listed changes nothing, but the state is still rebroadcast.
    /// </summary>
    public void RemoveMuteAnchor(string anchorId)
    {
        if (string.IsNullOrEmpty(anchorId))
        {
            anchorId = SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).CurrentAnchorId;
        }

        if (muteAnchorList.Contains(anchorId))
        {
            muteAnchorList.Remove(anchorId);
        }
        SetMuteAnchor();
    }


    /// <summary>
    /// Broadcasts 1 or 0 for the current anchor only, so muting another anchor rebroadcasts the
    /// current one's unchanged state.
    /// </summary>
    public void SetMuteAnchor()
    {
        AnchorModel anchorModel = SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor);

        if (muteAnchorList.Contains(anchorModel.CurrentAnchorId))
        {
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_OP_MUTE", "1");
        }
        else
        {
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_OP_MUTE", "0");
        }
    }
}
