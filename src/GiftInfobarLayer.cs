/*
 * Holds a small state machine for the gift info bar. The constructor builds one shared Hide state
 * object and one shared Show state object. ChangeState exits the current state, then sets up and
 * enters the requested one. GetState reports the last requested enum, which stays None until the
 * first change.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiftInfobarLayer : SingletonWithoutMono<GiftInfobarLayer>
{
    BaseGiftInfobarState currentState; //当前状态
    GiftStateEnum currentStateEnum = GiftStateEnum.None;
    Dictionary<GiftStateEnum, BaseGiftInfobarState> dic = new Dictionary<GiftStateEnum, BaseGiftInfobarState>();


    public GiftInfobarLayer()
    {
        dic.Add(GiftStateEnum.Hide, new GiftHideInfobarState());
        dic.Add(GiftStateEnum.Show, new GiftShowInfobarState());
    }

    /// <summary>
    /// 改变状态
    /// </summary>
    /// <param name="giftStateEnum">动画状态</param>
    /// <returns>当前状态</returns>
    public BaseGiftInfobarState ChangeState(GiftStateEnum giftStateEnum)
    {
       
        currentStateEnum = giftStateEnum;

        // 上个状态不为空，先退出上个状态
        if (currentState != null)
        {
            currentState.OnStateExit();
        }

        // An enum with no dictionary entry, such as None, throws KeyNotFoundException here. By
        // then the previous state has already been exited and the new enum recorded.
        currentState = dic[giftStateEnum];

        currentState.SetParam();
        // 进入新状态
        currentState.OnStateEnter();
        return currentState;
    }
    public GiftStateEnum GetState()
    {
        return currentStateEnum;
    }
    public void OnDestroy()
    {
        // Dropping the reference makes the next ChangeState skip OnStateExit, so the old state's
        // exit-time panel changes are not applied.
        currentState = null;
    }
}
