/*
 * Play mode for the single-renderer cube layout: SetSize moves the pano trigger and mode rect back
 * to anchored (0, 0), ignoring ratio and scale, and SetPlayMode switches rendering to cube2DRender
 * alone, sets its mirror flag, labels the mode and enables every mode button.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 六面图2d模式
/// </summary>
public class Cube_2D : BaseVideoPlayMode, ISetPlayMode, ISetSize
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
        // Turning every renderer off first ensures that only the one enabled below draws.
        videoPanel.setAllRendererDisable();
        videoPanel.cube2DRender.enabled = true;
        videoPanel.cube2DRender.material.SetInt("_isMirror", 1);
        //注意材料属性的前后关系不能颠倒
        videoInfobarPanel.currentModeText.text = "六面";
        // All nine mode buttons are set enabled; none is switched off for this mode.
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
