using Libs.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Client of the content server. Each request method makes one HTTP GET through WWW to
/// ServerUrl + "/" + the method's name, with its arguments URL-encoded in the query string, and
/// hands the reply text to the success callback together with the id the caller checks (the movie,
/// class, anchor, room or user id asked for). A failed request (WWW error: no answer, or the
/// server's error status) calls the failure callback, or is logged as an error when there is none.
/// </summary>
public class NetworkManager : SingletonManager<NetworkManager>
{
    #region 服务器地址
    /// <summary>
    /// Base address of the content server; the start sets it from its own option.
    /// </summary>
    public static string ServerUrl = "http://127.0.0.1:8765";
    #endregion

    /// <summary>
    /// Textures loaded by LoadImgOrCache and InitImgCache, by gift id.
    /// </summary>
    private Dictionary<int, Texture2D> imgCacheDic = new Dictionary<int, Texture2D>();

    #region 请求
    /// <summary>
    /// args are name, value pairs for the query string.
    /// </summary>
    private void Request(string route, string id, Action<string, string> success, Action fail, params string[] args)
    {
        StringBuilder url = new StringBuilder(ServerUrl.TrimEnd('/'));
        url.Append('/').Append(route);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            url.Append(i == 0 ? '?' : '&').Append(args[i]).Append('=').Append(Uri.EscapeDataString(args[i + 1] ?? string.Empty));
        }
        StartCoroutine(RequestCoroutine(url.ToString(), id, success, fail));
    }

    private IEnumerator RequestCoroutine(string url, string id, Action<string, string> success, Action fail)
    {
        Debug.Log("Request : " + url);
        WWW www = new WWW(url);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            if (fail != null)
            {
                Debug.Log("Request failed : " + url + " : " + www.error);
                fail();
            }
            else
            {
                Debug.LogError("Request failed : " + url + " : " + www.error);
            }
            yield break;
        }

        if (success != null)
        {
            success(www.text, id);
        }
    }

    /// <summary>
    /// History and favourites belong to the logged-in account.
    /// </summary>
    private string[] WithUser(params string[] args)
    {
        string[] all = new string[args.Length + 4];
        args.CopyTo(all, 0);
        all[args.Length] = "userid";
        all[args.Length + 1] = UserGlobal.USER_USERID;
        all[args.Length + 2] = "sessid";
        all[args.Length + 3] = UserGlobal.USER_SESSID;
        return all;
    }
    #endregion

    #region 影片列表
    public void getHomePageData(Action<string, string> success, Action fail)
    {
        Request("getHomePageData", string.Empty, success, fail);
    }

    /// <summary>
    /// flag "-1" asks the 3D catalogue, "1" the panorama one; the reply's id is the class id.
    /// </summary>
    public void getClassList(string classId, string flag, string page, Action<string, string> success, Action fail)
    {
        Request("getClassList", classId, success, fail, "classId", classId, "flag", flag, "page", page);
    }

    public void getHistoryList(Action<string, string> success, Action fail)
    {
        Request("getHistoryList", string.Empty, success, fail, WithUser());
    }

    public void getCollectionList(Action<string, string> success, Action fail)
    {
        Request("getCollectionList", string.Empty, success, fail, WithUser());
    }

    public void addCollection(string id, Action<string, string> success, Action fail)
    {
        Request("addCollection", id, success, fail, WithUser("id", id));
    }

    public void delCollection(string id, Action<string, string> success, Action fail)
    {
        Request("delCollection", id, success, fail, WithUser("id", id));
    }
    #endregion

    #region 播放
    public void startPlayMovie(string id, string is3D, string flag, string isOver, string pptvId, string type, string videoName, Action<string, string> success, Action fail)
    {
        Request("startPlayMovie", id, success, fail, "id", id, "is3d", is3D, "flag", flag, "isover", isOver, "pptvid", pptvId, "type", type, "name", videoName);
    }

    /// <summary>
    /// type is a quality type of the film; the success callback gets the play URL itself
    /// (body.playurl of the reply), not the reply text.
    /// </summary>
    public void startPlayMovieByType(string id, string is3D, string flag, string isOver, string pptvId, string type, string videoName, Action<string, string> success, Action fail)
    {
        Request("startPlayMovieByType", id, (jsonTxt, movieId) =>
        {
            string playurl = null;
            Dictionary<string, object> root = MiniJson.Deserialize(jsonTxt) as Dictionary<string, object>;
            if (root != null && root.ContainsKey("body"))
            {
                Dictionary<string, object> body = root["body"] as Dictionary<string, object>;
                if (body != null && body.ContainsKey("playurl"))
                {
                    playurl = Convert.ToString(body["playurl"]);
                }
            }
            if (string.IsNullOrEmpty(playurl))
            {
                if (fail != null)
                {
                    Debug.Log("startPlayMovieByType : no playurl");
                    fail();
                }
                else
                {
                    Debug.LogError("startPlayMovieByType : no playurl");
                }
                return;
            }
            if (success != null)
            {
                success(playurl, movieId);
            }
        }, fail, "id", id, "is3d", is3D, "flag", flag, "isover", isOver, "pptvid", pptvId, "type", type, "name", videoName);
    }

    public void uploadPlayCount(string id, Action<string, string> success, Action fail)
    {
        Request("uploadPlayCount", id, success, fail, "id", id);
    }

    /// <summary>
    /// totalTime and time in seconds.
    /// </summary>
    public void uploadHistory(string id, string totalTime, string time, Action<string, string> success, Action fail)
    {
        Request("uploadHistory", id, success, fail, WithUser("id", id, "totaltime", totalTime, "time", time));
    }

    public void getMovieInfo(string id, Action<string, string> success, Action fail)
    {
        Request("getMovieInfo", id, success, fail, "id", id);
    }
    #endregion

    #region 弹幕
    public void getBarrage(string movieId, string page, string size, Action<string, string> success, Action fail)
    {
        Request("getBarrage", movieId, success, fail, "id", movieId, "page", page, "size", size);
    }

    public void SetBarrage(string movieId, string posX, string posY, string posZ, string content, string movTime, string userId, string sessId, Action<string, string> success, Action fail)
    {
        Request("SetBarrage", movieId, success, fail, "id", movieId, "x", posX, "y", posY, "z", posZ, "content", content, "time", movTime, "userid", userId, "sessid", sessId);
    }
    #endregion

    #region 直播
    public void CheckFollow(string userId, string anchorId, Action<string, string> success, Action fail)
    {
        Request("CheckFollow", anchorId, success, fail, "userid", userId, "anchorid", anchorId);
    }

    public void FollowAnchor(string userId, string anchorId, Action<string, string> success, Action fail)
    {
        Request("FollowAnchor", anchorId, success, fail, "userid", userId, "anchorid", anchorId);
    }

    public void DeleteFollow(string userId, string anchorId, Action<string, string> success, Action fail)
    {
        Request("DeleteFollow", anchorId, success, fail, "userid", userId, "anchorid", anchorId);
    }

    public void CheckBalance(string userId, string sessId, Action<string, string> success, Action fail)
    {
        Request("CheckBalance", userId, success, fail, "userid", userId, "sessid", sessId);
    }

    public void GetRoomList(Action<string, string> success, Action fail)
    {
        Request("GetRoomList", string.Empty, success, fail);
    }

    public void GetUserList(string roomId, string userId, string sessId, Action<string, string> success, Action fail)
    {
        Request("GetUserList", roomId, success, fail, "roomid", roomId, "userid", userId, "sessid", sessId);
    }

    public void GetShortMessage(string roomId, string userId, string sessId, Action<string, string> success, Action fail)
    {
        Request("GetShortMessage", roomId, success, fail, "roomid", roomId, "userid", userId, "sessid", sessId);
    }

    public void GetGiftList(Action<string, string> success, Action fail)
    {
        Request("GetGiftList", string.Empty, success, fail);
    }

    public void GiftRank(string anchorId, Action<string, string> success, Action fail)
    {
        Request("GiftRank", anchorId, success, fail, "anchorid", anchorId);
    }
    #endregion

    #region 图片
    /// <summary>
    /// Sets the loaded texture on img (when it still exists), then calls success with it; fail gets
    /// the error text. An empty url loads nothing: img is cleared (a pooled item reset with a null
    /// url, RankItem.ResetItem, keeps no picture of its last user) and fail is called.
    /// </summary>
    public void LoadImg(RawImage img, string url, Action<object> success = null, Action<object> fail = null)
    {
        if (string.IsNullOrEmpty(url) && img != null)
        {
            img.texture = null;
        }
        LoadTexture(url, (tex) =>
        {
            if (img != null)
            {
                img.texture = tex;
            }
            if (success != null)
            {
                success(tex);
            }
        }, fail);
    }

    public void LoadImg(string url, Action<object> success, Action<object> fail)
    {
        LoadTexture(url, (tex) =>
        {
            if (success != null)
            {
                success(tex);
            }
        }, fail);
    }

    /// <summary>
    /// Like LoadImg, but a texture already loaded for this id is used without a request.
    /// </summary>
    public void LoadImgOrCache(RawImage img, int id, string url, Action<object> success = null, Action<object> fail = null)
    {
        if (imgCacheDic.ContainsKey(id))
        {
            if (img != null)
            {
                img.texture = imgCacheDic[id];
            }
            if (success != null)
            {
                success(imgCacheDic[id]);
            }
            return;
        }
        LoadTexture(url, (tex) =>
        {
            imgCacheDic[id] = tex;
            if (img != null)
            {
                img.texture = tex;
            }
            if (success != null)
            {
                success(tex);
            }
        }, fail);
    }

    /// <summary>
    /// The user's head image; def when there is none or it fails to load.
    /// </summary>
    public void LoadHeadImg(string url, RawImage img, Texture2D def)
    {
        LoadImg(img, url, null, (error) =>
        {
            if (img != null)
            {
                img.texture = def;
            }
        });
    }

    /// <summary>
    /// Fetches the gift list once and fills GiftModel's id → name and id → image url maps, which
    /// the gift notice and the gift chat line read, then caches every gift image by gift id.
    /// </summary>
    public void InitImgCache()
    {
        Debug.Log("InitImgCache");
        GetGiftList(FillGiftCache, null);
    }

    private void FillGiftCache(string jsonTxt, string id)
    {
        Dictionary<string, object> root = MiniJson.Deserialize(jsonTxt) as Dictionary<string, object>;
        if (root == null || !root.ContainsKey("body"))
        {
            Debug.LogError("InitImgCache : no gift list");
            return;
        }
        Dictionary<string, object> body = root["body"] as Dictionary<string, object>;
        List<object> giftList = body != null && body.ContainsKey("product_list") ? body["product_list"] as List<object> : null;
        if (giftList == null)
        {
            Debug.LogError("InitImgCache : no gift list");
            return;
        }

        GiftModel giftModel = SingletonManager<LCModelManager>.Instance.getModel<GiftModel>(LCModelType.Gift);
        foreach (object item in giftList)
        {
            Dictionary<string, object> gift = item as Dictionary<string, object>;
            if (gift == null || !gift.ContainsKey("gift_id"))
            {
                continue;
            }
            int giftId = Convert.ToInt32(gift["gift_id"]);
            string url = gift.ContainsKey("imageurl") ? Convert.ToString(gift["imageurl"]) : string.Empty;
            giftModel.giftIdNameDic[giftId] = gift.ContainsKey("gift_name") ? Convert.ToString(gift["gift_name"]) : string.Empty;
            giftModel.giftIdUrlDic[giftId] = url;
            if (!imgCacheDic.ContainsKey(giftId) && !string.IsNullOrEmpty(url))
            {
                LoadImgOrCache(null, giftId, url);
            }
        }
        Debug.Log("InitImgCache : " + giftList.Count + " gifts");
    }

    private void LoadTexture(string url, Action<Texture2D> loaded, Action<object> fail)
    {
        if (string.IsNullOrEmpty(url))
        {
            if (fail != null)
            {
                fail("empty url");
            }
            return;
        }
        StartCoroutine(LoadTextureCoroutine(url, loaded, fail));
    }

    private IEnumerator LoadTextureCoroutine(string url, Action<Texture2D> loaded, Action<object> fail)
    {
        WWW www = new WWW(url);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            if (fail != null)
            {
                Debug.Log("LoadImg failed : " + url + " : " + www.error);
                fail(www.error);
            }
            else
            {
                Debug.LogError("LoadImg failed : " + url + " : " + www.error);
            }
            yield break;
        }

        loaded(www.texture);
    }
    #endregion
}
