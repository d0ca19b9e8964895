/*
 * Source for no selection whose overrides only call the empty base hooks, so Set, Breathe and
 * Change do nothing.
 */
using UnityEngine;

class NoneVideoSource : BaseVideoSource
{
    public override void ChangeVideoSource()
    {
        base.ChangeVideoSource();
    }

    public override void VideoSourceBreathe()
    {
        base.VideoSourceBreathe();
    }

    public override void SetParam()
    {
        base.SetParam();
    }
}
