/*
 * Source strategy base whose Set, Breathe and Change each forward to an empty virtual hook for
 * subclasses to override.
 */
using UnityEngine;

class BaseVideoSource
{
    public virtual void ChangeVideoSource()
    {
    }

    public virtual void VideoSourceBreathe()
    {
    }

    public virtual void SetParam()
    {
    }

    public void Set()
    {
        SetParam();
    }

    public void Breathe()
    {
        VideoSourceBreathe();
    }

    public void Change()
    {
        ChangeVideoSource();
    }
}
