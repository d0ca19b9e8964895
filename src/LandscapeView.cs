/*
 * Routes named view messages to the landscape live panel and to components on its livecastManager
 * object. HandleMessage casts viewComponent to LCLandscapePanel once, then switches on the message
 * name and casts data to the type each case expects, so a sender must pass exactly that type. Some
 * cases only set panel text or state. Others call the rank, gift and chat components, the shared
 * NoticePanel or the live manager, or send a further command through LCMessageCenter.
 * InterestMessage lists the names this view declares interest in.
 */
using UnityEngine;
using System.Collections.Generic; 

internal class LandscapeView : BaseView
{
    #region implemented abstract members of BaseView

    public override void HandleMessage (string messageName, object data)
    {
        // The as cast gives null if viewComponent is another type; it is done once so every case
        // can reuse panel.
        LCLandscapePanel panel = viewComponent as LCLandscapePanel;
        Debug.Log(messageName);
        switch (messageName) {

        // 获取排行榜数据
        case "VIEW_GET_RANK_CURRENT" :

            // data must be a RankListPageVO; a null rankUserList is still passed to RefreshRank,
            // as null, rather than skipped.
            RankListPageVO vo = data as RankListPageVO;

            // 从服务器上获取到的Rank列表为空
            if(vo.rankUserList == null)
            {
                Debug.LogError("Rank列表为空");
                panel.livecastManager.GetComponent<LCRankSystem>().RefreshRank(null);

                panel.rankCurrentPage--;
            }
            else
            {
                panel.livecastManager.GetComponent<LCRankSystem>().RefreshRank(vo.rankUserList);
            }

            // This page bookkeeping runs for both branches: the total comes from the response and
            // the current page becomes the page that was requested.
            panel.rankTotalPage = vo.rankTotalPage;
            panel.rankCurrentPage = panel.rankRequestPage;

            break;

            // 获取礼物列表
        case "VIEW_GET_GIFT_LIST" :

            GiftResponseVO giftListvo = data as GiftResponseVO;
            // 从服务器上获取到的数据为空
            if(giftListvo.giftList == null)
            {
                panel.livecastManager.GetComponent<LCGiftSystem>().RefreshGiftList(null);

                panel.giftCurrentPage = 1;

                SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_GIFT_LIST", panel.giftCurrentPage);
            }
            else
            {
                // On success, the page number returned in the response, not a locally counted one,
                // becomes the current page.
                panel.giftCurrentPage = giftListvo.requestPage;
                panel.livecastManager.GetComponent<LCGiftSystem>().RefreshGiftList(giftListvo.giftList);
            }
            break;

            // 获取个人余额
        case "VIEW_GET_BALANCE" :

            // A null payload shows 0 for both balances, without the color tag used below.
            if(data == null)
            {
                panel.SeedBalance.text = "0";
                panel.SunshineBalance.text = "0";
            }else{

                BalanceVO balance = data as BalanceVO;

                string accountStr = string.Empty;
                string beamStr = string.Empty;

                // Amounts are shortened by size. Below 10000 the plain number is shown. From 10000
                // up to but not including 10000000 the amount is divided by 10000, shown with two
                // decimals and 万. From 10000000 up it is divided by 10000000 and shown with 千万.
                // For example, 25000 gives 2.50万 and 12345678 gives 1.23千万.
                if(balance.Account >= 10000 && balance.Account < 10000000)  // 1万 - 1千万
                {
                    accountStr = (balance.Account / 10000f).ToString("0.00") + "万";
                }else if(balance.Account >= 10000000){ // 1千万以上
                    accountStr = (balance.Account / 10000000f).ToString("0.00") + "千万";
                }else { // 1万以下
                    accountStr = balance.Account.ToString();
                }

                // Beam uses the same thresholds and formatting as Account.
                if(balance.Beam >= 10000 && balance.Beam < 10000000){  // 1万 - 1千万
                    beamStr = (balance.Beam / 10000f).ToString("0.00") + "万";
                }else if(balance.Beam >= 10000000){ // 1千万以上
                    beamStr = (balance.Beam / 10000000f).ToString("0.00") + "千万";
                }else { // 1万以下
                    beamStr = balance.Beam.ToString();
                }

                // Both strings are wrapped in a rich-text color tag, so they render in gray
                // #bebebe.
                panel.SeedBalance.text = "<color=#bebebe>" + accountStr + "</color>";
                panel.SunshineBalance.text = "<color=#bebebe>" + beamStr + "</color>";
            }

            break;

            // 获取主播信息
        case "VIEW_GET_ANCHOR_INFO" : 

            // data must be an AnchorVO; its six fields go to FillAnchorInfo in this order.
            AnchorVO anchorMessage = data as AnchorVO;
            panel.FillAnchorInfo(anchorMessage.headImg, anchorMessage.post, anchorMessage.anchorName, anchorMessage.anchorId, anchorMessage.stat, anchorMessage.mode);
            break;

            // 检查是否已关注  -- 刷新关注状态 
        case "VIEW_CHECK_FOLLOW" : 

            // data is unboxed as bool, so it must be a boxed bool; the same value sets the
            // checkbox and the panel's follow state, with false as FollowAnchor's second argument.
            panel.followAnchor.GetComponent<FollowCheckBox>().CheckChange((bool)data);
            panel.FollowAnchor((bool)data, false);
            break;


            //当前在线用户
        case "VIEW_GET_USER_COUNT" :
            // The unboxing cast needs data to be exactly a boxed int; another boxed numeric type
            // throws InvalidCastException.
            panel.currentUser.text = "<color=#a3a3a3>当前在线" + ((int)data).ToString() + "人</color>";
            break;

            // 获取聊天记录
        case "VIEW_GET_COMMENT" :

            // Chat, user-entry and scrolling-message payloads go straight to the LCChatRoom
            // component on livecastManager.
            ChatVO chat = data as ChatVO;
            panel.livecastManager.GetComponent<LCChatRoom>().HandleMessage(chat.userLevel, chat.nickName, chat.comment, chat.chatType);

            break;

            // 一般用户进入直播间
        case "VIEW_GET_USER_COME_IN" :

            UserComeinVO userVO = data as UserComeinVO;
            panel.livecastManager.GetComponent<LCChatRoom>().HandleUserComein(userVO);

            break;

            // 轮播弹幕
        case "VIEW_GET_SHORT_MESSAGE" :

            // The as cast gives null when data is not a List<object>, and that null is passed on.
            List<object> message = data as List<object>;
            panel.livecastManager.GetComponent<LCChatRoom>().RefreshShortMessageList(message);
            break;

            // 礼物信息
        case "VIEW_GET_GIFT_NOTICE" :
            GiftNoticeVO giftNoticeVO = data as GiftNoticeVO;
            panel.livecastManager.GetComponent<LCGiftSystem>().HandleGiftNotice(giftNoticeVO.uesrNickName, giftNoticeVO.userHeadImg, giftNoticeVO.giftName, giftNoticeVO.giftImg, giftNoticeVO.giftid, giftNoticeVO.Combo);
            break;

            // 接收停止录音的回调
        case "VIEW_GET_VOICE_TEXT" : 
            // The recognized text is shown, and the send and record controls are activated, only
            // while the panel marks the voice callback as effective; otherwise the result is
            // dropped.
            if(panel.isEffectiveVoiceCallback == true)
            {
                panel.voiceTxt.text = "发言结束";
                panel.voiceCallbackTxt.text = data.ToString();
                panel.voiceSend.gameObject.EMSetActive(true);
                panel.voiceRecord.gameObject.EMSetActive(true);
            }
            break;

            // 踢出房间
        case "VIEW_OP_KICK" : 

            panel.Kick();

            break;

            // 封ID
        case "VIEW_OP_BLOCK" : 
            panel.Block();
            break;

            // 禁言
        case "VIEW_OP_MUTE" :

            // data must be a string; only exactly "1" mutes, and any other string unmutes.
            if((string)data == "1")
            {
                panel.Mute(true);

            }else{
                panel.Mute(false);
            }

            break;

            // 切换房间
        case "VIEW_CHANGE_ROOM" :

            RoomVO changeVO = data as RoomVO; 

            // This case only records the target room on the manager; the panel reset and new
            // playback happen in the success case below.
            SingletonManager<VELTATIAManager>.Instance.nextRoomVO = changeVO;
            break;

            // 切换房间成功 
        case "VIEW_CHANGE_ROOM_CALLBACK_SUCCESS" : 

            // A null payload returns before any panel or player change.
            if(data == null)
            {
                return;
            }

            RoomVO newRoomVO = data as RoomVO;
            // The panel is reset for the new anchor, then the live manager unloads the old stream
            // and clears its seek position before it plays the new room's liveURL.
            panel.SetPlayerImgInactive();
            panel.ChangeAnchor();

            SingletonManager<LCLiveManager>.Instance.UnloadAndClearSeekPosition();
            SingletonManager<LCLiveManager>.Instance.Play(newRoomVO.liveURL);

            break;

            // 切换房间失败
        case "VIEW_CHANGE_ROOM_CALLBACK_FAIL" : 

            panel.ChangeAnchorFail();

            break;

            // 赠送礼物失败
        case "VIEW_SEND_GIFT_ERROR" : 
            // Each of the error and notice cases shows the shared NoticePanel with a fixed index
            // passed to SetNotice.
            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(4);

            break;

            // 没有种子值
        case "VIEW_NO_SEED_ERROR" : 
            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(5);
            break;

            // 没有阳光值
        case "VIEW_NO_SUNNY_ERROR" :
            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(6);
            break;

            // 初始化用户信息
        case "VIEW_INIT_USER_INFO" : 

            // data must be a string here, as it must for the login state change below.
            panel.InitUserId((string)data);

            break;

            // 游客的登陆通知
        case "VIEW_LOGIN_NOTICE" : 
            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(7);
            break;

        case "VIEW_MUTE_NOTICE" :
            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(8);
            break;


        case "VIEW_CLOSE_GIFT_PANEL" : 
            panel.CloseGiftPanel();

            break;

            // 登录状态改变
        case "VIEW_LONGINSTATE_CHANGE" : 

            panel.LoginStateChange((string)data);

            break;

        case "VIEW_LIVE_START" :
            break;

        case "VIEW_LIVE_REPLAY" : 
            break;

        case "VIEW_LIVE_STOP" : 
            break;

        case "VIEW_NO_GUARD_ERROR":

            SingletonManager<PanelManager>.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel).SetNotice(11);

            break;

        case "VIEW_RESET_GIFT_LIST" :
            panel.livecastManager.GetComponent<LCGiftSystem>().ResetGiftItemList();

            break;

        case "VIEW_CHECK_GUARD" : 

            // data must be a boxed bool.
            panel.ChangeGuard((bool)data);

            break;
        }
    }


    /// <summary>
    /// Builds a new list on every call, so a caller that changes the list does not affect later
    /// results.
    /// </summary>
    public override List<string> InterestMessage ()
    {
        return new List<string> { "VIEW_GET_RANK_CURRENT", "VIEW_GET_GIFT_LIST", 
            "VIEW_RESET_GIFT_LIST", "VIEW_GET_GIFT_NOTICE", 
            "VIEW_GET_BALANCE","VIEW_CLOSE_GIFT_PANEL", "VIEW_CHECK_GUARD",
            "VIEW_GET_COMMENT", "VIEW_GET_SHORT_MESSAGE","VIEW_GET_USER_COME_IN", "VIEW_GET_USER_COUNT", "VIEW_INIT_USER_INFO", 
            "VIEW_GET_ANCHOR_INFO", "VIEW_CHANGE_ROOM", "VIEW_CHANGE_ROOM_CALLBACK_SUCCESS", "VIEW_CHANGE_ROOM_CALLBACK_FAIL", 
            "VIEW_FOLLOW_ANCHOR", "VIEW_CHECK_FOLLOW", 
            "VIEW_GET_VOICE_TEXT",
            "VIEW_LIVE_START", "VIEW_LIVE_STOP", "VIEW_LIVE_REPLAY",
            "VIEW_OP_KICK", "VIEW_OP_MUTE", "VIEW_OP_BLOCK", "VIEW_LONGINSTATE_CHANGE",
            "VIEW_NO_SUNNY_ERROR", "VIEW_NO_SEED_ERROR", "VIEW_SEND_GIFT_ERROR", "VIEW_LOGIN_NOTICE", "VIEW_MUTE_NOTICE","VIEW_NO_GUARD_ERROR"
        };
    }

    #endregion
}
