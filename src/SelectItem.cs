/*
 * Shows one list entry for a SelectVO: a thumbnail loaded over the network and a shortened name. A
 * play button appears while the pointer is over the entry and switches sprite while the pointer is
 * over the button itself. Clicking the button either builds a VideoVo and asks VideoManager to
 * play it, for movie entries, or loads a scene when an environment value matches. Data must be
 * assigned before clicks do anything, since a null Data makes the click a no-op.
 */
using System.Collections;
using System.Collections.Generic;
using Libs.Core;
using Libs.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectItem : MonoBehaviour
{
    /// <summary>
    /// Selects which default texture is shown while a thumbnail loads and after a load fails.
    /// </summary>
    public bool isCross;
    public Text movieName;
    public RawImage movieImg;
    public TriggerController playImg;
    public Sprite normalPlaySprite;
    public Sprite focusPlaySprite;

    public Texture2D defaultCrossTexture;
    public Texture2D defaltTexture;

    /// <summary>
    /// The item currently shown. The load callbacks compare it against the item they were started
    /// for.
    /// </summary>
    private SelectVO _data;

    /// <summary>
    /// The play button starts hidden and appears only on pointer enter. Handlers are registered
    /// once per component, so later Data changes reuse them.
    /// </summary>
    private void Awake()
    {
        playImg.gameObject.SetActive(false);
        EventTriggerListener.Get(gameObject).onEnter += __onGameObjectEnter;
        EventTriggerListener.Get(gameObject).onExit += __onGameObjectExit;
        EventTriggerListener.Get(playImg.gameObject).onEnter += __onPlayImgEnter;
        EventTriggerListener.Get(playImg.gameObject).onExit += __onPlayImgExit;
        playImg.listener += __onPlayImgClick;
    }

    public SelectVO Data
    {
        set
        {
            // The default texture is set before the null check, so clearing Data also resets the
            // image as well as the name.
            movieImg.texture = isCross ? defaultCrossTexture : defaltTexture;
            _data = value;
            if (_data == null)
            {
                movieName.text = string.Empty;
                return;
            }
            // Both branches load crossimages. They differ only in which default texture shows
            // before the load and after a failure. A late callback from an earlier item is ignored.
            var loadData = _data;
            if (isCross && _data.rectype == "movie")
            {
				movieImg.texture = defaultCrossTexture;
                SingletonManager<NetworkManager>.Instance.LoadImg(_data.crossimages, (tex) =>
				{
					if (_data != loadData) return;
					this.movieImg.texture = tex as Texture2D;
				}, delegate (object obj)
				{
					if (_data != loadData) return;
					this.movieImg.texture = this.defaultCrossTexture;
				});                
            }
            else
            {
				movieImg.texture = defaltTexture;
                SingletonManager<NetworkManager>.Instance.LoadImg(_data.crossimages, (tex) =>
				{
					if (_data != loadData) return;
					this.movieImg.texture = tex as Texture2D;
				}, delegate(object obj)
				{
					if (_data != loadData) return;
					this.movieImg.texture = this.defaltTexture;
				});
            }
            // Names longer than ten characters are cut to their first ten plus "...". A
            // twelve-character name therefore shows as thirteen characters, and a name of exactly
            // ten is kept whole.
            movieName.text = _data.chinesename.Length > 10 ? _data.chinesename.Substring(0, 10) + "..." : _data.chinesename;
        }

        get
        {
            return _data;
        }
    }

    /// <summary>
    /// Entering the entry always resets the button to the normal sprite, even if it was left on the
    /// focus sprite.
    /// </summary>
    private void __onGameObjectEnter(GameObject go)
    {
        playImg.gameObject.SetActive(true);
        playImg.GetComponent<Image>().sprite = normalPlaySprite;
    }

    private void __onGameObjectExit(GameObject go)
    {
        playImg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hovering the button itself switches to the focus sprite, and leaving it returns to the
    /// normal one.
    /// </summary>
    private void __onPlayImgEnter(GameObject go)
    {
        playImg.GetComponent<Image>().sprite = focusPlaySprite;
    }

    private void __onPlayImgExit(GameObject go)
    {
        playImg.GetComponent<Image>().sprite = normalPlaySprite;
    }

    /// <summary>
    /// Does nothing without Data. For movie entries it copies the fields into a new VideoVo,
    /// turning the non-string ones into strings with ToString, and then calls RequestPlay with
    /// false. Other entries load MixedLoading only when getViveADMainPageEnable returns 7; for any
    /// other value the click does nothing.
    /// </summary>
    private void __onPlayImgClick()
    {
        if (Data == null)
        {
            return;
        }
        if (Data.rectype == "movie")
        {
            VideoVo videoVo = new VideoVo();
            videoVo.id = this.Data.id;
            videoVo.is3D = this.Data.is3d.ToString();
            videoVo.crossImageUrl = this.Data.crossimages;
            videoVo.isOver = this.Data.isover.ToString();
            videoVo.picUrl = this.Data.images;
            videoVo.playNum = this.Data.playnum;
            videoVo.pptvId = this.Data.pptvmovieid;
            videoVo.recommend = this.Data.recommend.ToString();
            videoVo.type = this.Data.type;
            videoVo.videoDefination = this.Data.movie_definition;
            videoVo.videoName = this.Data.chinesename;
            SingletonManager<VideoManager>.Instance.RequestPlay(videoVo, false);
        }
        else if (SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getViveADMainPageEnable() == 7)
        {
            Debug.Log("MixedLoading");
            StartCoroutine(AsyncLoadScene("MixedLoading"));
        }
    }

    /// <summary>
    /// Yields until the load completes. Since allowSceneActivation defaults to true, the scene
    /// activates as part of that load.
    /// </summary>
    IEnumerator AsyncLoadScene(string sceneName)
    {
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(sceneName);  //异步载入目标场景
        yield return asyncOperation;
        asyncOperation.allowSceneActivation = true;
    }
}
