/// <summary>
/// While active, swaps the brightness-up icon for its selected variant and runs the coroutine named
/// BrightnessUpCoroutine through the coroutine manager; exit restores both icons and stops that
/// coroutine by the same name. SetParam only defers to the base lookup.
/// </summary>
public class BrightnessUpInfobarState : BaseBrightnessChangeInfobarState
{
    public override void OnStateEnter()
    {
        videoInfobarPanel.brightnessUp.EMSetActive(false);
        videoInfobarPanel.brightnessUpSelect.EMSetActive(true);

        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine("BrightnessUpCoroutine");
    }

    public override void OnStateExit()
    {
        videoInfobarPanel.brightnessUp.EMSetActive(true);
        videoInfobarPanel.brightnessUpSelect.EMSetActive(false);

        SingletonManager<LCCoroutineManager>.Instance.StopCoroutine("BrightnessUpCoroutine");
    }

    public override void OnStateBreathe()
    {

    }

    public override void SetParam()
    {
        base.SetParam();
    }

}
