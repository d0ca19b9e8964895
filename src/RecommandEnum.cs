/// <summary>
/// What the end-of-video recommendation area shows.
/// </summary>
public enum RecommandEnum
{
    None,
    No,
    Both,
    Introduce,
    Video
}
