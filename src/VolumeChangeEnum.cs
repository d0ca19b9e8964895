/// <summary>
/// Volume button state.
/// </summary>
public enum VolumeChangeEnum
{
    None,
    Normal,
    Up,
    Down
}
