/// <summary>
/// Hand mode quality menu: closed (a quality selected) or open.
/// </summary>
public enum HandQualityEnum
{
    None,
    Selected,
    Selecting
}
