/// <summary>
/// Shared base for the brightness infobar states: SetParam looks up the video infobar panel through
/// the panel manager singleton, and the lifecycle hooks do nothing by default.
/// </summary>
public class BaseBrightnessChangeInfobarState : AbstractState {
    protected VideoInfobarPanel videoInfobarPanel;

    public override void OnStateEnter()
    {
        
    }

    public override void OnStateExit()
    {
        
    }

    public override void OnStateBreathe()
    {
       
    }

    public override void SetParam()
    {
        videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
    }
}
