/*
 * Large scale with factor 1.5: Change lets the video-type strategy move the down button, sets the
 * recommendation items to 1.5 and highlights the large control.
 */
using UnityEngine;

public class Scale_Large:BaseScale,IScale
{

    /// <summary>
    /// Read through IScale by SetSize, so a 960x540 ratio becomes 1440x810.
    /// </summary>
    public new float Scale { get { return 1.5f; } }

    public override void DownButtonChange()
    {
        currentScaleDownButtonMove.DownButtonMoveByScale(this);
        // Here the recommendation scale equals the screen factor; both objects get the same
        // uniform value.
        videoInfobarPanel.recommandContainer.introduceItem.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        videoInfobarPanel.recommandContainer.recommandContainer.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
    }


    public override void ThreeDDownButtonChange()
    {
    }

    public override void PanoDownButtonChange()
    {
    }

    public override void ChangeOperationSprite()
    {
        // Opaque bold white marks the large label; the other three use white at alpha 0x99.
        videoInfobarPanel.imaxText.text = "<color=#FFFFFF99>IMAX</color>";
        videoInfobarPanel.cinemaText.text = "<color=#FFFFFF99>影院</color>";
        videoInfobarPanel.largeText.text = "<color=#FFFFFFFF><b>大屏</b></color>";
        videoInfobarPanel.standardText.text = "<color=#FFFFFF99>标准</color>";

        // Only the active large button has Enable off.
        videoInfobarPanel.imaxScaleBtn.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.cinemaScaleBtn.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.largeScaleBtn.GetComponent<ImmersionButton>().Enable = false;
        videoInfobarPanel.standardScaleBtn.GetComponent<ImmersionButton>().Enable = true;
    }


}
