/// <summary>
/// A video type; adjusts the cursor and triggers every frame.
/// </summary>
public interface ICursorTriggerChange
{
    void CursorTriggerChange();
}
