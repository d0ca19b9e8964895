/*
 * Runs the volume picker in the video infobar, with the same fade, z tween and raycast handling as
 * the ratio and scale states. Entry adds one step: the current volume from the data environment is
 * sent as a string through VELTATIAManager.SendVolume. OnStateExit reverses the visual changes but
 * sends nothing. SetParam must run before the transitions, since it supplies the panel and the
 * four cached RectTransforms. Each transition also starts a one-second block on the volume show
 * and hide buttons.
 */
using DG.Tweening;
using Libs.Core;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class VolumeSelectInfobarState : BaseSelectInfobarState
{
    /// <summary>
    /// Filled in SetParam from the four canvas groups that fade together.
    /// </summary>
    private RectTransform infobarBGRect;
    private RectTransform recommandRect;
    private RectTransform recenterRect;
    private RectTransform shwoInfobarRect;
    /// <summary>
    /// Reused by every VolumeSelectDelay run.
    /// </summary>
    private WaitForSeconds waitOneSecond = new WaitForSeconds(1);

    public override void OnStateEnter()
    {
        videoInfobarPanel.VolumeContainer.EMSetActive(true);
        videoInfobarPanel.showVolumeBtn.gameObject.EMSetActive(false);

        videoInfobarPanel.InfobarBG.DOFade(0.5f, 0.5f);
        videoInfobarPanel.PanoRecommandContainerCanvasGroup.DOFade(0.5f, 0.5f);
        videoInfobarPanel.RecenterCanvasGroup.DOFade(0.5f, 0.5f);
        videoInfobarPanel.ShowInfobarCanvasGroup.DOFade(0.5f, 0.5f);
        // Each tween keeps x and y and moves z to 20 over 0.5 s, e.g. (30, -10, 0) becomes (30,
        // -10, 20).
        infobarBGRect.DOAnchorPos3D(new Vector3(infobarBGRect.anchoredPosition.x, infobarBGRect.anchoredPosition.y, 20), 0.5f);
        recommandRect.DOAnchorPos3D(new Vector3(recommandRect.anchoredPosition.x, recommandRect.anchoredPosition.y, 20), 0.5f);
        recenterRect.DOAnchorPos3D(new Vector3(recenterRect.anchoredPosition.x, recenterRect.anchoredPosition.y, 20), 0.5f);
        shwoInfobarRect.DOAnchorPos3D(new Vector3(shwoInfobarRect.anchoredPosition.x, shwoInfobarRect.anchoredPosition.y, 20), 0.5f);
        // Background raycasts stay off until OnStateExit sets them back.
        videoInfobarPanel.InfobarBG.blocksRaycasts = false;

        // GetVolume's result is converted with ToString before sending, and this happens only on
        // entry.
        SingletonManager<VELTATIAManager>.Instance.SendVolume(SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.GetVolume().ToString());

        //显示infobar状态的Btn触发禁止1秒
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(VolumeSelectDelay());
    }

    public override void OnStateExit()
    {
        videoInfobarPanel.VolumeContainer.EMSetActive(false);
        videoInfobarPanel.showVolumeBtn.gameObject.EMSetActive(true);

        videoInfobarPanel.InfobarBG.DOFade(1, 0.5f);
        videoInfobarPanel.PanoRecommandContainerCanvasGroup.DOFade(1, 0.5f);
        videoInfobarPanel.RecenterCanvasGroup.DOFade(1, 0.5f);
        videoInfobarPanel.ShowInfobarCanvasGroup.DOFade(1, 0.5f);
        // Returns z to 0 with the current x and y.
        infobarBGRect.DOAnchorPos3D(new Vector3(infobarBGRect.anchoredPosition.x, infobarBGRect.anchoredPosition.y, 0), 0.5f);
        recommandRect.DOAnchorPos3D(new Vector3(recommandRect.anchoredPosition.x, recommandRect.anchoredPosition.y, 0), 0.5f);
        recenterRect.DOAnchorPos3D(new Vector3(recenterRect.anchoredPosition.x, recenterRect.anchoredPosition.y, 0), 0.5f);
        shwoInfobarRect.DOAnchorPos3D(new Vector3(shwoInfobarRect.anchoredPosition.x, shwoInfobarRect.anchoredPosition.y, 0), 0.5f);
        videoInfobarPanel.InfobarBG.blocksRaycasts = true;

        //显示infobar状态的下掉Btn触发禁止1秒
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(VolumeSelectDelay());

    }

    public override void OnStateBreathe()
    {


    }

    public override void SetParam()
    {
        // base.SetParam sets videoInfobarPanel, which the lookups below depend on.
        base.SetParam();
        infobarBGRect = videoInfobarPanel.InfobarBG.GetComponent<RectTransform>();
        recommandRect = videoInfobarPanel.PanoRecommandContainerCanvasGroup.GetComponent<RectTransform>();
        recenterRect = videoInfobarPanel.RecenterCanvasGroup.GetComponent<RectTransform>();
        shwoInfobarRect = videoInfobarPanel.ShowInfobarCanvasGroup.GetComponent<RectTransform>();
    }
    /// <summary>
    /// Disables raycastTarget on both volume buttons' Images for one second. Enter and exit each
    /// start one, and if they overlap, the first to end re-enables the buttons while the second is
    /// still waiting.
    /// </summary>
    IEnumerator VolumeSelectDelay()
    {
        videoInfobarPanel.showVolumeBtn.GetComponent<Image>().raycastTarget = false;
        videoInfobarPanel.hideVolumeBtn.GetComponent<Image>().raycastTarget = false;
        yield return waitOneSecond;
        videoInfobarPanel.showVolumeBtn.GetComponent<Image>().raycastTarget = true;
        videoInfobarPanel.hideVolumeBtn.GetComponent<Image>().raycastTarget = true;

    }
}
