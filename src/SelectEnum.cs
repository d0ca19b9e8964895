/// <summary>
/// Which settings menu of the info bar is open.
/// </summary>
public enum SelectEnum
{
    None,
    Normal,
    Mode,
    Volume,
    Brightness,
    Quality,
    Ratio,
    Scale
}
