/// <summary>
/// Which info bar layout is used: panoramic or 3D.
/// </summary>
public enum VideoTypeInfobarEnum
{
    None,
    Pano,
    ThreeD
}
