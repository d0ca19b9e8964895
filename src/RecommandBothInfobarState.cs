/*
 * Recommend layout with both panes emphasized: entering fades the introduction and recommendation
 * groups to full alpha and tweens both to the anchored origin.
 */
using DG.Tweening;
using UnityEngine;

public class RecommandBothInfobarState : BaseRecommandInfobarState
{
    public override void OnStateEnter()
    {
        videoInfobarPanel.introduceBGCanvasGroup.DOFade(1, 0.5f);
        videoInfobarPanel.recommandBGCanvasGroup.DOFade(1, 0.5f);
        videoInfobarPanel.introduceRectTransform.DOAnchorPos3D(new Vector3(0, 0, 0), 0.5f);
        videoInfobarPanel.recommandRectTransform.DOAnchorPos3D(new Vector3(0, 0, 0), 0.5f);

    }
    /// <summary>
    /// Exit is empty; each recommend state shown here sets both alphas and both positions on entry.
    /// </summary>
    public override void OnStateExit()
    {


    }

    public override void OnStateBreathe()
    {


    }

    public override void SetParam()
    {
        base.SetParam();

    }
}
