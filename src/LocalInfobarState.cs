/*
 * Infobar state for local files. Entry hides the local markers, disables the barrage buttons and
 * the quality state, and shows the mode button. It also hides or disables the hand panel's
 * quality, barrage, share, reward and follow controls and the local ad marker. Exit and breathe
 * are empty, so these changes are not restored by this state.
 */
using UnityEngine;

public class LocalInfobarState : BaseIsLocalInfobarState {
    public override void OnStateEnter()
    {
        videoInfobarPanel.isPanoLocal.EMSetActive(false);
        videoInfobarPanel.isThreeDLocal.EMSetActive(false);
        videoInfobarPanel.showBarrageBtn.GetComponent<ImmersionButton>().Enable = false;
        videoInfobarPanel.hideBarrageBtn.GetComponent<ImmersionButton>().Enable = false;

        // Stores the state returned by switching the quality layer to Disable, keeping the panel's
        // current quality state in step.
        videoInfobarPanel.currentQualityEnableInfobarState = QualityEnableInfobarLayer.Instance.ChangeState(QualityEnablelEnum.Disable);

            // Unlike the cache state, the mode button stays visible for local playback.
            videoInfobarPanel.showModeBtn.gameObject.EMSetActive(true);

            // Resets the reward button layout to its anchor origin.
            handPanel.rewardBtnLayout.anchoredPosition3D = new Vector3(0, 0, 0);

            handPanel.quality.gameObject.EMSetActive(false);
            handPanel.writeBarrageGuid.GetComponent<CanvasGroup>().alpha = 0;
            handPanel.showBarrage.interactable = false;
            handPanel.hideBarrage.interactable = false;
            handPanel.writeBarrage.interactable = false;
            handPanel.share.interactable = false;
            handPanel.downInfobarContainer.anchoredPosition = new Vector2(0, 0);
            handPanel.moreVideoContainerCanvasGroup.gameObject.SetActive(false);
            handPanel.reward.gameObject.SetActive(false);
            // Alpha 0 alone would leave it clickable; turning off blocksRaycasts also stops input.
            handPanel.followRect.GetComponent<CanvasGroup>().alpha = 0;
            handPanel.followRect.GetComponent<CanvasGroup>().blocksRaycasts = false;
            handPanel.rewardText.gameObject.SetActive(false);

            videoPanel.IsLocalAD.gameObject.EMSetActive(false);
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
