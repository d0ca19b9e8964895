/*
 * Hidden infobar state: entry hides the infobar container, the unlock trigger and the lock replay
 * container and shows the button that reveals the infobar; exit only hides that button again.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideDisplayInfobarState : BaseDisplayInfobarState
{
    public override void OnStateEnter()
    {
        videoInfobarPanel.InfobarContainer.EMSetActive(false);
        videoInfobarPanel.showInfobarBtn.gameObject.EMSetActive(true);
        videoInfobarPanel.unlockBtnTrigger.EMSetActive(false);

        videoInfobarPanel.lockPlayAgainContainer.SetActive(false);
    }

    public override void OnStateExit()
    {
        videoInfobarPanel.showInfobarBtn.gameObject.EMSetActive(false);
    }

    public override void OnStateBreathe()
    {
    }

    public override void SetParam()
    {
        base.SetParam();
    }
}
