/*
 * Holds a single lazily built layer that maps the show, hide and lock values to display infobar
 * state objects and swaps the active one on request.
 */
using System.Collections.Generic;

public class DisplayInfobarLayer
{
    private BaseDisplayInfobarState currentState;
    private DisplayEnum currentStateEnum = DisplayEnum.None;
    Dictionary<DisplayEnum, BaseDisplayInfobarState> dic = new Dictionary<DisplayEnum, BaseDisplayInfobarState>();

    private static DisplayInfobarLayer _instance;

    private DisplayInfobarLayer()
    {
        dic.Add(DisplayEnum.Show, new ShowDisplayInfobarState());
        dic.Add(DisplayEnum.Hide, new HideDisplayInfobarState());
        dic.Add(DisplayEnum.Lock, new LockDisplayInfobarState());
    }

    public static DisplayInfobarLayer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DisplayInfobarLayer();
            }
            return _instance;
        }
    }

    public BaseDisplayInfobarState ChangeState(DisplayEnum display)
    {
        currentStateEnum = display;
        if (currentState != null)
        {
            currentState.OnStateExit();
        }
        // The lookup returns the stored object rather than a new one, so requesting the current
        // value again runs exit and then enter on the same instance.
        currentState = dic[display];
        currentState.SetParam();
        currentState.OnStateEnter();

        return currentState;
    }

    public DisplayEnum GetState()
    {
        return currentStateEnum;
    }

    /// <summary>
    /// After this, the next ChangeState skips OnStateExit because no state is held.
    /// </summary>
    public void OnDestroy()
    {
        currentState = null;
    }
}
