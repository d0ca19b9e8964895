/// <summary>
/// Aspect ratio of the screen: original, 16:9, 4:3, 16:10.
/// </summary>
public enum VideoRatioEnum
{
    None,
    Ori,
    R169,
    R43,
    R1610
}
