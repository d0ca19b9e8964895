/*
 * Cinema scale with factor 1.7: Change lets the video-type strategy move the down button, sets the
 * recommendation items to 1.6 and highlights the cinema control.
 */
using UnityEngine;

public class Scale_Cinema:BaseScale,IScale
{

    /// <summary>
    /// Read through IScale by SetSize, so a 960x540 ratio becomes 1632x918.
    /// </summary>
    public new float Scale { get { return 1.7f; } }

    public override void DownButtonChange()
    {
        currentScaleDownButtonMove.DownButtonMoveByScale(this);

        // Recommendation scale is 1.6, not the 1.7 screen factor; both objects get the same
        // uniform value.
        videoInfobarPanel.recommandContainer.introduceItem.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
        videoInfobarPanel.recommandContainer.recommandContainer.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
    }


    public override void ThreeDDownButtonChange()
    {
    }

    public override void PanoDownButtonChange()
    {
    }


    public override void ChangeOperationSprite()
    {
        // Opaque bold white marks the cinema label; the other three use white at alpha 0x99.
        videoInfobarPanel.imaxText.text = "<color=#FFFFFF99>IMAX</color>";
        videoInfobarPanel.cinemaText.text = "<color=#FFFFFFFF><b>影院</b></color>";
        videoInfobarPanel.largeText.text = "<color=#FFFFFF99>大屏</color>";
        videoInfobarPanel.standardText.text = "<color=#FFFFFF99>标准</color>";

        // Only the active cinema button has Enable off.
        videoInfobarPanel.imaxScaleBtn.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.cinemaScaleBtn.GetComponent<ImmersionButton>().Enable = false;
        videoInfobarPanel.largeScaleBtn.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.standardScaleBtn.GetComponent<ImmersionButton>().Enable = true;
    }


}
