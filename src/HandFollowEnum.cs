/// <summary>
/// Hand mode: whether the anchor is followed.
/// </summary>
public enum HandFollowEnum
{
    None,
    Followed,
    NotFollow
}
