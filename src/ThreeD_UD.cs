/*
 * Up-down 3D play mode: crops the lower and upper halves of the texture onto the plain left and
 * right images and sizes them from the chosen ratio and scale. The 3D recommendation container, 3D
 * trigger, pano trigger and mode row are then fitted around the left image. SetPlayMode also
 * updates the mode label and buttons and, when the current video's id equals the literal checked
 * there, stores mode value 1 in the data environment.
 */
using UnityEngine;

public class ThreeD_UD : BaseVideoPlayMode, ISetPlayMode, ISetSize
{

    public override void SetPanelParam()
    {
        base.SetPanelParam();
    }

    public override void SetSize(IRatio ratio, IScale scale)
    {
        // Size is ratio times scale on each axis, e.g. Ratio_1610 with Scale_Cinema gives 960x1.7
        // by 600x1.7 = 1632x1020.
        videoPanel.leftVideoImgRectTransform.EMSetSizeDelta(new Vector2(ratio.Ratio.x * scale.Scale, ratio.Ratio.y * scale.Scale));
        videoPanel.rightVideoImgRectTransform.EMSetSizeDelta(new Vector2(ratio.Ratio.x * scale.Scale, ratio.Ratio.y * scale.Scale));
        // Read back from the left image, so if it holds 1632x1020 the container becomes 2032x1020,
        // the pano trigger sits at y = -560 and the mode row at y = -510.
        videoInfobarPanel.threeDRecommandContainer.GetComponent<RectTransform>().EMSetSizeDelta(new Vector2(videoPanel.leftVideoImgRectTransform.sizeDelta.x + 400, videoPanel.leftVideoImgRectTransform.sizeDelta.y));
        videoInfobarPanel.threeDBtnTrigger.GetComponent<RectTransform>().EMSetSizeDelta(new Vector2(videoPanel.leftVideoImgRectTransform.sizeDelta.x, videoPanel.leftVideoImgRectTransform.sizeDelta.y));
        videoInfobarPanel.panoBtnTrigger.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -videoPanel.leftVideoImgRectTransform.sizeDelta.y / 2 - 50);
        videoInfobarPanel.modeRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -videoPanel.leftVideoImgRectTransform.sizeDelta.y / 2);
    }

    public override void SetPlayMode()
    {
        videoPanel.setAllRendererDisable();
        // With Unity's UV origin at the bottom-left, the left image shows the lower half and the
        // right image the upper half.
        videoPanel.leftVideoImg.uvRect = new Rect(0, 0, 1, 0.5f);
        videoPanel.rightVideoImg.uvRect = new Rect(0, 0.5f, 1, 0.5f);
        videoPanel.leftVideoImg.enabled = true;
        videoPanel.rightVideoImg.enabled = true;

        videoInfobarPanel.currentModeText.text = "3D上下";
        videoInfobarPanel.ThreeDMode.GetComponent<ImmersionButton>().Enable = true;
        // Only the up-down button has Enable off.
        videoInfobarPanel.ThreeDUDMode.GetComponent<ImmersionButton>().Enable = false;
        videoInfobarPanel.ThreeDLRMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfLRMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoLRMode.GetComponent<ImmersionButton>().Enable = true;

        // Null check comes first; stores 1, the same value ThreeD_Ori stores.
        if (videoInfobarPanel.currentVideo != null && videoInfobarPanel.currentVideo.id == "本地")
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.putPlayModeSP(1);
        }

    }
}
