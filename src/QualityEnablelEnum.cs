/// <summary>
/// Whether the quality choice is available.
/// </summary>
public enum QualityEnablelEnum
{
    None,
    Enable,
    Disable
}
