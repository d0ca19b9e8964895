/*
 * Info bar states for an AbstractState state machine, in two families. The quality states enable
 * or disable the quality controls and recolour their labels. The select states open and close the
 * brightness, mode and quality sub-panels. Both base classes look up their panels from
 * PanelManager in SetParam, and every subclass calls base.SetParam, so SetParam has to run before
 * OnStateEnter or the panel fields are null. The brightness and quality states also block clicks
 * on their toggle buttons for one second after each enter and exit, using a coroutine run on
 * LCCoroutineManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Enables the quality button on both panels and draws the "高清" and "4K" labels in opaque white.
/// </summary>
public class AbleQualityState : BaseQualityEnableInfobarState
{
    public AbleQualityState() : base()
    {
    }
    public override void OnStateEnter()
    {

        videoInfobarPanel.showQualityBtn.GetComponent<ImmersionButton>().Enable = true;
        handPanel.quality.interactable = true;
        handPanel.highQualityText.text = "<color=#FFFFFFFF>高清</color>";
        handPanel.originalQualityText.text = "<color=#FFFFFFFF>4K</color>";
    }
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
/// <summary>
/// Holds the info bar and hand panel references shared by AbleQualityState and DisableQualityState;
/// they are filled only by SetParam.
/// </summary>
public class BaseQualityEnableInfobarState : AbstractState
{
    protected VideoInfobarPanel videoInfobarPanel;
    protected HandPanel handPanel;

    public BaseQualityEnableInfobarState()
    {
    }
    public override void OnStateEnter()
    {
    }
    public override void OnStateExit()
    {
    }
    public override void OnStateBreathe()
    {
    }
    public override void SetParam()
    {
        videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
        handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);
    }
}
/// <summary>
/// Reverses AbleQualityState: the controls are disabled and the labels are drawn in grey #C8C8C8.
/// </summary>
public class DisableQualityState : BaseQualityEnableInfobarState
{
    public DisableQualityState() : base()
    {
    }
    public override void OnStateEnter()
    {
        videoInfobarPanel.showQualityBtn.GetComponent<ImmersionButton>().Enable = false;
        handPanel.quality.interactable = false;
        handPanel.highQualityText.text = "<color=#C8C8C8FF>高清</color>";
        handPanel.originalQualityText.text = "<color=#C8C8C8FF>4K</color>";
    }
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
/// <summary>
/// Holds the info bar and video panel references for the select states; they are filled only by
/// SetParam.
/// </summary>
public class BaseSelectInfobarState : AbstractState
{

    protected VideoInfobarPanel videoInfobarPanel;
    protected VideoPanel videoPanel;

    public BaseSelectInfobarState()
    {
    }
    public override void OnStateEnter()
    {
    }
    public override void OnStateExit()
    {
    }
    public override void OnStateBreathe()
    {
    }
    public override void SetParam()
    {
        videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
        videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
    }
}
/// <summary>
/// While brightness is open, the rest of the info bar fades to half opacity and moves to z = 20
/// over 0.5 s. On exit it returns to full opacity and z = 0.
/// </summary>
public class BrightnessSelectInfobarState : BaseSelectInfobarState
{
    /// <summary>
    /// Cached in SetParam from the info bar's canvas groups; OnStateEnter and OnStateExit use them
    /// directly.
    /// </summary>
    RectTransform infobarBGRect;
    RectTransform recommandRect;
    RectTransform recenterRect;
    RectTransform shwoInfobarRect;
    /// <summary>
    /// One WaitForSeconds instance is reused by every run of BrightnessSelectDelay.
    /// </summary>
    WaitForSeconds waitOneSecond = new WaitForSeconds(1);

    public BrightnessSelectInfobarState() : base()
    {

    }
    public override void OnStateEnter()
    {
        ExtentionMethod.EMSetActive(videoInfobarPanel.BrightnessContainer, true);
        ExtentionMethod.EMSetActive(videoInfobarPanel.showBrightnessBtn.gameObject, false);

        videoInfobarPanel.InfobarBG.DOFade(0.5f, 0.5f);
        videoInfobarPanel.PanoRecommandContainerCanvasGroup.DOFade(0.5f, 0.5f);
        videoInfobarPanel.RecenterCanvasGroup.DOFade(0.5f, 0.5f);
        videoInfobarPanel.ShowInfobarCanvasGroup.DOFade(0.5f, 0.5f);

        // Only z changes; x and y are read from the current anchored position so the layout is
        // kept.
        infobarBGRect.DOAnchorPos3D(new Vector3(infobarBGRect.anchoredPosition.x, infobarBGRect.anchoredPosition.y, 20), 0.5f);
        recommandRect.DOAnchorPos3D(new Vector3(recommandRect.anchoredPosition.x, recommandRect.anchoredPosition.y, 20), 0.5f);
        recenterRect.DOAnchorPos3D(new Vector3(recenterRect.anchoredPosition.x, recenterRect.anchoredPosition.y, 20), 0.5f);
        shwoInfobarRect.DOAnchorPos3D(new Vector3(shwoInfobarRect.anchoredPosition.x, shwoInfobarRect.anchoredPosition.y, 20), 0.5f);

        // The background stops taking clicks while the brightness container is open; OnStateExit
        // turns this back on.
        videoInfobarPanel.InfobarBG.blocksRaycasts = false;

        // Sends the stored brightness to VELTATIAManager as text when the selector opens.
        SingletonManager<VELTATIAManager>.Instance.SendBrightness(SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.GetBrightness().ToString());
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(BrightnessSelectDelay());
    }
    public override void OnStateExit()
    {
        ExtentionMethod.EMSetActive(videoInfobarPanel.BrightnessContainer, false);
        ExtentionMethod.EMSetActive(videoInfobarPanel.showBrightnessBtn.gameObject, true);

        videoInfobarPanel.InfobarBG.DOFade(1, 0.5f);
        videoInfobarPanel.PanoRecommandContainerCanvasGroup.DOFade(1, 0.5f);
        videoInfobarPanel.RecenterCanvasGroup.DOFade(1, 0.5f);
        videoInfobarPanel.ShowInfobarCanvasGroup.DOFade(1, 0.5f);

        infobarBGRect.DOAnchorPos3D(new Vector3(infobarBGRect.anchoredPosition.x, infobarBGRect.anchoredPosition.y, 0), 0.5f);
        recommandRect.DOAnchorPos3D(new Vector3(recommandRect.anchoredPosition.x, recommandRect.anchoredPosition.y, 0), 0.5f);
        recenterRect.DOAnchorPos3D(new Vector3(recenterRect.anchoredPosition.x, recenterRect.anchoredPosition.y, 0), 0.5f);
        shwoInfobarRect.DOAnchorPos3D(new Vector3(shwoInfobarRect.anchoredPosition.x, shwoInfobarRect.anchoredPosition.y, 0), 0.5f);
        videoInfobarPanel.InfobarBG.blocksRaycasts = true;

        // Exit starts the same one-second lock as enter, so the toggle buttons can't be clicked
        // right after closing either.
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(BrightnessSelectDelay());
    }
    public override void OnStateBreathe()
    {
    }
    public override void SetParam()
    {
        base.SetParam();

        infobarBGRect = videoInfobarPanel.InfobarBG.GetComponent<RectTransform>();
        recommandRect = videoInfobarPanel.PanoRecommandContainerCanvasGroup.GetComponent<RectTransform>();
        recenterRect = videoInfobarPanel.RecenterCanvasGroup.GetComponent<RectTransform>();
        shwoInfobarRect = videoInfobarPanel.ShowInfobarCanvasGroup.GetComponent<RectTransform>();

    }
    /// <summary>
    /// Turns off raycasts on both brightness buttons, waits one second and turns them back on.
    /// Because the coroutine runs on LCCoroutineManager, it keeps running whatever state is active.
    /// </summary>
    IEnumerator BrightnessSelectDelay()
    {
        videoInfobarPanel.showBrightnessBtn.GetComponent<Image>().raycastTarget = false;
        videoInfobarPanel.hideBrightnessBtn.GetComponent<Image>().raycastTarget = false;
        yield return waitOneSecond;

        videoInfobarPanel.showBrightnessBtn.GetComponent<Image>().raycastTarget = true;
        videoInfobarPanel.hideBrightnessBtn.GetComponent<Image>().raycastTarget = true;
    }
}
/// <summary>
/// Moves modeContainer onto the video panel's main canvas while mode selection is open, and puts it
/// back under modeRect on exit.
/// </summary>
public class ModeSelectInfobarState : BaseSelectInfobarState
{

    public ModeSelectInfobarState() : base()
    {
    }
    public override void OnStateEnter()
    {
        ExtentionMethod.EMSetActive(videoInfobarPanel.panoBtnTrigger.gameObject, false);
        ExtentionMethod.EMSetActive(videoInfobarPanel.modeRect.gameObject, true);
        // SetParent with one argument keeps the world pose, so the container stays where it was
        // while its parent changes.
        videoInfobarPanel.modeContainer.transform.SetParent(videoPanel.mainCanvas);
    }
    public override void OnStateExit()
    {
        ExtentionMethod.EMSetActive(videoInfobarPanel.panoBtnTrigger.gameObject, true);
        ExtentionMethod.EMSetActive(videoInfobarPanel.modeRect.gameObject, false);
        // After re-parenting with the world pose kept, the local values differ. The lines below
        // reset them to anchored position (340, 640, 0), 30° yaw and unit scale.
        videoInfobarPanel.modeContainer.transform.SetParent(videoInfobarPanel.modeRect.transform);
        videoInfobarPanel.modeContainer.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(340, 640, 0);
        videoInfobarPanel.modeContainer.transform.localRotation = Quaternion.Euler(0, 30, 0);
        videoInfobarPanel.modeContainer.transform.localScale = new Vector3(1, 1, 1);
    }
    public override void OnStateBreathe()
    {
    }
    public override void SetParam()
    {
        base.SetParam();
    }
}
/// <summary>
/// Does nothing beyond loading the panel references in SetParam.
/// </summary>
public class NormalSelectState : BaseSelectInfobarState
{
    public NormalSelectState() : base()
    {
    }
    public override void OnStateEnter()
    {
    }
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
/// <summary>
/// Shows the quality container, swaps the show button for the hide button and marks the hide button
/// selected; exit reverses each step.
/// </summary>
public class QualitySelectInfobarState : BaseSelectInfobarState
{

    WaitForSeconds waitOneSecond = new WaitForSeconds(1);
    public QualitySelectInfobarState() : base()
    {
    }
    public override void OnStateEnter()
    {
        ExtentionMethod.EMSetActive(videoInfobarPanel.QualityContainer, true);
        ExtentionMethod.EMSetActive(videoInfobarPanel.showQualityBtn.gameObject, false);
        ExtentionMethod.EMSetActive(videoInfobarPanel.hideQualityBtn.gameObject, true);
        videoInfobarPanel.hideQualityBtn.GetComponent<ImmersionButton>().Select = true;
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(QualitySelectDelay());
    }
    public override void OnStateExit()
    {
        ExtentionMethod.EMSetActive(videoInfobarPanel.QualityContainer, false);
        // Select is cleared before the hide button is deactivated, so it is not still marked
        // selected the next time it is shown.
        videoInfobarPanel.hideQualityBtn.GetComponent<ImmersionButton>().Select = false;
        ExtentionMethod.EMSetActive(videoInfobarPanel.showQualityBtn.gameObject, true);
        ExtentionMethod.EMSetActive(videoInfobarPanel.hideQualityBtn.gameObject, false);
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(QualitySelectDelay());
    }
    public override void OnStateBreathe()
    {
    }
    public override void SetParam()
    {
        base.SetParam();
    }
    /// <summary>
    /// Same one-second click lock as BrightnessSelectDelay, applied to the show and hide quality
    /// buttons.
    /// </summary>
    IEnumerator QualitySelectDelay()
    {
        videoInfobarPanel.showQualityBtn.GetComponent<Image>().raycastTarget = false;
        videoInfobarPanel.hideQualityBtn.GetComponent<Image>().raycastTarget = false;
        yield return waitOneSecond;
        videoInfobarPanel.showQualityBtn.GetComponent<Image>().raycastTarget = true;
        videoInfobarPanel.hideQualityBtn.GetComponent<Image>().raycastTarget = true;
    }
}
