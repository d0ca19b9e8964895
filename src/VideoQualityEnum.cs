/// <summary>
/// Playback quality.
/// </summary>
public enum VideoQualityEnum
{
    None,
    High,
    Original
}
