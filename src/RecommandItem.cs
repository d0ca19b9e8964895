/*
 * Shows one recommended video as a thumbnail with a name and a play button that appears on hover.
 * Assigning VideoData resets the image, fills or clears the slot, and wires the hover and click
 * handlers once. Clicking play leaves the current video and asks VideoManager to play this one.
 */
using Libs.Utils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 每个推荐ITEM
/// </summary>
public class RecommandItem : MonoBehaviour {
    [SerializeField]
    private RawImage videoImage = default;
    [SerializeField]
    private Text videoText = default;
    [SerializeField]
    private GameObject PlayBtn = default;

    [SerializeField]
    private Texture DefaultTexture = default;
    private VideoVo _videoData;
    public VideoVo VideoData {
        get {
            return _videoData;
        }
        set {
            _videoData = value;
            // Reset before either branch, so the default texture shows for null data and until
            // LoadImg replaces it.
            videoImage.texture = DefaultTexture;
            if (_videoData == null) {
                // Null data unhooks the hover handlers, so a cleared slot no longer shows the play
                // button on hover.
                if (EventTriggerListener.Get(videoImage.gameObject).onEnter != null || EventTriggerListener.Get(videoImage.gameObject).onExit != null) {
                    EventTriggerListener.Get(videoImage.gameObject).onEnter = null;
                    EventTriggerListener.Get(videoImage.gameObject).onExit = null;
                }
                videoText.text = string.Empty;
                PlayBtn.EMSetActive(false);
            }
            else {
                string thumbnailUrl = _videoData.crossImageUrl;
                SingletonManager<NetworkManager>.Instance.LoadImg(videoImage, thumbnailUrl);

                videoText.text = _videoData.videoName;
                PlayBtn.EMSetActive(false);

                // Handlers are attached only when both are empty, so reassigning data keeps the
                // first pair.
                if (EventTriggerListener.Get(videoImage.gameObject).onEnter == null && EventTriggerListener.Get(videoImage.gameObject).onExit == null) {
                    EventTriggerListener.Get(videoImage.gameObject).onEnter = __onVideoImageEnter;
                    EventTriggerListener.Get(videoImage.gameObject).onExit = __onVideoImageExit;
                }

                // The click listener is set once and stays after VideoData is set to null, hence
                // the null check in __onPlayClick.
                if (PlayBtn.GetComponent<InfobarTriggerController>().listener == null) {
                     PlayBtn.GetComponent<InfobarTriggerController>().listener = __onPlayClick;
                }
            }
        }
    }

    /// <summary>
    /// Hover enter shows the play button and hover exit hides it again.
    /// </summary>
    private void __onVideoImageEnter(GameObject go) {
        PlayBtn.gameObject.EMSetActive(true);
    }

    private void __onVideoImageExit(GameObject go) {
        PlayBtn.gameObject.EMSetActive(false);
    }

    private void __onPlayClick() {
        // Ignores clicks after the slot was cleared.
        if (_videoData == null) return;
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.StaImm3DRecommand();
        SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengImm3DRecommand();
        SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel).Reset();
        // The current player is exited before isEnterAgain is set and RequestPlay starts the
        // chosen video.
        SingletonManager<VideoManager>.Instance.ExitPlayerAndUpload();
        SingletonManager<VideoManager>.Instance.isEnterAgain = true;
        SingletonManager<VideoManager>.Instance.RequestPlay(_videoData, false);
    }
}
