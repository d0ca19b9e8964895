/*
 * Lazily creates one shared layer that swaps between a local and a network hand state, both
 * created once and reused. ChangeState exits the held state, then calls SetParam and OnStateEnter
 * on the new one.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandIslocalLayer
{
    private BaseHandIslocalState currentState;
    private static HandIslocalLayer _instance;
    private HandIslocalEnum currentStateEnum = HandIslocalEnum.None;
    private Dictionary<HandIslocalEnum, BaseHandIslocalState> dic = new Dictionary<HandIslocalEnum, BaseHandIslocalState>();
    private HandIslocalLayer()
    {
        dic.Add(HandIslocalEnum.Local, new HandLocalState());
        dic.Add(HandIslocalEnum.Network, new HandNetworkState());
    }
    public static HandIslocalLayer Instance {
        get {
            if (_instance == null)
            {
                _instance = new HandIslocalLayer();
            }
            return _instance;
        }
    }

    public BaseHandIslocalState ChangeState(HandIslocalEnum islocalState)
    {
        // The enum is stored before the lookup, so a failed lookup still changes what GetState
        // reports.
        currentStateEnum = islocalState;
        if (currentState != null) {
            currentState.OnStateExit();
        }
        // Only Local and Network have entries, so None throws KeyNotFoundException here.
        currentState = dic[islocalState];
        currentState.SetParam();
        currentState.OnStateEnter();
        return currentState;
    }

    public HandIslocalEnum GetState()
    {
        return currentStateEnum;
    }

    public void OnDestroy() {
        // Clearing this makes the next ChangeState skip OnStateExit.
        currentState = null;
    }
}
