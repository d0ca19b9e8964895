/// <summary>
/// An input method that moves things every frame.
/// </summary>
public interface IInteractiveMove
{
    void InteractiveMove();
}
