/*
 * Play mode for the paired cube layout labeled 六面上下: SetSize resets the pano trigger and mode rect
 * to anchored (0, 0) without using ratio or scale, and SetPlayMode disables all renderers, enables
 * the left and right cube renderers with mirroring and enables all nine mode buttons.
 */
using UnityEngine;
using DG.Tweening;

public class Cube_UD : BaseVideoPlayMode, ISetPlayMode, ISetSize
{
    public override void SetPanelParam()
    {
        base.SetPanelParam();
    }

    /// <summary>
    /// 设置面板尺寸
    /// </summary>
    public override void SetSize(IRatio ratio, IScale scale)
    {
        videoInfobarPanel.panoBtnTrigger.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        videoInfobarPanel.modeRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// 设置模式
    /// </summary>
    public override void SetPlayMode()
    {
        // The renderer and material steps match Cube_LR exactly; only the label text written below
        // tells the two modes apart.
        videoPanel.setAllRendererDisable();
        videoPanel.cube3DLeftRender.enabled = true;
        videoPanel.cube3DRightRender.enabled = true;
        videoPanel.cube3DLeftRender.material.SetInt("_isMirror", 1);
        videoPanel.cube3DRightRender.material.SetInt("_isMirror", 1);

        videoInfobarPanel.currentModeText.text = "六面上下";
        // Every mode button is enabled, and none is excluded for this mode.
        videoInfobarPanel.ThreeDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.ThreeDUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.ThreeDLRMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfLRMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoLRMode.GetComponent<ImmersionButton>().Enable = true;
    }

}
