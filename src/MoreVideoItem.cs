/*
 * One tile in the related-videos list: setting VideoData loads the cover image, the title and a
 * badge text, and a click resets the hand panel and asks VideoManager to play that video.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MoreVideoItem : MonoBehaviour, IPointerClickHandler {
	private VideoVo videoData;
	public VideoVo VideoData {
		get {
			return videoData;
		}
		set {
			// Null clears the visuals but keeps the previous videoData, so the getter still
			// returns the old value.
			if (value == null) {
				videoImg.texture = transparent;
				videoName.text = string.Empty;
				jiaobiao.text = string.Empty;
				return;
			}
			videoData = value;
			SingletonManager<NetworkManager>.Instance.LoadImg (videoImg, value.crossImageUrl);
			videoName.text = value.videoName;
			// Badge: is3D equal to "2" gives VR and any other value gives 3DVR, with a 4K prefix
			// when ishd is true.
			if (value.ishd) {
				if (value.is3D == "2")
				{
				    jiaobiao.text = "4K | VR";
                }
				else
				{
				    jiaobiao.text = "4K | 3DVR";
                }
			} else {
				if (value.is3D == "2")
				{
				    jiaobiao.text = "VR";
                }
				else
				{
				    jiaobiao.text = "3DVR";
                }            
			}
		}
	}

	[SerializeField]private RawImage videoImg;
	[SerializeField]private Text videoName;
    [SerializeField]private Texture transparent;
    [SerializeField]private Text jiaobiao;

	public void OnPointerClick (PointerEventData eventData) {
		SingletonManager<PanelManager>.Instance.GetPanel<HandPanel> (PanelType.HandPanel).Reset ();
		SingletonManager<VideoManager>.Instance.HandRequestPlay (videoData);
	}

}
