/*
 * Handles a normal gift broadcast. It reads the sender, gift type, count, avatar and level from
 * the payload and builds a gift notice for the notice command. It also always passes an animation
 * string to the live manager. The notice is skipped while that manager reports that the user has
 * just entered.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NormalGiftSendCmdMessage : BaseCmdMessage
{
    public override void HandleMessage(Dictionary<string, object> data)
    {
        string nickName = data.ContainsKey("fromUserNickname") ? System.Convert.ToString(data["fromUserNickname"]) : String.Empty;

        string _giftType = data.ContainsKey("giftType") ? System.Convert.ToString(data["giftType"]) : String.Empty;
        int giftType = -1;
        // A missing or empty value becomes -1, and a non-numeric string makes Convert.ToInt32
        // throw FormatException.
        giftType = String.IsNullOrEmpty(_giftType) ? -1 : System.Convert.ToInt32(_giftType);

        string _count = data.ContainsKey("count") ? System.Convert.ToString(data["count"]) : String.Empty;
        int count = String.IsNullOrEmpty(_count) ? -1 : System.Convert.ToInt32(_count);

        string headImg = data.ContainsKey("fromUserAvater") ? System.Convert.ToString(data["fromUserAvater"]) : String.Empty;
        string level = data.ContainsKey("fromUserLevel") ? System.Convert.ToString(data["fromUserLevel"]) : String.Empty;

        GiftNoticeVO notice = new GiftNoticeVO();
        notice.uesrNickName = nickName;
        notice.giftid = giftType;
        notice.Combo = count;
        notice.userHeadImg = headImg;
        if (!SingletonManager<VELTATIAManager>.Instance.isJustEnter)
        {
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_GIFT_NOTICE", notice);
        }
        // Fields are joined with "[*]", and the last field is the raw type and count. For example,
        // level 3, nick A, type 7 and count 2 give "3[*]105[*]A[*]7*2".
        string animationContent = string.Format("{0}[*]{1}[*]{2}[*]{3}", level, "105", nickName, _giftType + "*" + _count);
        SingletonManager<VELTATIAManager>.Instance.ReceiveLiveMessage(animationContent);
    }
}
