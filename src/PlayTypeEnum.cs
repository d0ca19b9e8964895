/// <summary>
/// Playing in hand mode or VR mode.
/// </summary>
public enum PlayTypeEnum
{
    None,
    Hand,
    VR
}
