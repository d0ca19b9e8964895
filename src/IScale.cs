/// <summary>
/// A screen scale: the factor applied to the ratio box.
/// </summary>
public interface IScale
{
    float Scale { get; }
}
