/*
 * On entering Followed, fades out and disables the follow button image. After a half-second delay
 * it animates followRect over half a second to height 128 and a width of the wider of the name and
 * video-count texts plus 180.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 已关注状态，左下角图标文案变化函数
/// </summary>
public class HandFollowedState : BaseHandFollowState
{
    public override void OnStateEnter()
    {
        //关注图标消失 关注按钮变成不可点击 文案变化
        handPanel.followBtn.DOPause();
        handPanel.followBtn.GetComponent<Image>().DOFade(0f, 0.5f);
        handPanel.followBtn.GetComponent<Image>().EMSetEnable(false);
        
        handPanel.followRect.DOPause();
        
        //根据文案长度，文案变化
        float x;
        // For example, a name 220 wide and a count 150 wide give a width of 400.
        if (handPanel.handFollowContainer.anchorName.GetComponent<RectTransform>().sizeDelta.x >
            handPanel.handFollowContainer.videoCount.GetComponent<RectTransform>().sizeDelta.x)
        {
            x = handPanel.handFollowContainer.anchorName.GetComponent<RectTransform>().sizeDelta.x + 180f;
        }
        else
        {
            x = handPanel.handFollowContainer.videoCount.GetComponent<RectTransform>().sizeDelta.x + 180f;
        }
        handPanel.followRect.DOSizeDelta(new Vector2(x, 128), .5f).SetDelay(.5f);
    }
    public override void OnStateExit() {}
}
