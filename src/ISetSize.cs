/// <summary>
/// A play mode that sizes the screen from a ratio and a scale.
/// </summary>
public interface ISetSize
{
    void SetSize(IRatio ratio, IScale scale);
}
