/*
 * 4:3 ratio: gives SetSize a 960x720 base size and, on Change, highlights the 4:3 label and
 * button.
 */
using UnityEngine;

public class Ratio_43 : BaseRatio, IRatio
{

    public new Vector2 Ratio { get { return new Vector2(960, 720); } }

    public override void ChangeOperationSprite()
    {
        // Opaque bold white marks the active choice; the other labels use white at alpha 0x99.
        videoInfobarPanel.ratio169Text.text = "<color=#FFFFFF99>16:9</color>";
        videoInfobarPanel.ratio43Text.text = "<color=#FFFFFFFF><b>4:3</b></color>";
        videoInfobarPanel.ratioOriginalText.text = "<color=#FFFFFF99>默认</color>";



        // Enable is off only on the active 4:3 button, on for the other two.
        videoInfobarPanel.ratio169Btn.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.ratio43Btn.GetComponent<ImmersionButton>().Enable = false;
        videoInfobarPanel.ratioOriginalBtn.GetComponent<ImmersionButton>().Enable = true;
    }
}
