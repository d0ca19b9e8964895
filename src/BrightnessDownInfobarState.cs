/// <summary>
/// While active, swaps the brightness-down icon for its selected variant and runs the coroutine
/// named BrightnessDownCoroutine through the coroutine manager; exit restores both icons and stops
/// that coroutine by the same name. SetParam only defers to the base lookup.
/// </summary>
public class BrightnessDownInfobarState : BaseBrightnessChangeInfobarState
{
    public override void OnStateEnter()
    {
        videoInfobarPanel.brightnessDown.EMSetActive(false);
        videoInfobarPanel.brightnessDownSelect.EMSetActive(true);

        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine("BrightnessDownCoroutine");
    }

    public override void OnStateExit()
    {
        videoInfobarPanel.brightnessDown.EMSetActive(true);
        videoInfobarPanel.brightnessDownSelect.EMSetActive(false);

        SingletonManager<LCCoroutineManager>.Instance.StopCoroutine("BrightnessDownCoroutine");
    }

    public override void OnStateBreathe()
    {

    }

    public override void SetParam()
    {
        base.SetParam();
    }
}
