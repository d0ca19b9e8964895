/// <summary>
/// Catalogue request kinds of the main page menu. Dispatched boxed and read back as (int), so
/// int-backed.
/// </summary>
public enum VideoRequestEnum
{
    UserVideo,
    ThreeDVideo,
    PanoVideo
}
