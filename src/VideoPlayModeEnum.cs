/// <summary>
/// How the picture is laid out in the source: 2D, 3D side-by-side or over-under, panoramic, half-
/// sphere (180) and cube (Youtube) layouts.
/// </summary>
public enum VideoPlayModeEnum
{
    None,
    _2D,
    _Original,
    _3DLeftRight,
    _3DRightLeft,
    _3DUpDown,
    _3DDownUp,
    _PanoOriginal,
    _PanoLeftRight,
    _PanoRightLeft,
    _PanoUpDown,
    _PanoDownUp,
    _Half2D,
    _HalfLeftRight,
    _HalfRightLeft,
    _HalfUpDown,
    _HalfDownUp,
    _Youtube2D,
    _YoutubeLeftRight,
    _YoutubeUpDown
}
