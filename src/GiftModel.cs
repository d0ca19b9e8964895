/*
 * Fetches the gift catalogue, cuts one five-item page out of it and broadcasts that page to views
 * through the message center. It also completes incoming gift notices with an image and a name
 * taken from the id lookup dictionaries. Sending a gift checks and debits the balance object
 * shared with the user model, then hands the gift to the data environment. Every result and every
 * error leaves as a named message rather than as a return value.
 */
using Libs.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 礼物model
/// </summary>
class GiftModel : LCBaseModel
{
    /// <summary>
    /// 每页显示的礼物数量
    /// </summary>
    int giftCount = 5;
    /// <summary>
    /// Lookups from gift id to image and to name, used by GetGiftNotice; for an id missing here the
    /// notice keeps its own values.
    /// </summary>
    public Dictionary<int, string> giftIdUrlDic = new Dictionary<int, string>();
    public Dictionary<int, string> giftIdNameDic = new Dictionary<int, string>();
    /// <summary>
    /// Raw text of the last gift list response, overwritten on each fetch.
    /// </summary>
    public string giftJsonTxt = string.Empty;

    /// <summary>
    /// 构造
    /// </summary>
    public GiftModel() { }

    /// <summary>
    /// 初始化礼物图片缓存
    /// </summary>
    public void InitGift()
    {
        SingletonManager<NetworkManager>.Instance.InitImgCache();
    }

    /// <summary>
    /// 获取礼物列表
    /// 当前页
    /// </summary>
    public void GetGiftList(int currentPage)
    {
        // Views are told to reset before the request goes out, so the old page is cleared whether
        // or not a reply arrives.
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_RESET_GIFT_LIST", null);

        SingletonManager<NetworkManager>.Instance.GetGiftList((jsonObj, id) =>
        {
            string jsonTxt = Convert.ToString(jsonObj);
            giftJsonTxt = jsonTxt;
            Debug.Log("礼物json : " + jsonTxt);
            // Only the body.product_list path yields a page; a response without it sends nothing
            // after the reset.
            Dictionary<string, object> dic_gifts = MiniJson.Deserialize(jsonTxt) as Dictionary<string, object>;
            if (dic_gifts.ContainsKey("body"))
            {
                Dictionary<string, object> dic_body = dic_gifts["body"] as Dictionary<string, object>;
                if (dic_body.ContainsKey("product_list"))
                {
                    List<object> list_gift = dic_body["product_list"] as List<object>;
                    List<GiftVO> giftList = new List<GiftVO>();
                    if (list_gift == null)
                    {
                        return;
                    }
                    foreach (Dictionary<string, object> unit in list_gift)
                    {
                        GiftVO giftItem = new GiftVO();
                        giftItem.giftId = Convert.ToInt32(unit["gift_id"]);
                        giftItem.giftImg = Convert.ToString(unit["imageurl"]);
                        giftItem.giftname = Convert.ToString(unit["gift_name"]);
                        giftItem.giftPrice = Convert.ToString(unit["gift_price"]);
                        giftItem.giftType = Convert.ToString(unit["send_type"]);
                        giftItem.guard = Convert.ToString(unit["guard"]);
                        giftList.Add(giftItem);
                    }
                    // Page 0 means the last page: 12 gifts give (12 + 4) / 5 = 3.2, floored to 3.
                    if (giftList.Count != 0 && currentPage == 0)
                    {
                        currentPage = Mathf.FloorToInt((giftList.Count + 4) / 5f);
                    }
                    GiftResponseVO giftResponseVO = new GiftResponseVO();
                    giftResponseVO.giftList = new List<GiftVO>();
                    int start = (currentPage - 1) * giftCount;

                    // Full page when the list reaches this page's end: with 12 gifts, page 2 gives
                    // start 5 and five items.
                    if (giftList.Count >= currentPage * giftCount && giftList.Count > 0)
                    {
                        giftResponseVO.giftList = giftList.GetRange(start, giftCount);
                    }
                    else if (giftList.Count > start && giftList.Count < currentPage * giftCount)
                    {
                        // Partial last page: with 12 gifts, page 3 gives start 10 and 12 % 5 = 2
                        // items.
                        int count = giftList.Count % giftCount;
                        giftResponseVO.giftList = giftList.GetRange(start, count);
                    }
                    else
                    {
                        // A page beyond the list, such as page 4 of 12 gifts, sends a null list
                        // along with the page number.
                        giftResponseVO.giftList = null;
                    }
                    // The resolved page is reported back, so a request for page 0 returns the real
                    // last page number.
                    giftResponseVO.requestPage = currentPage;
                    SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_GET_GIFT_LIST", giftResponseVO);
                }
            }
        }, () => { });
    }

    /// <summary>
    /// Fills in the image and name for the notice's gift id and rebroadcasts it; the passed notice
    /// is modified itself, because the local is the same reference.
    /// </summary>
    public void GetGiftNotice(GiftNoticeVO m_giftNoticeVO)
    {
        GiftNoticeVO giftNoticeVO = m_giftNoticeVO;
        if (giftIdUrlDic.ContainsKey(m_giftNoticeVO.giftid))
        {
            giftNoticeVO.giftImg = giftIdUrlDic[m_giftNoticeVO.giftid];
        }
        if (giftIdNameDic.ContainsKey(m_giftNoticeVO.giftid))
        {
            giftNoticeVO.giftName = giftIdNameDic[m_giftNoticeVO.giftid];
        }
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_GET_GIFT_NOTICE", giftNoticeVO);
    }

    /// <summary>
    /// 发送礼物给主播
    /// </summary>
    public void SendGift(object data, Action<object> successCallback, Action failCacllback)
    {
        // data is expected to be a GiftVO whose price text converts to an int.
        GiftVO giftVO = data as GiftVO;
        BalanceVO balanceVO = SingletonManager<LCModelManager>.Instance.getModel<UserModel>(LCModelType.User).CurrentBalance;

        int price = Convert.ToInt32(giftVO.giftPrice);
        Debug.Log("礼物价格 ： " + price);
        // Send type "1" is paid from Account; any other type is paid from Beam.
        if (giftVO.giftType == "1")
        {
            if (balanceVO.Account >= price)
            {
                // The balance is debited locally before the gift is sent, on the same object that
                // UserModel holds.
                balanceVO.Account -= price;
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UnitySendGift(giftVO);
            }
            else
            {
                SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_NO_SEED_ERROR", null);
            }
        }
        else
        {
            if (balanceVO.Beam >= price)
            {
                balanceVO.Beam -= price;
                SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UnitySendGift(giftVO);
            }
            else
            {
                SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_NO_SUNNY_ERROR", null);
            }
        }
        // Refresh and close go out in every case, including when the balance is too low.
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_REFRESH_BALANCE", null);
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_CLOSE_GIFT_PANEL", null);
    }
}
