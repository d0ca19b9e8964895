/// <summary>
/// Hand mode: normal, or writing a barrage line.
/// </summary>
public enum HandWriteBarrageEnum
{
    None,
    Normal,
    Write
}
