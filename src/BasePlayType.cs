/// <summary>
/// Template where Set, Breathe and Change each call one virtual hook; every hook here is empty, so
/// subclasses supply the behavior.
/// </summary>
class BasePlayType
{
    public virtual void ChangePlayType()
    {

    }

    public virtual void PlayTypeBreathe()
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
        PlayTypeBreathe();
    }
    public void Change()
    {
        ChangePlayType();
    }

}
