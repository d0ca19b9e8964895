/*
 * Right-left 3D play mode: crops each half of the texture onto the plain left and right images and
 * sizes them from the chosen ratio and scale. The 3D recommendation container, 3D trigger, pano
 * trigger and mode row are then fitted around the left image. SetPlayMode also updates the mode
 * label and buttons and, when the current video's id equals the literal checked there, stores mode
 * value 0 in the data environment.
 */
using UnityEngine;

public class ThreeD_RL : BaseVideoPlayMode, ISetPlayMode, ISetSize
{

    public override void SetPanelParam()
    {
        base.SetPanelParam();
    }

    public override void SetSize(IRatio ratio, IScale scale)
    {
        // Size is ratio times scale on each axis, e.g. Ratio_43 with Scale_Large gives 960x1.5 by
        // 720x1.5 = 1440x1080.
        videoPanel.leftVideoImgRectTransform.EMSetSizeDelta(new Vector2(ratio.Ratio.x * scale.Scale, ratio.Ratio.y * scale.Scale));
        videoPanel.rightVideoImgRectTransform.EMSetSizeDelta(new Vector2(ratio.Ratio.x * scale.Scale, ratio.Ratio.y * scale.Scale));
        // Read back from the left image, so if it holds 1440x1080 the container becomes 1840x1080,
        // the pano trigger sits at y = -590 and the mode row at y = -540.
        videoInfobarPanel.threeDRecommandContainer.GetComponent<RectTransform>().EMSetSizeDelta(new Vector2(videoPanel.leftVideoImgRectTransform.sizeDelta.x + 400, videoPanel.leftVideoImgRectTransform.sizeDelta.y));
        videoInfobarPanel.threeDBtnTrigger.GetComponent<RectTransform>().EMSetSizeDelta(new Vector2(videoPanel.leftVideoImgRectTransform.sizeDelta.x, videoPanel.leftVideoImgRectTransform.sizeDelta.y));
        videoInfobarPanel.panoBtnTrigger.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -videoPanel.leftVideoImgRectTransform.sizeDelta.y / 2 - 50);
        videoInfobarPanel.modeRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -videoPanel.leftVideoImgRectTransform.sizeDelta.y / 2);
    }

    public override void SetPlayMode()
    {
        videoPanel.setAllRendererDisable();
        // Rects are (x, y, width, height) in texture space: the left image shows the right half
        // and the right image the left half.
        videoPanel.leftVideoImg.uvRect = new Rect(0.5f, 0, 0.5f, 1);
        videoPanel.rightVideoImg.uvRect = new Rect(0, 0, 0.5f, 1);
        videoPanel.leftVideoImg.enabled = true;
        videoPanel.rightVideoImg.enabled = true;

        videoInfobarPanel.currentModeText.text = "3D右左";
        videoInfobarPanel.ThreeDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.ThreeDUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.ThreeDLRMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.HalfLRMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoUDMode.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.PanoLRMode.GetComponent<ImmersionButton>().Enable = true;
        // Null check comes first; stores 0, while ThreeD_Ori and ThreeD_UD store 1.
        if (videoInfobarPanel.currentVideo != null && videoInfobarPanel.currentVideo.id == "本地")
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.putPlayModeSP(0);
        }

    }
}
