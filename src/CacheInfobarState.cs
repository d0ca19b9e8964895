/*
 * Infobar state for cached playback. On entry it hides the pano and 3D local markers and the mode
 * button, and disables the barrage, quality, share, reward and follow controls on both the video
 * infobar and hand panels. Exit and breathe are empty, so nothing changed here is restored by this
 * state.
 */
using UnityEngine;

public class CacheInfobarState : BaseIsLocalInfobarState {
    public override void OnStateEnter()
    {
        videoInfobarPanel.isPanoLocal.EMSetActive(false);
        videoInfobarPanel.isThreeDLocal.EMSetActive(false);

        videoInfobarPanel.showBarrageBtn.GetComponent<ImmersionButton>().Enable = false;
        videoInfobarPanel.hideBarrageBtn.GetComponent<ImmersionButton>().Enable = false;

        // Switches the quality-enable layer to Disable and stores the state it returns on the
        // panel, keeping the panel's current quality state in step.
        videoInfobarPanel.currentQualityEnableInfobarState = QualityEnableInfobarLayer.Instance.ChangeState(QualityEnablelEnum.Disable);

        // Unlike the local state, the mode button is hidden here.
        videoInfobarPanel.showModeBtn.gameObject.EMSetActive(false);

        handPanel.quality.gameObject.EMSetActive(false);
        handPanel.writeBarrageGuid.GetComponent<CanvasGroup>().alpha = 0;
        handPanel.showBarrage.interactable = false;
        handPanel.hideBarrage.interactable = false;
        handPanel.writeBarrage.interactable = false;
        handPanel.share.interactable = false;
        // Puts the lower infobar container back at the origin of its anchors.
        handPanel.downInfobarContainer.anchoredPosition = new Vector2(0, 0);
        handPanel.moreVideoContainerCanvasGroup.gameObject.SetActive(false);
        handPanel.reward.gameObject.SetActive(false);
        // Zero alpha only makes it invisible; turning off blocksRaycasts also stops it catching
        // clicks.
        handPanel.followRect.GetComponent<CanvasGroup>().alpha = 0;
        handPanel.followRect.GetComponent<CanvasGroup>().blocksRaycasts = false;
        handPanel.rewardText.gameObject.SetActive(false);
    }

    public override void OnStateExit()
    {
        
    }

    public override void OnStateBreathe()
    {
        
    }

    public override void SetParam()
    {
        base.SetParam();
    }
}
