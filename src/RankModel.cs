/*
 * Requests the gift ranking for the current anchor, builds user entries from the reply and
 * broadcasts one five-user page together with the total page count. It also keeps the room's user
 * count, stepping it up or down as members join or leave and broadcasting each new value. Both
 * paths report only through message center messages.
 */
using Libs.Utils;
using System.Collections.Generic;
using UnityEngine;

class RankModel : LCBaseModel
{
    /// <summary>
    /// 当前用户人数
    /// </summary>
    public int CurrentUserCount { get; set; }

    /// <summary>
    /// 每页显示的榜单人数
    /// </summary>
    int rankUserCount = 5;

    /// <summary>
    /// 构造
    /// </summary>
    public RankModel() { }

    /// <summary>
    /// 获取当前榜单
    /// </summary>
    public void GetRankCurrent(int currentPage)
    {
        // The anchor id is read when the request starts, so the ranking belongs to whichever
        // anchor was current at call time.
        string anchorId = SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).CurrentAnchorId;
        SingletonManager<NetworkManager>.Instance.GiftRank(anchorId, (jsonTxt, id) =>
        {
            Debug.Log("GiftRank : " + jsonTxt);

            Dictionary<string, object> root = MiniJson.Deserialize(jsonTxt.ToString()) as Dictionary<string, object>;
            // A reply that is not a JSON object is logged and dropped; missing keys along
            // body.productlist.gift end quietly.
            if (root == null)
            {
                Debug.LogError("NotJson");
                return;
            }

            if (root.ContainsKey("body"))
            {
                Dictionary<string, object> dic_body = root["body"] as Dictionary<string, object>;
                if (dic_body.ContainsKey("productlist"))
                {
                    Dictionary<string, object> dic_productlist = dic_body["productlist"] as Dictionary<string, object>;
                    if (dic_productlist == null)
                    {
                        return;
                    }

                    if (dic_productlist.ContainsKey("gift"))
                    {
                        List<object> list_rank = dic_productlist["gift"] as List<object>;
                        if (list_rank == null)
                        {
                            return;
                        }
                        List<RankUserVO> rankUserList = new List<RankUserVO>();
                        foreach (Dictionary<string, object> unit in list_rank)
                        {
                            RankUserVO rankUserVO = new RankUserVO();
                            // Only the avatar may be null; username, level, totalaccount and medal
                            // must exist in each entry, or the lookup or conversion throws.
                            if (unit["useravatar"] != null)
                            {
                                rankUserVO.headImg = unit["useravatar"].ToString();
                            }
                            rankUserVO.nickName = unit["username"].ToString();
                            rankUserVO.userLevel = System.Convert.ToInt32(unit["level"]);
                            rankUserVO.contribution = System.Convert.ToInt64(unit["totalaccount"].ToString());
                            // The value's text is parsed as a boolean, so only True or False, in
                            // any letter case, is accepted.
                            rankUserVO.medal = System.Convert.ToBoolean(unit["medal"].ToString());
                            rankUserList.Add(rankUserVO);
                        }
                        RankListPageVO rankListPageVO = new RankListPageVO();
                        // Total pages round up: 7 users give (7 + 4) / 5 = 2.2, floored to 2; an
                        // empty ranking still counts as one page.
                        int countPage = 1;
                        if (rankUserList.Count != 0)
                        {
                            countPage = Mathf.FloorToInt((rankUserList.Count + 4) / 5f);
                        }
                        else
                        {
                            countPage = 1;
                        }
                        rankListPageVO.rankUserList = new List<RankUserVO>();
                        // Pages are counted from 1: page 2 starts at index 5.
                        int start = (currentPage - 1) * rankUserCount;

                        if (rankUserList.Count >= currentPage * rankUserCount && rankUserList.Count>0)
                        {
                            // Full page: with 7 users, page 1 gives indices 0 to 4.
                            rankListPageVO.rankUserList = rankUserList.GetRange(start, rankUserCount);
                        }
                        else if (rankUserList.Count > start && rankUserList.Count < currentPage * rankUserCount)
                        {
                            // Partial last page: with 7 users, page 2 gives start 5 and 7 % 5 = 2
                            // users.
                            int count = rankUserList.Count % rankUserCount;
                            rankListPageVO.rankUserList = rankUserList.GetRange(start, count);
                        }
                        else
                        {
                            // An empty ranking or a page past the end sends a null list, while the
                            // total page count still goes out.
                            rankListPageVO.rankUserList = null;
                        }
                        rankListPageVO.rankTotalPage = countPage;

                        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_GET_RANK_CURRENT", rankListPageVO);
                    }
                }
            }
        }, null);
    }

    public void MemberAdd()
    {
        // A zero count is left alone, so joins are counted only once a nonzero total has been set
        // through the property.
        if (CurrentUserCount == 0)
        {
            return;
        }
        CurrentUserCount++;
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_GET_USER_COUNT", CurrentUserCount);
    }

    public void MemberLeave()
    {
        // A leave that brings the count to zero stops both methods from changing it until it is
        // set again.
        if (CurrentUserCount == 0)
        {
            return;
        }
        CurrentUserCount--;
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_GET_USER_COUNT", CurrentUserCount);
    }
}
