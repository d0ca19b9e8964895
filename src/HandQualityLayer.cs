/*
 * Holds the single quality state machine, created on first access to Instance, with one reused
 * state object each for Selected and Selecting. ChangeState calls OnStateExit on the outgoing
 * state, then SetParam and OnStateEnter on the incoming one, and returns it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandQualityLayer
{
    private HandQualityEnum currentStateEnum = HandQualityEnum.None;

    Dictionary<HandQualityEnum, BaseHandQualityState> dic = new Dictionary<HandQualityEnum, BaseHandQualityState>();

    //当前状态 
    BaseHandQualityState currentState;
    private static HandQualityLayer _instance;

    private HandQualityLayer()
    {
        dic.Add(HandQualityEnum.Selected, new HandQualitySelectedState());
        dic.Add(HandQualityEnum.Selecting, new HandQualitySelectingState());
    }
    public static HandQualityLayer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HandQualityLayer();
            }
            return _instance;
        }
    }

    public BaseHandQualityState ChangeState(HandQualityEnum quality)
    {
        currentStateEnum = quality;
        if (currentState != null)
        {
            currentState.OnStateExit();
        }
        currentState = dic[quality];
        currentState.SetParam();
        currentState.OnStateEnter();
        return currentState;
    }


    public HandQualityEnum GetState()
    {
        return currentStateEnum;
    }

    /// <summary>
    /// Only forgets the active state, so the next ChangeState skips OnStateExit; the instance, its
    /// states and the value GetState returns all remain.
    /// </summary>
    public void OnDestroy()
    {
        currentState = null;
    }
}
