/*
 * 180° play mode in the 下上 layout: SetSize resets the pano trigger and mode rect to anchored (0,
 * 0), and SetPlayMode disables all renderers, enables both half renderers mirrored, sets one
 * vertical direction flag on each, enables all nine mode buttons and, when the current video's id
 * is 本地, stores play mode value 6.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 180度下上模式
/// </summary>
public class Half_DU : BaseVideoPlayMode, ISetPlayMode, ISetSize
{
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
        videoPanel.setAllRendererDisable();
        videoPanel.leftHalfRender.enabled = true;
        videoPanel.rightHalfRender.enabled = true;
        videoPanel.leftHalfRender.material.SetInt("_isMirror", 1);
        videoPanel.rightHalfRender.material.SetInt("_isMirror", 1);

        // Both horizontal flags are cleared on each material, so only the vertical flag set below
        // is 1.
        videoPanel.leftHalfRender.material.SetInt("_isLeft", 0);
        videoPanel.leftHalfRender.material.SetInt("_isRight", 0);
        // The left renderer gets _isDown and the right gets _isUp; the other flags are cleared.
        videoPanel.leftHalfRender.material.SetInt("_isUp", 0);
        videoPanel.leftHalfRender.material.SetInt("_isDown", 1);

        videoPanel.rightHalfRender.material.SetInt("_isLeft", 0);
        videoPanel.rightHalfRender.material.SetInt("_isRight", 0);
        videoPanel.rightHalfRender.material.SetInt("_isUp", 1);
        videoPanel.rightHalfRender.material.SetInt("_isDown", 0);

        videoInfobarPanel.currentModeText.text = "180°下上";
        // Half_2D turns off HalfMode, but this mode leaves every button enabled.
        videoInfobarPanel.ThreeDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.ThreeDUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.ThreeDLRMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfLRMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoLRMode.GetComponent<ImmersionButton>().Enable = true;
        // A null currentVideo or any id other than 本地 skips the save; the value 6 matches Half_2D,
        // while Half_LR and Half_RL write 7.
        if (videoInfobarPanel.currentVideo != null && videoInfobarPanel.currentVideo.id == "本地")
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.putPlayModeSP(6);
        }
    }

}
