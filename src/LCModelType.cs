/// <summary>
/// Keys of the livecast models held by LCModelManager.
/// </summary>
public enum LCModelType
{
    Anchor,
    User,
    Rank,
    Gift,
    Comment
}
