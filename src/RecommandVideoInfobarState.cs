/*
 * Recommend layout favouring the recommendation pane: it goes to full alpha at the origin, while
 * the introduction pane fades to half alpha and moves to z 100.
 */
using DG.Tweening;
using UnityEngine;

public class RecommandVideoInfobarState : BaseRecommandInfobarState
{
    public override void OnStateEnter()
    {
        videoInfobarPanel.introduceBGCanvasGroup.DOFade(0.5f, 0.5f);
        videoInfobarPanel.recommandBGCanvasGroup.DOFade(1, 0.5f);
        videoInfobarPanel.introduceRectTransform.DOAnchorPos3D(new Vector3(0, 0, 100), 0.5f);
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
