/*
 * Standard scale with factor 1.3: Change lets the video-type strategy move the down button, sets
 * the recommendation items to 1.4 and highlights the standard control.
 */
using UnityEngine;

public class Scale_Standard:BaseScale,IScale
{
    /// <summary>
    /// Read through IScale by SetSize, so a 960x540 ratio becomes 1248x702.
    /// </summary>
    public new float Scale { get { return 1.3f; } }

    public override void DownButtonChange()
    {
        currentScaleDownButtonMove.DownButtonMoveByScale(this);
        // Recommendation scale is 1.4, above the 1.3 screen factor; both objects get the same
        // uniform value.
        videoInfobarPanel.recommandContainer.introduceItem.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f); 
        videoInfobarPanel.recommandContainer.recommandContainer.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
    }




    public override void ThreeDDownButtonChange()
    {
    }

    public override void PanoDownButtonChange()
    {
    }


    public override void ChangeOperationSprite()
    {
        // Opaque bold white marks the standard label; the other three use white at alpha 0x99.
        videoInfobarPanel.imaxText.text = "<color=#FFFFFF99>IMAX</color>";
        videoInfobarPanel.cinemaText.text = "<color=#FFFFFF99>影院</color>";
        videoInfobarPanel.largeText.text = "<color=#FFFFFF99>大屏</color>";
        videoInfobarPanel.standardText.text = "<color=#FFFFFFFF><b>标准</b></color>";

        // Only the active standard button has Enable off.
        videoInfobarPanel.imaxScaleBtn.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.cinemaScaleBtn.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.largeScaleBtn.GetComponent<ImmersionButton>().Enable = true;
        videoInfobarPanel.standardScaleBtn.GetComponent<ImmersionButton>().Enable = false;
    }

}
