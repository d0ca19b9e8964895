/// <summary>
/// Base contract for UI states: SetParam to wire references, plus enter, breathe and exit hooks.
/// </summary>
public abstract class AbstractState
{
    public abstract void SetParam();
    public abstract void OnStateEnter();
    public abstract void OnStateBreathe();
    public abstract void OnStateExit();
}
