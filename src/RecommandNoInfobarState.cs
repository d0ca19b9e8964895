/*
 * Recommend layout with neither pane emphasized: both fade to half alpha and move to (0, 0, 100)
 * over 0.5 s.
 */
using DG.Tweening;
using UnityEngine;

public class RecommandNoInfobarState : BaseRecommandInfobarState
{
    public override void OnStateEnter()
    {
        videoInfobarPanel.introduceBGCanvasGroup.DOFade(0.5f, 0.5f);
        videoInfobarPanel.recommandBGCanvasGroup.DOFade(0.5f, 0.5f);
        videoInfobarPanel.introduceRectTransform.DOAnchorPos3D(new Vector3(0, 0, 100), 0.5f);
        videoInfobarPanel.recommandRectTransform.DOAnchorPos3D(new Vector3(0, 0, 100), 0.5f);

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
