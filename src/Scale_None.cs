/*
 * Scale for no selection: every hook and every Scale read logs an error, and DownButtonChange
 * skips the video-type strategy, so Change only produces two error logs.
 */
using UnityEngine;

class Scale_None : BaseScale, IScale
{

    /// <summary>
    /// A factor of 0 makes SetSize produce a 0x0 video.
    /// </summary>
    public new float Scale { get { Debug.LogError("Please Set Scale"); return 0; } }

    public override void DownButtonChange()
    {
        Debug.LogError("Please Set Scale");
    }


    public override void ThreeDDownButtonChange()
    {
        Debug.LogError("Please Set Scale");
    }

    public override void PanoDownButtonChange()
    {
        Debug.LogError("Please Set Scale");
    }

    public override void ChangeOperationSprite()
    {
        Debug.LogError("Please Set Scale");
    }
}
