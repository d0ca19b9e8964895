/// <summary>
/// Play type whose overrides forward to the empty base hooks, so they do nothing.
/// </summary>
class VRPlayType : BasePlayType
{
    public override void SetParam()
    {
        base.SetParam();
    }

    public override void PlayTypeBreathe()
    {
        base.PlayTypeBreathe();
    }

    public override void ChangePlayType()
    {
        base.ChangePlayType();
    }
}
