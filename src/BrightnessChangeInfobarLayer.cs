/*
 * Keeps one lazily created layer that switches among three prebuilt brightness infobar states.
 * Each change calls the old state's exit hook, then the new state's SetParam and enter hook, in
 * that order. The enum value and the active state object are tracked apart, so after OnDestroy
 * clears the object, GetState still reports the last requested value.
 */
using System.Collections.Generic;

public class BrightnessChangeInfobarLayer
{
    private BaseBrightnessChangeInfobarState currentState;
    private BrightnessChangeEnum currentStateEnum = BrightnessChangeEnum.None;
    Dictionary<BrightnessChangeEnum, BaseBrightnessChangeInfobarState> dic = new Dictionary<BrightnessChangeEnum, BaseBrightnessChangeInfobarState>();

    private static BrightnessChangeInfobarLayer _instance;

    private BrightnessChangeInfobarLayer()
    {
        dic.Add(BrightnessChangeEnum.Up, new BrightnessUpInfobarState());
        dic.Add(BrightnessChangeEnum.Down, new BrightnessDownInfobarState());
        dic.Add(BrightnessChangeEnum.Normal, new BrightnessNormalInfobarState());
    }

    public static BrightnessChangeInfobarLayer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BrightnessChangeInfobarLayer();
            }
            return _instance;
        }
    }

    public BaseBrightnessChangeInfobarState ChangeState(BrightnessChangeEnum brightnessChange)
    {
        currentStateEnum = brightnessChange;
        if (currentState != null)
        {
            currentState.OnStateExit();
        }
        // A key with no entry, such as None, throws here after the enum is already recorded and
        // the old state has exited.
        currentState = dic[brightnessChange];
        currentState.SetParam();
        currentState.OnStateEnter();

        return currentState;
    }

    public BrightnessChangeEnum GetState()
    {
        return currentStateEnum;
    }

    public void OnDestroy()
    {
        currentState = null;
    }
}
