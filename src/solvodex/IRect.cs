namespace solvodex
{
    /// <summary>
    /// A rectangle's size in whole pixels, as a texture batch tile reports it.
    /// </summary>
    public interface IRect
    {
        int width { get; }
        int height { get; }
    }
}
