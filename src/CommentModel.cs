/*
 * Connects chat and quick replies between the view and the environment layer. GetComment cleans
 * incoming chat text and sends it to the view. SendComment passes outgoing text to the
 * environment. GetShortMessage depends on AnchorModel.userIdRoomIdDic, which
 * AnchorModel.GetRoomList fills before it sends the short-message command. It fetches the quick
 * replies and then reports the room id and authority to the environment.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Libs.Utils;
using UnityEngine;

class CommentModel : LCBaseModel
{
    /// <summary>
    /// 获取评论
    /// </summary>
    /// <param name="chatVO"></param>
    public void GetComment(ChatVO chatVO)
    {
        // Characters made of surrogate pairs, such as many emoji, are stripped from both fields.
        // Neither field may be null.
        chatVO.nickName = System.Text.RegularExpressions.Regex.Replace(chatVO.nickName, @"\p{Cs}", string.Empty);
        chatVO.comment = System.Text.RegularExpressions.Regex.Replace(chatVO.comment, @"\p{Cs}", string.Empty);
        // Length is measured after stripping. Only server and anchor chat is cut: a 100-character
        // comment becomes its first 80 characters plus "...", 83 in all. Other chat types pass
        // through whole.
        if (chatVO.comment.Length > 80)
        {
            if (chatVO.chatType == ChatType.ServerChat || chatVO.chatType == ChatType.AnchorChat)
            {
                chatVO.comment = chatVO.comment.Substring(0, 80) + "...";
            }
        }
        LCMessageCenter.Instance.LCSendMessage(LCViewMessage.VIEW_GET_COMMENT, chatVO);
    }


    /// <summary>
    /// 发送评论
    /// </summary>
    public void SendComment(string Comment)
    {
        // Forwards the raw text; no stripping or length limit is applied here.
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UnitySendText(Comment);
    }
    public void SendVoiceRequest()
    {

    }


    /// <summary>
    /// 获取快捷消息
    /// </summary>
    public void GetShortMessage()
    {
        // CurrentAnchorId must be numeric. With no room mapped to the anchor, which happens before
        // any GetRoomList has parsed a list, no request is made.
        int _intAnchorId = System.Convert.ToInt32(SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).CurrentAnchorId);
        string _roomId = string.Empty;
        if (SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).userIdRoomIdDic.ContainsKey(_intAnchorId))
        {
            _roomId = SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).userIdRoomIdDic[_intAnchorId];
        }
        else
        {
            return;
        }

        string _userId = SingletonManager<LCModelManager>.Instance.getModel<UserModel>(LCModelType.User).CurrentUserId;
        string _sessId = SingletonManager<LCModelManager>.Instance.getModel<UserModel>(LCModelType.User).CurrentSessId;
        SingletonManager<NetworkManager>.Instance.GetShortMessage(_roomId, _userId, _sessId, (string jsonTxt, string id) =>
        {
            Debug.Log("快捷消息 ：" + jsonTxt);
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
                        Debug.LogError("获取快捷消息失败!!! " + retStatus.ToString());
                        // On a non-200 status, the manager is told the join state with "0" before
                        // returning.
                        SingletonManager<VELTATIAManager>.Instance.DidJoinedRoomWithState("0");
                        return;
                    }
                }
            }
            if (infoMap.ContainsKey("body"))
            {
                Dictionary<string, object> bodyMap = infoMap["body"] as Dictionary<string, object>;
                if (bodyMap.ContainsKey("quick_reply"))
                {
                    List<object> quickList = bodyMap["quick_reply"] as List<object>;
                    // A quick_reply that is not a list returns here, so anchorInfo handling and
                    // UnitySendRoomId are skipped too.
                    if (quickList == null)
                    {
                        return;
                    }
                    if (quickList != null && quickList.Count > 0)
                    {
                        List<object> temp = new List<object>();
                        // At most the first six replies reach the view. Example: 9 gives 6, and 4
                        // gives 4. An empty list sends nothing.
                        if (quickList.Count >= 6)
                        {
                            temp = quickList.GetRange(0, 6);
                        }
                        else
                        {
                            temp = quickList.GetRange(0, quickList.Count);
                        }

                        LCMessageCenter.Instance.LCSendMessage(LCViewMessage.VIEW_GET_SHORT_MESSAGE, temp);
                    }
                }
                if (bodyMap.ContainsKey("anchorInfo"))
                {
                    Dictionary<string, object> anchorInfoMap = bodyMap["anchorInfo"] as Dictionary<string, object>;
                    int _iAuthority = System.Convert.ToInt32(anchorInfoMap["authority"]);
                    AnchorModel model = SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor);
                    // Room id and authority go to the environment only when a current room id is
                    // set.
                    if (string.IsNullOrEmpty(model.CurrentRoomId))
                    {
                        return;
                    }
                    Debug.Log("=====UnitySendRoomId=====" + model.CurrentRoomId.ToString());
                    SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UnitySendRoomId(model.CurrentRoomId.ToString(), _iAuthority);
                }
            }
        }, () =>
        {
            Debug.LogError("获取快捷消息列表失败");
        });
    }
}
