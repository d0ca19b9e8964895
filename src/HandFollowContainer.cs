/*
 * Fills the bottom-left anchor info box from a RecommandVO and picks the follow state. For user
 * videos it loads the avatar. A logged-in user then triggers an asynchronous CheckFollow request,
 * whose callback parses the JSON reply and switches to Followed or NotFollow; a logged-out user
 * gets NotFollow at once. Other videos load the logo and are always shown as Followed. Each state
 * returned by HandFollowLayer is stored on the HandPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Libs.Utils;

/// <summary>
/// 左下角播主信息容器
/// </summary>
public class HandFollowContainer : MonoBehaviour
{
    //左下角框中图标
    [SerializeField]
    RawImage headImg;
    //播主名字
    public Text anchorName;
    //作品数量
    public Text videoCount;

    RecommandVO handFollowData;

    static Action ie = null;

    public RecommandVO HandFollowData
    {
        set
        {
            // A null assignment is ignored, keeping the previous data and UI.
            if (value != null)
            {
                handFollowData = value;
                HandPanel panel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);
                
                anchorName.text = handFollowData.nickName;
                // Rebuilding now makes the rect widths current; the follow states read these
                // widths to size followRect.
                LayoutRebuilder.ForceRebuildLayoutImmediate(anchorName.GetComponent<RectTransform>());
                
                // For example, a videoCount of 12 shows "12个作品".
                videoCount.text = handFollowData.videoCount + "个作品";
                LayoutRebuilder.ForceRebuildLayoutImmediate(videoCount.GetComponent<RectTransform>());
                
                if(handFollowData.isUserVideo)
                {
                    //用户视频
                    SingletonManager<NetworkManager>.Instance.LoadImg(headImg, handFollowData.avatar, null, null);
                    if (UserGlobal.USER_LOGIN)
                    {
                        // The state is set later in CheckFollowCallback. On failure the error is
                        // only logged and the current state stays.
                        SingletonManager<NetworkManager>.Instance.CheckFollow(UserGlobal.USER_USERID, handFollowData.anchorid, CheckFollowCallback, ()=>{Debug.LogError("检查播主关注失败");} );
                    }
                    else
                    {
                        panel.currentHandFollowState = HandFollowLayer.Instance.ChangeState(HandFollowEnum.NotFollow);
                    }
                }
                else
                {
                    //播主视频左下角变已关注状态
                    SingletonManager<NetworkManager>.Instance.LoadImg(headImg, handFollowData.logo, null, null);
                    panel.currentHandFollowState = HandFollowLayer.Instance.ChangeState(HandFollowEnum.Followed);
                }
            }
        }
    }

    /// <summary>
    /// 执行检查播主是否已经关注回调
    /// </summary>
    /// <param name="result"></param>
    void CheckFollowCallback(string result, string id)
    {
        Debug.Log("关注结果：" + result);
        // An empty reply changes nothing.
        if (!string.IsNullOrEmpty(result.ToString()))
        {
            HandPanel hand = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);
            Dictionary<string, object> msgDic = MiniJson.Deserialize(result.ToString()) as Dictionary<string, object>;
            // The state changes only if the reply has body.retMessage. "ok" means followed and any
            // other message means not followed; a missing key leaves the state as it was.
            if (msgDic.ContainsKey("body"))
            {
                Dictionary<string, object> body = msgDic["body"] as Dictionary<string, object>;
                if (body.ContainsKey("retMessage"))
                {
                    if (body["retMessage"].ToString() == "ok")
                    {
                        Debug.Log("已关注");
                        hand.currentHandFollowState = HandFollowLayer.Instance.ChangeState(HandFollowEnum.Followed);
                    }
                    else
                    {
                        Debug.Log("未关注");
                        hand.currentHandFollowState = HandFollowLayer.Instance.ChangeState(HandFollowEnum.NotFollow);
                    }
                }
            }
        }
    }
}
