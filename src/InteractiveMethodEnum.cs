/// <summary>
/// Input device: head gaze, Gear touchpad or controller.
/// </summary>
public enum InteractiveMethodEnum
{
    None,
    Gaze,
    Gear,
    Controller
}
