/*
 * Barrage state that, on Change, swaps both panels to their hide buttons and requests barrages for
 * the current video id. On each Breathe it shows the layer that matches the hand or VR state and
 * displays any barrage that ShowQueue returns for the player's current time on both panels.
 */
using UnityEngine;

public class ShowVideoBarrage : BaseVideoBarrage
{
    public override void ChangeBarrage()
    {
        //弹幕显示功能
        Debug.Log("显示弹幕");
        videoInfobarPanel.showBarrageBtn.gameObject.EMSetActive(false);
        videoInfobarPanel.hideBarrageBtn.gameObject.EMSetActive(true);

        handPanel.showBarrage.gameObject.EMSetActive(false);
        handPanel.hideBarrage.gameObject.EMSetActive(true);

        BarrageController.Instance.GetBarrage(videoInfobarPanel.currentVideo.id);
    }

    public override void BarrageBreathe()
    {
        if (HandVRLayer.Instance.GetState() == HandVREnum.Hand)
        {
            handPanel.BarrageContainerCanvasGroup.alpha = 1;
            videoInfobarPanel.barrageCanvasCanvasGroup.alpha = 0;
        }
        else
        {
            handPanel.BarrageContainerCanvasGroup.alpha = 0;
            videoInfobarPanel.barrageCanvasCanvasGroup.alpha = 1;
        }
        BarrageVO barrage = BarrageController.Instance.ShowQueue(SingletonManager<VideoManager>.Instance.currentPlayer.Time);
        // A null result means nothing is due at this time, so no coroutine starts.
        if (barrage != null)
        {
            SingletonManager<LCCoroutineManager>.Instance.LCStartCoroutine(videoInfobarPanel.ShowVideoBarrageCoroutine(barrage));
            SingletonManager<LCCoroutineManager>.Instance.LCStartCoroutine(handPanel.ShowHandBarrage(barrage));
        }
    }
}
