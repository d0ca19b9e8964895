/*
 * Drives the aspect-ratio picker inside the video infobar. Entering shows the ratio container and
 * hides its show button. It also fades four surrounding infobar groups to half alpha and tweens
 * their z to 20 over half a second; exiting reverses each of these steps. SetParam must run before
 * either transition, since it caches the panel and the four RectTransforms those tweens use. Both
 * transitions also block the ratio show and hide buttons for one second through a coroutine.
 */
using DG.Tweening;
using Libs.Core;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RatioSelectInfobarState : BaseSelectInfobarState
{
    /// <summary>
    /// Cached in SetParam from the panel's four canvas groups; null until then.
    /// </summary>
    private RectTransform infobarBGRect;
    private RectTransform recommandRect;
    private RectTransform recenterRect;
    private RectTransform shwoInfobarRect;
    /// <summary>
    /// One WaitForSeconds instance reused by every delay coroutine this state starts.
    /// </summary>
    private WaitForSeconds waitOneSecond = new WaitForSeconds(1);
    public override void OnStateEnter()
    {
        videoInfobarPanel.RatioContainer.EMSetActive(true);
        videoInfobarPanel.showRatioBtn.gameObject.EMSetActive(false);

        videoInfobarPanel.InfobarBG.DOFade(0.5f, 0.5f);
        videoInfobarPanel.PanoRecommandContainerCanvasGroup.DOFade(0.5f, 0.5f);
        videoInfobarPanel.RecenterCanvasGroup.DOFade(0.5f, 0.5f);
        videoInfobarPanel.ShowInfobarCanvasGroup.DOFade(0.5f, 0.5f);
        // Each tween keeps the current x and y and changes only z, e.g. anchoredPosition (120,
        // -40, 0) animates to (120, -40, 20) in 0.5 s.
        infobarBGRect.DOAnchorPos3D(new Vector3(infobarBGRect.anchoredPosition.x, infobarBGRect.anchoredPosition.y, 20), 0.5f);
        recommandRect.DOAnchorPos3D(new Vector3(recommandRect.anchoredPosition.x, recommandRect.anchoredPosition.y, 20), 0.5f);
        recenterRect.DOAnchorPos3D(new Vector3(recenterRect.anchoredPosition.x, recenterRect.anchoredPosition.y, 20), 0.5f);
        shwoInfobarRect.DOAnchorPos3D(new Vector3(shwoInfobarRect.anchoredPosition.x, shwoInfobarRect.anchoredPosition.y, 20), 0.5f);
        // The background stops receiving raycasts while the picker is open; OnStateExit turns this
        // back on.
        videoInfobarPanel.InfobarBG.blocksRaycasts = false;

        //显示infobar状态的Btn触发禁止1秒
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(RatioSelectDelay());
    }

    public override void OnStateExit()
    {
        videoInfobarPanel.RatioContainer.EMSetActive(false);
        videoInfobarPanel.showRatioBtn.gameObject.EMSetActive(true);

        videoInfobarPanel.InfobarBG.DOFade(1, 0.5f);
        videoInfobarPanel.PanoRecommandContainerCanvasGroup.DOFade(1, 0.5f);
        videoInfobarPanel.RecenterCanvasGroup.DOFade(1, 0.5f);
        videoInfobarPanel.ShowInfobarCanvasGroup.DOFade(1, 0.5f);
        // Returns z to 0 with x and y unchanged, undoing the OnStateEnter tweens.
        infobarBGRect.DOAnchorPos3D(new Vector3(infobarBGRect.anchoredPosition.x, infobarBGRect.anchoredPosition.y, 0), 0.5f);
        recommandRect.DOAnchorPos3D(new Vector3(recommandRect.anchoredPosition.x, recommandRect.anchoredPosition.y, 0), 0.5f);
        recenterRect.DOAnchorPos3D(new Vector3(recenterRect.anchoredPosition.x, recenterRect.anchoredPosition.y, 0), 0.5f);
        shwoInfobarRect.DOAnchorPos3D(new Vector3(shwoInfobarRect.anchoredPosition.x, shwoInfobarRect.anchoredPosition.y, 0), 0.5f);
        videoInfobarPanel.InfobarBG.blocksRaycasts = true;

        //显示infobar状态的下掉Btn触发禁止1秒
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(RatioSelectDelay());
    }

    public override void OnStateBreathe()
    {


    }

    public override void SetParam()
    {
        // base.SetParam fills videoInfobarPanel, which the following GetComponent calls read, so
        // it has to come first.
        base.SetParam();
        infobarBGRect = videoInfobarPanel.InfobarBG.GetComponent<RectTransform>();
        recommandRect = videoInfobarPanel.PanoRecommandContainerCanvasGroup.GetComponent<RectTransform>();
        recenterRect = videoInfobarPanel.RecenterCanvasGroup.GetComponent<RectTransform>();
        shwoInfobarRect = videoInfobarPanel.ShowInfobarCanvasGroup.GetComponent<RectTransform>();
    }
    /// <summary>
    /// Turns off raycastTarget on both ratio buttons for one second, then back on. Each enter or
    /// exit starts its own copy, so when two overlap the first to finish re-enables the buttons.
    /// </summary>
    IEnumerator RatioSelectDelay()
    {
        videoInfobarPanel.showRatioBtn.GetComponent<Image>().raycastTarget = false;
        videoInfobarPanel.hideRatioBtn.GetComponent<Image>().raycastTarget = false;
        yield return waitOneSecond;
        videoInfobarPanel.showRatioBtn.GetComponent<Image>().raycastTarget = true;
        videoInfobarPanel.hideRatioBtn.GetComponent<Image>().raycastTarget = true;

    }
}
