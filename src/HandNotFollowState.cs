/*
 * On entering NotFollow, fades the follow button image in and enables it. It resizes followRect at
 * once, with zero duration and delay, to height 128 and a width of the wider of the name and
 * video-count texts plus 300.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 未关注播主状态，左下角图标文案改变
/// </summary>
public class HandNotFollowState : BaseHandFollowState
{
    public override void OnStateEnter()
    {
        //关注图标出现 关注按钮可点击 文案改变
        handPanel.followBtn.DOPause();
        handPanel.followBtn.GetComponent<Image>().DOFade(1f, 0.5f);
        handPanel.followBtn.GetComponent<Image>().EMSetEnable(true);
        
        handPanel.followRect.DOPause();
        
        //根据文本长度改变文本区域长度
        float x;
        // For example, a name 220 wide and a count 150 wide give a width of 520.
        if (handPanel.handFollowContainer.anchorName.GetComponent<RectTransform>().sizeDelta.x >
            handPanel.handFollowContainer.videoCount.GetComponent<RectTransform>().sizeDelta.x)
        {
            x = handPanel.handFollowContainer.anchorName.GetComponent<RectTransform>().sizeDelta.x +
                300f;
        }
        else
        {
            x = handPanel.handFollowContainer.videoCount.GetComponent<RectTransform>().sizeDelta.x +
                300f;
        }
        handPanel.followRect.DOSizeDelta(new Vector2(x, 128), 0f).SetDelay(0f);
    }
    public override void OnStateExit() { }
}
