/// <summary>
/// Shared base for the local-playback infobar states: SetParam looks up the video infobar, hand and
/// video panels through the panel manager singleton, and subclasses read these fields in
/// OnStateEnter, so SetParam must run first.
/// </summary>
public class BaseIsLocalInfobarState : AbstractState
{
    protected VideoInfobarPanel videoInfobarPanel;
    protected VideoPanel videoPanel;
    protected HandPanel handPanel;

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
        handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);
        videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
    }
}
