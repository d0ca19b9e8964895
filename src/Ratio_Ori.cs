/*
 * Keeps the video's own size: Ratio reads ScaleVideoSize from the video panel, which is null until
 * Set has run, and Change highlights the default label.
 */
using UnityEngine;

public class Ratio_Ori : BaseRatio, IRatio
{
    public Vector2 OriSize { get; set; }
    /// <summary>
    /// 获取到的当前分辨率
    /// </summary>
    public new Vector2 Ratio { get { return videoPanel.ScaleVideoSize; } }

    public override void ChangeOperationSprite()
    {
        // Opaque bold white marks the default label; 16:9 and 4:3 drop to alpha 0x99.
        videoInfobarPanel.ratio169Text.text = "<color=#FFFFFF99>16:9</color>";
        videoInfobarPanel.ratio43Text.text = "<color=#FFFFFF99>4:3</color>";
        videoInfobarPanel.ratioOriginalText.text = "<color=#FFFFFFFF><b>默认</b></color>";

        // Enable is off only on the default button, on for 16:9 and 4:3.
        videoInfobarPanel.ratio169Btn.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.ratio43Btn.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.ratioOriginalBtn.GetComponent<ImmersionButton>().Enable = false;
    }
}
