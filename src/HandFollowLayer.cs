/*
 * Lazily creates one shared layer that switches between two hand-follow states, built once in the
 * private constructor and reused. ChangeState exits the held state, looks up the new one, calls
 * SetParam before OnStateEnter, and returns it.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandFollowLayer
{
    private BaseHandFollowState currentState;
    private static HandFollowLayer _instance;
    private HandFollowEnum currentStateEnum = HandFollowEnum.None;
    private Dictionary<HandFollowEnum, BaseHandFollowState> dic = new Dictionary<HandFollowEnum, BaseHandFollowState>();
    private HandFollowLayer() {
        dic.Add(HandFollowEnum.NotFollow, new HandNotFollowState());
        dic.Add(HandFollowEnum.Followed, new HandFollowedState());
    }
    public static HandFollowLayer Instance
    {
        get {
            if (_instance == null)
            {
                _instance = new HandFollowLayer();
            }
            return _instance; }
    }

    public BaseHandFollowState ChangeState(HandFollowEnum followState)
    {
        currentStateEnum = followState;
        if (currentState != null)
        {
            currentState.OnStateExit();
        }
        // None has no entry, so it throws KeyNotFoundException here, after the old state has
        // exited and the enum was already recorded.
        currentState = dic[followState];
        currentState.SetParam();
        currentState.OnStateEnter();
        return currentState;
    }

    public HandFollowEnum GetState()
    {
        return currentStateEnum;
    }

    public void OnDestroy()
    {
        // GetState keeps returning the last enum, and the next ChangeState skips OnStateExit.
        currentState = null;
    }
}
