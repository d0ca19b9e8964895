/// <summary>
/// A video type; places the player canvas.
/// </summary>
public interface IPlayerCanvasMove
{
    void PlayerCanvasMove();
}
