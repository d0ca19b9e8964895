/*
 * Shared base for the infobar display states, which shows or hides the infobar. SetParam fetches
 * the video infobar, video and phone info panels from the panel manager so that subclass enter and
 * exit hooks can use them.
 */
using UnityEngine;

public class BaseDisplayInfobarState : AbstractState
{
    protected VideoInfobarPanel videoInfobarPanel;
    protected PhoneInfoPanel phoneInfoPanel;
    protected VideoPanel videoPanel;

    public override void OnStateEnter()
    {
        
    }

    public override void OnStateExit()
    {
        
    }

    public override void OnStateBreathe()
    {
     
    }

    /// <summary>
    /// Must run before a subclass's OnStateEnter or OnStateExit, since these panel fields are only
    /// assigned here and stay null until then.
    /// </summary>
    public override void SetParam()
    {
        videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
        videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
        phoneInfoPanel = SingletonManager<PanelManager>.Instance.GetPanel<PhoneInfoPanel>(PanelType.PhoneInfoPanel);
    }
}
