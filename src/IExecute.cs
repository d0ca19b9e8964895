/// <summary>
/// Receives the events of a MessageCenter area (ObserverBase, business modules, views, panels).
/// </summary>
public interface IExecute
{
    void Execute(string eventCode, object message);
}
