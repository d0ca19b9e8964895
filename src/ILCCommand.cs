/// <summary>
/// A livecast command, run by LCMessageCenter for each message name it is registered under.
/// </summary>
public interface ILCCommand
{
    void Execute(string messageName, object data);
}
