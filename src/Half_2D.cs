/*
 * 180° play mode using the left and right half renderers: SetSize resets the pano trigger and mode
 * rect to anchored (0, 0), and SetPlayMode disables all renderers, enables both half renderers
 * mirrored, clears all four direction flags on each, disables only the HalfMode button and, for a
 * local video, stores play mode value 6.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 180度2d模式
/// </summary>
public class Half_2D : BaseVideoPlayMode, ISetPlayMode, ISetSize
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

        // Half_DU, Half_LR and Half_RL each raise one direction flag per renderer, but this mode
        // leaves every flag at 0 on both materials.
        videoPanel.leftHalfRender.material.SetInt("_isLeft", 0);
        videoPanel.leftHalfRender.material.SetInt("_isRight", 0);
        videoPanel.leftHalfRender.material.SetInt("_isUp", 0);
        videoPanel.leftHalfRender.material.SetInt("_isDown", 0);

        videoPanel.rightHalfRender.material.SetInt("_isLeft", 0);
        videoPanel.rightHalfRender.material.SetInt("_isRight", 0);
        videoPanel.rightHalfRender.material.SetInt("_isUp", 0);
        videoPanel.rightHalfRender.material.SetInt("_isDown", 0);
        //注意材料属性的前后关系不能颠倒
        videoInfobarPanel.currentModeText.text = "180°";
        videoInfobarPanel.ThreeDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.ThreeDUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.ThreeDLRMode.GetComponent<ImmersionButton>().Enable = true;
        // HalfMode is the single button set to false here.
        videoInfobarPanel.HalfMode.GetComponent<ImmersionButton>().Enable = false;
        videoInfobarPanel.HalfUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfLRMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoLRMode.GetComponent<ImmersionButton>().Enable = true;
        // The null check skips the save when no video is set; only a video whose id equals the
        // literal 本地 has its mode stored.
        if (videoInfobarPanel.currentVideo != null && videoInfobarPanel.currentVideo.id == "本地")
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.putPlayModeSP(6);
        }
    }
}
