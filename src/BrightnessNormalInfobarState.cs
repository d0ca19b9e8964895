/// <summary>
/// Resting brightness state: entering shows both plain brightness icons and hides both selected
/// variants, resetting whatever an up or down state left behind; exit does nothing.
/// </summary>
public class BrightnessNormalInfobarState : BaseBrightnessChangeInfobarState
{
    public override void OnStateEnter()
    {
        videoInfobarPanel.brightnessUp.EMSetActive(true);
        videoInfobarPanel.brightnessDown.EMSetActive(true);
        videoInfobarPanel.brightnessUpSelect.EMSetActive(false);
        videoInfobarPanel.brightnessDownSelect.EMSetActive(false);
    }

    public override void OnStateExit()
    {
       
    }

    public override void OnStateBreathe()
    {

    }
}
