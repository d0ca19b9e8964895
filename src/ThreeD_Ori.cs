/*
 * Original-frame play mode: shows the whole texture on the scale-left and scale-right images and
 * sizes them from the chosen ratio and scale. The 3D recommendation container, 3D trigger, pano
 * trigger and mode row are then fitted around the left image. SetPlayMode also updates the mode
 * label and buttons and, when the current video's id equals the literal checked there, stores mode
 * value 1 in the data environment.
 */
using UnityEngine;

public class ThreeD_Ori : BaseVideoPlayMode, ISetPlayMode,ISetSize
{

    public override void SetPanelParam()
    {
        base.SetPanelParam();
    }

    /// <summary>
    /// Size is ratio times scale on each axis, e.g. Ratio_169 with Scale_Standard gives 960x1.3 by
    /// 540x1.3 = 1248x702; each Ratio read goes through IRatio, so Ratio_None logs on every read.
    /// </summary>
    public override void SetSize(IRatio ratio, IScale scale)
    {
        videoPanel.scaleLeftVideoImgRectTransform.EMSetSizeDelta(new Vector2(ratio.Ratio.x * scale.Scale, ratio.Ratio.y * scale.Scale));
        videoPanel.scaleRightVideoImgRectTransform.EMSetSizeDelta(new Vector2(ratio.Ratio.x * scale.Scale, ratio.Ratio.y * scale.Scale));
        // Later sizes are read back from the left image, so if it holds 1248x702 the container
        // becomes 1648x702, the trigger 1248x702, the pano trigger sits at y = -401 and the mode
        // row at y = -351.
        videoInfobarPanel.threeDRecommandContainer.GetComponent<RectTransform>().EMSetSizeDelta(new Vector2(videoPanel.scaleLeftVideoImgRectTransform.sizeDelta.x + 400, videoPanel.scaleLeftVideoImgRectTransform.sizeDelta.y));
        videoInfobarPanel.threeDBtnTrigger.GetComponent<RectTransform>().EMSetSizeDelta(new Vector2(videoPanel.scaleLeftVideoImgRectTransform.sizeDelta.x, videoPanel.scaleLeftVideoImgRectTransform.sizeDelta.y));
        videoInfobarPanel.panoBtnTrigger.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -videoPanel.scaleLeftVideoImgRectTransform.sizeDelta.y / 2 - 50);
        videoInfobarPanel.modeRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -videoPanel.scaleLeftVideoImgRectTransform.sizeDelta.y / 2);
    }

    public override void SetPlayMode()
    {
        // Only the scale images are switched on below; the plain left and right images get full
        // UVs but are not enabled here.
        videoPanel.setAllRendererDisable();
        videoPanel.leftVideoImg.uvRect = new Rect(0, 0, 1, 1);
        videoPanel.rightVideoImg.uvRect = new Rect(0, 0, 1, 1);

        videoPanel.scaleLeftVideoImg.uvRect = new Rect(0, 0, 1, 1);
        videoPanel.scaleRightVideoImg.uvRect = new Rect(0, 0, 1, 1);

        videoPanel.scaleLeftVideoImg.enabled = true;
        videoPanel.scaleRightVideoImg.enabled = true;

        videoInfobarPanel.currentModeText.text = "原片";
        // The original-mode button is the only one with Enable off.
        videoInfobarPanel.ThreeDMode.GetComponent<ImmersionButton>().Enable = false;
        videoInfobarPanel.ThreeDUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.ThreeDLRMode.GetComponent<ImmersionButton>().Enable = true;

        videoInfobarPanel.HalfMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfLRMode.GetComponent<ImmersionButton>().Enable = true;

        videoInfobarPanel.PanoMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoLRMode.GetComponent<ImmersionButton>().Enable = true;

        // Null check comes first, so a missing current video skips the store instead of throwing.
        if(videoInfobarPanel.currentVideo!=null&&videoInfobarPanel.currentVideo.id=="本地")
        {
           SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.putPlayModeSP(1);
        }

    }
}
