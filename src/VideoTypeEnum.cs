/// <summary>
/// The kind of film being played: panoramic, 3D, 3D with a locked screen, or 180 degrees.
/// </summary>
public enum VideoTypeEnum
{
    None,
    Pano,
    ThreeD,
    LockedThreeD,
    HundredEighty
}
