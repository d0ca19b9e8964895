/// <summary>
/// Brightness button state.
/// </summary>
public enum BrightnessChangeEnum
{
    None,
    Normal,
    Up,
    Down
}
