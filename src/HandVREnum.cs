/// <summary>
/// Hand (portrait touch) mode, VR mode, or neither.
/// </summary>
public enum HandVREnum
{
    None,
    Hand,
    VR,
    HandNone
}
