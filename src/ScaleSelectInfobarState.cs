/*
 * Runs the size picker in the video infobar. OnStateEnter shows the scale container and hides its
 * show button. It then fades the background, recommendation, recenter and show-infobar groups to
 * alpha 0.5 and moves each to z 20 in 0.5 s; OnStateExit puts every one of these back. SetParam
 * has to run first because it supplies the panel and the RectTransforms. A coroutine blocks the
 * scale show and hide buttons for one second after each transition.
 */
using DG.Tweening;
using Libs.Core;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选大小
/// </summary>
public class ScaleSelectInfobarState : BaseSelectInfobarState
{
    /// <summary>
    /// Each RectTransform belongs to one of the four faded canvas groups and is looked up once in
    /// SetParam.
    /// </summary>
    private RectTransform infobarBGRect;
    private RectTransform recommandRect;
    private RectTransform recenterRect;
    private RectTransform shwoInfobarRect;
    /// <summary>
    /// Shared wait object for ScaleSelectDelay, so each run does not allocate a new one.
    /// </summary>
    private WaitForSeconds waitOneSecond = new WaitForSeconds(1);

    public override void OnStateEnter()
    {
        videoInfobarPanel.ScaleContainer.EMSetActive(true);
        videoInfobarPanel.showScaleBtn.gameObject.EMSetActive(false);

        videoInfobarPanel.InfobarBG.DOFade(0.5f, 0.5f);
        videoInfobarPanel.PanoRecommandContainerCanvasGroup.DOFade(0.5f, 0.5f);
        videoInfobarPanel.RecenterCanvasGroup.DOFade(0.5f, 0.5f);
        videoInfobarPanel.ShowInfobarCanvasGroup.DOFade(0.5f, 0.5f);
        // x and y are read at call time and kept; only z goes to 20, e.g. (0, 85, 0) ends at (0,
        // 85, 20).
        infobarBGRect.DOAnchorPos3D(new Vector3(infobarBGRect.anchoredPosition.x, infobarBGRect.anchoredPosition.y, 20), 0.5f);
        recommandRect.DOAnchorPos3D(new Vector3(recommandRect.anchoredPosition.x, recommandRect.anchoredPosition.y, 20), 0.5f);
        recenterRect.DOAnchorPos3D(new Vector3(recenterRect.anchoredPosition.x, recenterRect.anchoredPosition.y, 20), 0.5f);
        shwoInfobarRect.DOAnchorPos3D(new Vector3(shwoInfobarRect.anchoredPosition.x, shwoInfobarRect.anchoredPosition.y, 20), 0.5f);
        // Raycasts to the background are blocked until OnStateExit.
        videoInfobarPanel.InfobarBG.blocksRaycasts = false;

        //显示infobar状态的Btn触发禁止1秒
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(ScaleSelectDelay());
    }

    public override void OnStateExit()
    {

        videoInfobarPanel.ScaleContainer.EMSetActive(false);
        videoInfobarPanel.showScaleBtn.gameObject.EMSetActive(true);

        videoInfobarPanel.InfobarBG.DOFade(1, 0.5f);
        videoInfobarPanel.PanoRecommandContainerCanvasGroup.DOFade(1, 0.5f);
        videoInfobarPanel.RecenterCanvasGroup.DOFade(1, 0.5f);
        videoInfobarPanel.ShowInfobarCanvasGroup.DOFade(1, 0.5f);
        // Back to z 0, keeping x and y as they are at the moment of exit.
        infobarBGRect.DOAnchorPos3D(new Vector3(infobarBGRect.anchoredPosition.x, infobarBGRect.anchoredPosition.y, 0), 0.5f);
        recommandRect.DOAnchorPos3D(new Vector3(recommandRect.anchoredPosition.x, recommandRect.anchoredPosition.y, 0), 0.5f);
        recenterRect.DOAnchorPos3D(new Vector3(recenterRect.anchoredPosition.x, recenterRect.anchoredPosition.y, 0), 0.5f);
        shwoInfobarRect.DOAnchorPos3D(new Vector3(shwoInfobarRect.anchoredPosition.x, shwoInfobarRect.anchoredPosition.y, 0), 0.5f);
        videoInfobarPanel.InfobarBG.blocksRaycasts = true;

        //显示infobar状态的下掉Btn触发禁止1秒
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(ScaleSelectDelay());
    }

    public override void OnStateBreathe()
    {


    }

    public override void SetParam()
    {
        // Must precede the lookups below, which read the videoInfobarPanel set by the base.
        base.SetParam();
        infobarBGRect = videoInfobarPanel.InfobarBG.GetComponent<RectTransform>();
        recommandRect = videoInfobarPanel.PanoRecommandContainerCanvasGroup.GetComponent<RectTransform>();
        recenterRect = videoInfobarPanel.RecenterCanvasGroup.GetComponent<RectTransform>();
        shwoInfobarRect = videoInfobarPanel.ShowInfobarCanvasGroup.GetComponent<RectTransform>();
    }
    /// <summary>
    /// Clears raycastTarget on both scale buttons' Images, waits one second and restores it. Runs
    /// started by a quick enter and exit are independent, and the earlier one restores the buttons
    /// first.
    /// </summary>
    IEnumerator ScaleSelectDelay()
    {
        videoInfobarPanel.showScaleBtn.GetComponent<Image>().raycastTarget = false;
        videoInfobarPanel.hideScaleBtn.GetComponent<Image>().raycastTarget = false;
        yield return waitOneSecond;
        videoInfobarPanel.showScaleBtn.GetComponent<Image>().raycastTarget = true;
        videoInfobarPanel.hideScaleBtn.GetComponent<Image>().raycastTarget = true;

    }
}
