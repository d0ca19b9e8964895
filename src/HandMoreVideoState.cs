/*
 * Slides the related-videos container up to y 500 on enter and back to y 120 on exit. On enter a
 * coroutine waits and then, unless the cache matches the current video, requests that video's
 * movie info and turns the recommendmovie entries into VideoVo items added to the container;
 * movieId and jsonResult form that cache.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using Libs.Utils;

public class HandMoreVideoState: BaseHandPanelState {
    private string movieId = string.Empty;
    private string jsonResult = string.Empty;

	// 相关影片动画
	public override void OnStateEnter () {
		// DOPause halts any slide still running from an earlier enter or exit before the new tween
		// starts.
		handPanel.moreVideoContainerRect.DOPause ();
		handPanel.moreVideoContainerRect.DOAnchorPos (new Vector2 (0, 500), 0.25f);
		handPanel.hideMoreVideo.gameObject.EMSetActive (true);

        handPanel.moreVideo.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;

        SingletonManager<LCCoroutineManager>.Instance.LCStartCoroutine(LoadMoreVideo());
	}

	public override void OnStateExit () {
		handPanel.moreVideoContainerRect.DOPause ();
		handPanel.moreVideoContainerRect.DOAnchorPos (new Vector2 (0, 120), 0.25f);
		handPanel.hideMoreVideo.gameObject.EMSetActive (false);
        handPanel.moreVideo.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
    }

    /// <summary>
    /// /解决首次加载失败问题
    /// </summary>
    /// <returns></returns>
    private IEnumerator LoadMoreVideo()
    {
        // Waits 0.25 s, the length of the slide tween, before it checks the cache or sends a
        // request.
        yield return new WaitForSeconds(0.25f);

        // A cache hit needs both fields to be non-empty and movieId to equal the current video's
        // id; on a hit no request is made.
        if(  !string.IsNullOrEmpty(movieId)
        &&  !string.IsNullOrEmpty(jsonResult)
        && movieId == videoInfobarPanel.currentVideo.id )
        {
            Debug.Log("已缓存MoreVideo");
            yield break;

        }//缓存
        Debug.Log("重新加载MoreVideo");
        // Both fields are cleared first, so a failed, error or stale response leaves no cache and
        // the next enter requests again.
        movieId = string.Empty;
        jsonResult = string.Empty;

        SingletonManager<NetworkManager>.Instance.getMovieInfo(videoInfobarPanel.currentVideo.id, (result, id) =>
        {
            Debug.Log(result);
            if (string.IsNullOrEmpty(result) || result == "error")
            {
                return;

            }
            if (videoInfobarPanel.currentVideo.id != id)
            {
                return;

            }//防止频繁点击切换时，视频错乱


            // The cache is set before parsing, so a response whose body holds no recommendations
            // still counts as cached for this id.
            jsonResult = result;
            movieId = id;
            //parse the movie json detail
            Dictionary<string, object> tmpDict = Libs.Utils.MiniJson.Deserialize(result) as Dictionary<string, object>;
            // A missing body or movieDetail key ends the callback without logging; only exceptions
            // inside the movieDetail block are caught.
            if (tmpDict.ContainsKey("body"))
            {
                Dictionary<string, object> bodyDict = tmpDict["body"] as Dictionary<string, object>;


                if (bodyDict.ContainsKey("movieDetail"))
                {
                    try
                    {
                        Dictionary<string, object> detailDict = bodyDict["movieDetail"] as Dictionary<string, object>;


                        if (detailDict.ContainsKey("recommendmovie"))
                        {
                            List<VideoVo> dataList = new List<VideoVo>();
                            // Every entry must be a dictionary with all the keys read below; a
                            // missing key or a wrong type throws, the catch logs it, and nothing
                            // from this response is added.
                            foreach (Dictionary<string, object> tmp in detailDict["recommendmovie"] as List<object>)
                            {
                                VideoVo videoModel = new VideoVo();
                                videoModel.id = Convert.ToString(tmp["id"]);
                                videoModel.is3D = Convert.ToString(tmp["is3d"]);
                                videoModel.crossImageUrl = Convert.ToString(tmp["coverurl"]);
                                videoModel.isOver = Convert.ToString(tmp["isover"]);
                                videoModel.picUrl = Convert.ToString(tmp["coverurl1"]);
                                videoModel.videoDefination = Convert.ToString(tmp["recommend"]);
                                videoModel.videoName = Convert.ToString(tmp["title"]);
                                videoModel.ishd = Convert.ToBoolean(tmp["ishd"]);
                                dataList.Add(videoModel);
                            }

                            handPanel.moreVideoContainer.AddItem(dataList);
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.Log("获取影片推荐出错!!!\n" + e.ToString());
                    }
                }
            }
        }, () =>
        {
            Debug.LogError("获取更多影片失败!!!");
            return;
        });
    }
}
