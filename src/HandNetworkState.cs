/*
 * For network video, shows the quality selector and makes the barrage toggle interactive, while
 * the barrage-writing guide is also made transparent.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 手盘网络视频状态
/// </summary>
public class HandNetworkState : BaseHandIslocalState
{
    public override void OnStateEnter()
    {
        //清晰度出现
        handPanel.quality.gameObject.EMSetActive(true);
        
        //弹幕编辑消失
        handPanel.writeBarrageGuid.GetComponent<CanvasGroup>().alpha = 0;

        //弹幕开关可以点击
        handPanel.showBarrage.interactable = true;
    }

    public override void OnStateExit() { }
}
