/// <summary>
/// Whether the barrage (bullet comments) is shown.
/// </summary>
public enum VideoBarrageEnum
{
    None,
    Show,
    Hide
}
