/*
 * Shared base for the recommend infobar states. SetParam looks up the VideoInfobarPanel that the
 * subclasses animate, so it must run before OnStateEnter.
 */
using UnityEngine;

public class BaseRecommandInfobarState : AbstractState {
    protected VideoInfobarPanel videoInfobarPanel;
    public override void OnStateEnter() {

    }
    public override void OnStateExit() {

    }

    public override void OnStateBreathe() {

    }

    public override void SetParam() {
        videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
    }
}
