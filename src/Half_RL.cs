/*
 * Right-left 180° play mode: SetSize resets the pano trigger and mode rect to anchored (0, 0), and
 * SetPlayMode disables all renderers, enables both half renderers mirrored, sets _isRight on the
 * left material and _isLeft on the right one, enables all nine mode buttons and, when the current
 * video's id is 本地, stores play mode value 7.
 */
using UnityEngine;
using DG.Tweening;

public class Half_RL : BaseVideoPlayMode, ISetPlayMode, ISetSize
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

        // These flags mirror Half_LR's: the left renderer takes _isRight and the right renderer
        // takes _isLeft, with up and down cleared on both.
        videoPanel.leftHalfRender.material.SetInt("_isLeft", 0);
        videoPanel.leftHalfRender.material.SetInt("_isRight", 1);
        videoPanel.leftHalfRender.material.SetInt("_isUp", 0);
        videoPanel.leftHalfRender.material.SetInt("_isDown", 0);

        videoPanel.rightHalfRender.material.SetInt("_isLeft", 1);
        videoPanel.rightHalfRender.material.SetInt("_isRight", 0);
        videoPanel.rightHalfRender.material.SetInt("_isUp", 0);
        videoPanel.rightHalfRender.material.SetInt("_isDown", 0);

        videoInfobarPanel.currentModeText.text = "180°右左";
        videoInfobarPanel.ThreeDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.ThreeDUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.ThreeDLRMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfUDMode.GetComponent<ImmersionButton>().Enable = true;
        // HalfLRMode stays enabled here, whereas Half_LR turns it off.
        videoInfobarPanel.HalfLRMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoLRMode.GetComponent<ImmersionButton>().Enable = true;
        // A null currentVideo or a different id skips the save; the value 7 matches Half_LR.
        if (videoInfobarPanel.currentVideo != null && videoInfobarPanel.currentVideo.id == "本地")
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.putPlayModeSP(7);
        }
    }
}
