/*
 * Sets up the video info bar and hand panel for a video played from the network, then fills in
 * server data as responses arrive. OnStateEnter puts every control in a default state:
 * recommendation, reward and "next" areas hidden, collect shown, download shown. It then requests
 * the movie detail and, for logged-in users, the favorites list. RecommandCallback and
 * CheckCollectCallback later show or change those controls. A handler added to VELTATIAManager's
 * download event on enter swaps the download and cancel buttons, and OnStateExit removes it again,
 * so enter and exit are expected to alternate.
 */
using DG.Tweening;
using Libs.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Info bar state for network videos; it uses the panel references videoInfobarPanel, handPanel and
/// videoPanel inherited from its base class.
/// </summary>
public class NetworkInfobarState : BaseIsLocalInfobarState
{
    public NetworkInfobarState() : base()
    {
    }
    public override void OnStateEnter()
    {
        ExtentionMethod.EMSetActive(videoInfobarPanel.isPanoLocal, true);
        ExtentionMethod.EMSetActive(videoInfobarPanel.isThreeDLocal, true);
        videoInfobarPanel.showBarrageBtn.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.hideBarrageBtn.GetComponent<ImmersionButton>().Enable = true;
        ExtentionMethod.EMSetActive(videoInfobarPanel.showModeBtn.gameObject, false);
        // The "next video" area stays hidden here; only FillNextVideoInfo turns it on again, and
        // only when a recommendation exists.
        ExtentionMethod.EMSetActive(videoInfobarPanel.PanoRecommandContainerCanvasGroup.gameObject, false);
        // Reward and clickable head image stay off until RecommandCallback has parsed a movie
        // detail for the current movie.
        handPanel.reward.gameObject.SetActive(false);
        handPanel.headImg.GetComponent<Button>().interactable = false;

        // Hidden until RecommandCallback gets a usable response whose id still matches
        // VELTATIAManager.currentMovieId.
        ExtentionMethod.EMSetActive(videoInfobarPanel.threeDRecommandContainer.gameObject, false);
        // On success the response text and movie id go to RecommandCallback; a failure is only
        // logged, so the recommendation area stays hidden.
        SingletonManager<NetworkManager>.Instance.getMovieInfo(videoInfobarPanel.currentVideo.id, RecommandCallback, delegate {
            Debug.LogError("获取3D影片详情失败");
        });
        // The default is "not collected". For logged-out users no list is requested, so collect
        // stays visible.
        ExtentionMethod.EMSetActive(videoInfobarPanel.collect.gameObject, true);
        ExtentionMethod.EMSetActive(videoInfobarPanel.cancelCollect.gameObject, false);
        videoInfobarPanel.collect.GetComponent<ImmersionButton>().Enable = true;
        if (UserGlobal.USER_LOGIN)
        {
            SingletonManager<NetworkManager>.Instance.getCollectionList(CheckCollectCallback, delegate {
                Debug.LogError("获取收藏失败");
            });
        }

        // Paired with the removal in OnStateExit; entering twice without an exit would attach
        // DownloadStateChangeCallback twice.
        SingletonManager<VELTATIAManager>.Instance.OnDownloadStateChange += DownloadStateChangeCallback;
        ExtentionMethod.EMSetActive(videoInfobarPanel.downloadContainer, true);
        ExtentionMethod.EMSetActive(videoInfobarPanel.download.gameObject, true);
        ExtentionMethod.EMSetActive(videoInfobarPanel.canceldownload.gameObject, false);
        // CheckDownload is called only when both the user id and the session id are non-empty;
        // otherwise the download button keeps the default set above.
        if ((!string.IsNullOrEmpty(UserGlobal.USER_USERID)) && (!string.IsNullOrEmpty(UserGlobal.USER_SESSID)))
        {
            VideoVo vo = videoInfobarPanel.currentVideo;
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.CheckDownload(vo);
        }

        handPanel.rewardBtnLayout.anchoredPosition3D = new Vector3(0, -110, 0);
        ExtentionMethod.EMSetActive(handPanel.quality.gameObject, true);
        handPanel.writeBarrageGuid.GetComponent<CanvasGroup>().alpha = 0;

        handPanel.showBarrage.interactable = true;
        handPanel.hideBarrage.interactable = true;
        handPanel.writeBarrage.interactable = true;
        handPanel.share.interactable = true;

        handPanel.downInfobarContainer.anchoredPosition = new Vector2(0, 120);
        handPanel.moreVideoContainerCanvasGroup.gameObject.SetActive(true);

        handPanel.followRect.GetComponent<CanvasGroup>().alpha = 1;
        handPanel.followRect.GetComponent<CanvasGroup>().blocksRaycasts = true;
        handPanel.rewardText.gameObject.SetActive(true);

        ExtentionMethod.EMSetActive(videoPanel.IsLocalAD.gameObject, true);
    }
    public override void OnStateExit()
    {
        // Detaches the handler added in OnStateExit's counterpart OnStateEnter, so later download
        // events no longer change this info bar's buttons.
        SingletonManager<VELTATIAManager>.Instance.OnDownloadStateChange -= DownloadStateChangeCallback;
    }
    public override void OnStateBreathe()
    {
    }
    public override void SetParam()
    {
        base.SetParam();
    }
    /// <summary>
    /// Stores the next video even when it is null, so a stale nextVideo is cleared; only a non-null
    /// video shows the "next" area and loads its cover.
    /// </summary>
    void FillNextVideoInfo(VideoVo videoVo)
    {
        videoInfobarPanel.nextVideo = videoVo;
        if (videoVo == null)
        {
            return;
        }
        ExtentionMethod.EMSetActive(videoInfobarPanel.PanoRecommandContainerCanvasGroup.gameObject, true);
        // The old texture is cleared before LoadImg is asked for the new cover, so the previous
        // video's picture is not left in place.
        videoInfobarPanel.videoImg.texture = null;
        SingletonManager<NetworkManager>.Instance.LoadImg(videoInfobarPanel.videoImg, videoVo.crossImageUrl);
        // Names longer than 10 characters keep their first 10 plus "...": a 14-character name
        // becomes 13 characters, and a 10-character name is kept whole.
        string videoName = videoVo.videoName.Length > 10 ? videoVo.videoName.Substring(0, 10) + "..." : videoVo.videoName;
        videoInfobarPanel.videoNameText.text = "<color=#A3A3A3>下一部:</color><color=#DEDEDE>" + videoName + "</color>";
    }
    /// <summary>
    /// Discards empty or "error" results and responses for a movie that is no longer current, which
    /// can happen after the user switches videos before the reply arrives. It then walks json →
    /// body → movieDetail.
    /// </summary>
    void RecommandCallback(string result, string id)
    {
        Debug.Log("RecommandCallback : " + result);
        if (string.IsNullOrEmpty(result) || result == "error")
        {
            return;
        }
        if (SingletonManager<VELTATIAManager>.Instance.currentMovieId != id)
        {
            return;
        }
        ExtentionMethod.EMSetActive(videoInfobarPanel.threeDRecommandContainer.gameObject, true);

        // MiniJson gives nested Dictionary<string, object> and List<object> values, so each level
        // is read with an "as" cast.
        Dictionary<string, object> json = MiniJson.Deserialize(result) as Dictionary<string, object>;
        if (json.ContainsKey("body"))
        {
            Dictionary<string, object> body = json["body"] as Dictionary<string, object>;
            if (body == null)
            {
                return;
            }
            if (body.ContainsKey("movieDetail"))
            {
                // A missing key, because the dictionary indexer throws, or a bad cast or number
                // lands in the catch below. Fields already copied stay on recommandVO, but the
                // container's data is cleared.
                try
                {
                    // A fresh RecommandVO per response keeps values from an earlier movie from
                    // carrying over.
                    videoInfobarPanel.recommandVO = new RecommandVO();
                    Dictionary<string, object> mediaInfo = body["movieDetail"] as Dictionary<string, object>;
                    if (mediaInfo["id"] != null)
                    {
                        string videoId = (string)mediaInfo["id"];
                        videoInfobarPanel.recommandVO.videoId = videoId;
                    }
                    if (mediaInfo["web_url"] != null)
                    {
                        string weburl = (string)mediaInfo["web_url"];
                        videoInfobarPanel.recommandVO.weburl = weburl;
                    }
                    if (mediaInfo["coverurl"] != null)
                    {
                        string crossImgUrl = (string)mediaInfo["coverurl"];
                        videoInfobarPanel.recommandVO.crossImgUrl = crossImgUrl;
                    }
                    if (mediaInfo["title"] != null)
                    {
                        // Titles are cut to 9 characters plus "...", and summaries below to 40: a
                        // 50-character summary becomes 43 characters.
                        string videoName = ((string)mediaInfo["title"]).Length > 9 ? ((string)mediaInfo["title"]).Substring(0, 9) + "..." : (string)mediaInfo["title"];
                        videoInfobarPanel.recommandVO.videoName = videoName;
                    }
                    if (mediaInfo["summary"] != null)
                    {
                        string summary = ((string)mediaInfo["summary"]).Length > 40 ? ((string)mediaInfo["summary"]).Substring(0, 40) + "..." : (string)mediaInfo["summary"];
                        videoInfobarPanel.recommandVO.summary = summary;
                    }
                    if (mediaInfo["videocount"] != null)
                    {
                        // Converting through Int32 normalises the value, so a number 12 or a
                        // string "12" both give "12"; a non-numeric string throws and is caught
                        // below.
                        string videoCount = Convert.ToInt32(mediaInfo["videocount"]).ToString();
                        videoInfobarPanel.recommandVO.videoCount = videoCount;
                    }
                    if (mediaInfo["userid"] != null)
                    {
                        string anchorid = Convert.ToInt32(mediaInfo["userid"]).ToString();
                        videoInfobarPanel.recommandVO.anchorid = anchorid;
                    }

                    // 判断是否是用户分享影片
                    videoInfobarPanel.recommandVO.isUserVideo = true;
  
                    // Reached only after the id, URL, title, summary and count reads above
                    // succeeded.
                    handPanel.headImg.GetComponent<Button>().interactable = true;
                    // The reward button appears only when VELTATIAManager allows rewards;
                    // otherwise it stays hidden as OnStateEnter left it.
                    if (SingletonManager<VELTATIAManager>.Instance.isShowReward)
                    {
                        handPanel.reward.gameObject.SetActive(true);
                    }
                    if (mediaInfo["nickname"] != null)
                    {
                        string nickname = mediaInfo["nickname"].ToString();
                        videoInfobarPanel.recommandVO.nickName = nickname;
                    }
                    
                    if (mediaInfo["avatar"] != null)
                    {
                        string avatar = mediaInfo["avatar"].ToString();
                        videoInfobarPanel.recommandVO.avatar = avatar;
                    }
                    // The cover URL is copied to the current video only when it has none, so an
                    // existing cross image URL wins.
                    if (mediaInfo["coverurl"] != null)
                    {
                        string cross = mediaInfo["coverurl"].ToString();
                        Debug.Log("影片海报图：" + cross);
                        if (string.IsNullOrEmpty(videoInfobarPanel.currentVideo.crossImageUrl))
                        {
                            videoInfobarPanel.currentVideo.crossImageUrl = cross;
                        }
                    }
                    // Each recommendmovie entry becomes a VideoVo. Its "recommend" field goes into
                    // videoDefination, and ishd is read with Convert.ToBoolean.
                    List<VideoVo> recommandVideoList = new List<VideoVo>();
                    List<object> recommendmovies = mediaInfo["recommendmovie"] as List<object>;
                    foreach (Dictionary<string, object> infodata in recommendmovies)
                    {
                        VideoVo vo = new VideoVo();
                        vo.id = Convert.ToString(infodata["id"]);
                        vo.is3D = Convert.ToString(infodata["is3d"]);
                        vo.crossImageUrl = Convert.ToString(infodata["coverurl"]);
                        vo.isOver = Convert.ToString(infodata["isover"]);
                        vo.picUrl = Convert.ToString(infodata["coverurl1"]);
                        vo.videoDefination = Convert.ToString(infodata["recommend"]);
                        vo.videoName = Convert.ToString(infodata["title"]);
                        vo.ishd = Convert.ToBoolean(infodata["ishd"]);
                        recommandVideoList.Add(vo);
                    }
                    videoInfobarPanel.recommandVO.recommandVideoList = recommandVideoList;
                    videoInfobarPanel.recommandContainer.RecommandData = videoInfobarPanel.recommandVO;
                    // The first recommendation becomes the next video; an empty list clears it and
                    // the "next" panel stays hidden as OnStateEnter left it.
                    FillNextVideoInfo(recommandVideoList.Count > 0 ? recommandVideoList[0] : null);

                    // 当前视频是用户视频，视频信息栏加载完成需展示该用户视频格式
                    handPanel.handFollowContainer.HandFollowData = videoInfobarPanel.recommandVO;
                }
                catch (Exception e)
                {
                    // On failure the recommendation container gets null data, while the 3D
                    // container stays shown from earlier in this method.
                    Debug.LogError("获取影片详情出现错误!!" + e);
                    videoInfobarPanel.recommandContainer.RecommandData = null;
                }
            }
        }
    }
    /// <summary>
    /// Decides between collect and cancel-collect by looking for the current video's id in the
    /// favorites list under body → noteslist. Responses without that key change nothing.
    /// </summary>
    void CheckCollectCallback(string result, string id)
    {
        Debug.Log("检查收藏结果：" + result);
        if (string.IsNullOrEmpty(result) || result == "error")
        {
            return;
        }

        Dictionary<string, object> json = MiniJson.Deserialize(result) as Dictionary<string, object>;
        if (json.ContainsKey("body"))
        {
            Dictionary<string, object> body = json["body"] as Dictionary<string, object>;
            if (body.ContainsKey("noteslist"))
            {
                try
                {
                    // Convert.ToString gives string.Empty for both "" and null, so either counts
                    // as "no favorites"; a real list converts to a type name and falls through.
                    // Conversion errors are swallowed and also fall through.
                    if (Convert.ToString(body["noteslist"]) == string.Empty)
                    {
                        ExtentionMethod.EMSetActive(videoInfobarPanel.collect.gameObject, true);
                        ExtentionMethod.EMSetActive(videoInfobarPanel.cancelCollect.gameObject, false);
                        return;
                    }
                }
                catch (Exception) { }
                List<object> videoAlbums = body["noteslist"] as List<object>;
                if (videoAlbums.Count >= 0)
                {
                    List<VideoVo> favoriteAlbums = new List<VideoVo>();
                    // Each entry is parsed in its own try; a missing key stops filling that entry,
                    // but the partly filled VideoVo is still added and takes part in matching.
                    foreach (Dictionary<string, object> infodata in videoAlbums)
                    {
                        VideoVo vo = new VideoVo();
                        try
                        {
                            vo.id = Convert.ToString(infodata["id"]);
                            vo.is3D = Convert.ToString(infodata["is3d"]);
                            vo.crossImageUrl = Convert.ToString(infodata["crossimages"]);
                            vo.isOver = Convert.ToString(infodata["isover"]);
                            vo.picUrl = Convert.ToString(infodata["images"]);
                            vo.pptvId = Convert.ToString(infodata["pptvmovieid"]);
                            vo.type = Convert.ToString(infodata["type"]);
                            vo.videoDefination = Convert.ToString(infodata["movie_definition"]);
                            vo.videoName = Convert.ToString(infodata["title"]);
                            vo.currentTime = Convert.ToString(infodata["time"]);
                            vo.totalTime = Convert.ToString(infodata["totaltime"]);
                        }
                        catch (Exception e)
                        {
                            Debug.Log(e.ToString());
                        }
                        favoriteAlbums.Add(vo);
                    }

                    // The first entry whose id equals the current video's id switches to
                    // cancel-collect and stops. For example, if the current id is "42" and an
                    // entry has id "42", collect is hidden.
                    foreach (VideoVo vo in favoriteAlbums)
                    {
                        if (vo.id == videoInfobarPanel.currentVideo.id)
                        {
                            Debug.Log("有收藏");
                            ExtentionMethod.EMSetActive(videoInfobarPanel.collect.gameObject, false);
                            ExtentionMethod.EMSetActive(videoInfobarPanel.cancelCollect.gameObject, true);
                            return;
                        }
                    }
                    // No entry matched, so collect is shown and cancel-collect hidden.
                    Debug.Log("无收藏");
                    ExtentionMethod.EMSetActive(videoInfobarPanel.collect.gameObject, true);
                    ExtentionMethod.EMSetActive(videoInfobarPanel.cancelCollect.gameObject, false);
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Only the exact string "-1" restores the download button; any other value, including empty,
    /// shows the cancel button instead.
    /// </summary>
    void DownloadStateChangeCallback(string state)
    {
        if (state == "-1")
        {
            // 下载按钮恢复
            ExtentionMethod.EMSetActive(videoInfobarPanel.download.gameObject, true);
            ExtentionMethod.EMSetActive(videoInfobarPanel.canceldownload.gameObject, false);
        }
        else
        {
            // 取消下载按钮出现
            ExtentionMethod.EMSetActive(videoInfobarPanel.download.gameObject, false);
            ExtentionMethod.EMSetActive(videoInfobarPanel.canceldownload.gameObject, true);
        }
    }
}
