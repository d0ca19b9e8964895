/// <summary>
/// Screen size. Standard to iMax are 0 to 3, the values the host stores as the screen scale
/// (getScreenScale); None is outside that range.
/// </summary>
public enum VideoScaleEnum
{
    None = -1,
    Standard = 0,
    Large = 1,
    Cinema = 2,
    iMax = 3
}
