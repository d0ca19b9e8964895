/*
 * 16:9 ratio: gives SetSize a 960x540 base size and, on Change, highlights the 16:9 label and
 * button.
 */
using UnityEngine;

public class Ratio_169 : BaseRatio, IRatio
{

    public new Vector2 Ratio { get {return new Vector2(960, 540); } }

    public override void ChangeOperationSprite()
    {
        // Opaque bold white marks the active choice; the other labels use white at alpha 0x99.
        videoInfobarPanel.ratio169Text.text = "<color=#FFFFFFFF><b>16:9</b></color>";
        videoInfobarPanel.ratio43Text.text = "<color=#FFFFFF99>4:3</color>";
        videoInfobarPanel.ratioOriginalText.text = "<color=#FFFFFF99>默认</color>";


        // Enable is off only on the active ratio's button, on for the other two.
        videoInfobarPanel.ratio169Btn.GetComponent<ImmersionButton>().Enable = false;
        videoInfobarPanel.ratio43Btn.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.ratioOriginalBtn.GetComponent<ImmersionButton>().Enable = true;
    }
}
