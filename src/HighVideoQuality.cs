/*
 * Restarts playback of the current video on the first high-quality address from the video panel,
 * then switches the quality controls.
 */
using UnityEngine;

public class HighVideoQuality:BaseVideoQuality
{
	public override void ChangeQuality()
	{
		// With no high-quality entry the method returns before any request or UI change.
		if (videoPanel.hightQualityList.Count == 0)
			return;
		VideoVo currentPlayVideo = videoInfobarPanel.currentVideo;
		// 0+"" passes the string "0"; the failure delegate only logs.
		SingletonManager<NetworkManager>.Instance.startPlayMovieByType(currentPlayVideo.id, currentPlayVideo.is3D, 0+"", currentPlayVideo.isOver, currentPlayVideo.pptvId, videoPanel.hightQualityList[0], currentPlayVideo.videoName, videoPanel.SendPlayerURLByType, delegate() {
			Debug.LogError ("切流失败");
		});
		// Runs straight after the request call, whichever callback fires.
		videoPanel.QualityHighUIChange();

	}
}
