/*
 * For local video playback, hides the quality selector, makes the barrage-writing guide
 * transparent and makes the barrage toggle non-interactive.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 手盘本地视频状态
/// </summary>
public class HandLocalState : BaseHandIslocalState
{
    public override void OnStateEnter()
    {
        //清晰度消失
        handPanel.quality.gameObject.EMSetActive(false);
        
        //弹幕编辑消失
        handPanel.writeBarrageGuid.GetComponent<CanvasGroup>().alpha = 0;

        //弹幕开关不可点击
        handPanel.showBarrage.interactable = false;
    }

    public override void OnStateExit() { }
}
