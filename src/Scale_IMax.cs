/*
 * IMAX scale with factor 1.9: Change lets the video-type strategy move the down button, sets the
 * recommendation items to 1.7 and highlights the IMAX control.
 */
using UnityEngine;

public class Scale_IMax:BaseScale,IScale
{

    /// <summary>
    /// Read through IScale by SetSize, so a 960x540 ratio becomes 1824x1026.
    /// </summary>
    public new float Scale { get { return 1.9f; } }

    public override void DownButtonChange()
    {
        currentScaleDownButtonMove.DownButtonMoveByScale(this);
        // Recommendation scale is 1.7, not the 1.9 screen factor; both objects get the same
        // uniform value.
        videoInfobarPanel.recommandContainer.introduceItem.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
        videoInfobarPanel.recommandContainer.recommandContainer.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
    }


    public override void ThreeDDownButtonChange()
    {
    }

    public override void PanoDownButtonChange()
    {
    }

    public override void ChangeOperationSprite()
    {
        // Opaque bold white marks the IMAX label; the other three use white at alpha 0x99.
        videoInfobarPanel.imaxText.text = "<color=#FFFFFFFF><b>IMAX</b></color>";
        videoInfobarPanel.cinemaText.text = "<color=#FFFFFF99>影院</color>";
        videoInfobarPanel.largeText.text = "<color=#FFFFFF99>大屏</color>";
        videoInfobarPanel.standardText.text = "<color=#FFFFFF99>标准</color>";

        // Only the active IMAX button has Enable off.
        videoInfobarPanel.imaxScaleBtn.GetComponent<ImmersionButton>().Enable = false;
        videoInfobarPanel.cinemaScaleBtn.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.largeScaleBtn.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.standardScaleBtn.GetComponent<ImmersionButton>().Enable = true;
    }


}
