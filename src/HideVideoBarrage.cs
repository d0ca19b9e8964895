/*
 * Barrage state whose Change zeroes the infobar and hand barrage alphas and swaps each panel to
 * its show button; Set must run first to fill the panels.
 */
using UnityEngine;

public class HideVideoBarrage : BaseVideoBarrage
{

    public override void ChangeBarrage()
    {
        videoInfobarPanel.barrageCanvasCanvasGroup.alpha = 0;
        videoInfobarPanel.showBarrageBtn.gameObject.EMSetActive(true);
        videoInfobarPanel.hideBarrageBtn.gameObject.EMSetActive(false);
        handPanel.BarrageContainerCanvasGroup.alpha = 0;
        handPanel.showBarrage.gameObject.EMSetActive(true);
        handPanel.hideBarrage.gameObject.EMSetActive(false);
    }
}
