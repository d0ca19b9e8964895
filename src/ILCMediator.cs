/// <summary>
/// A livecast view, told by LCMessageCenter about the messages it registered for.
/// </summary>
public interface ILCMediator
{
    void HandleMessage(string messageName, object data);
}
