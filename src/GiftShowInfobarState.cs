/*
 * Show state of the gift info bar: it drives a live panel's widgets when the gift panel opens and
 * restores them when it closes. Entering hides the follow, notice, voice, chat, short-message and
 * playback parts, either with CanvasGroup alpha 0 and raycasts off or by deactivating them. It
 * also shows the chat container and gift panel, resets paging to page 1 and requests the gift list
 * and balance through LCMessageCenter. Exiting brings most of those parts back, but leaves Voice
 * inactive and does not touch voicePanel, chatContainer or ShortMessagePanel.
 */
using DG.Tweening;
using UnityEngine;

public class GiftShowInfobarState : BaseGiftInfobarState
{
    public GiftShowInfobarState()
    {
    }

    public override void OnStateEnter()
    {
        livePanel.Follow.gameObject.SetActive(false);
        livePanel.btnNoticeContainer.GetComponent<CanvasGroup>().alpha = 0;
        livePanel.btnNoticeContainer.GetComponent<CanvasGroup>().blocksRaycasts = false;
        livePanel.Voice.gameObject.SetActive(false);
        livePanel.voiceBtn.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
        livePanel.voicePanel.SetActive(false);
        livePanel.isEffectiveVoiceCallback = false;
        livePanel.Chat.GetComponent<CanvasGroup>().alpha = 0;
        livePanel.Chat.GetComponent<CanvasGroup>().blocksRaycasts = false;
        livePanel.chatContainer.GetComponent<CanvasGroup>().alpha = 1;
        livePanel.chatContainer.GetComponent<CanvasGroup>().blocksRaycasts = true;
        livePanel.ShortMessagePanel.GetComponent<CanvasGroup>().alpha = 0;
        livePanel.ShortMessagePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        livePanel.isPlayback.GetComponent<CanvasGroup>().alpha = 0;
        livePanel.isPlayback.GetComponent<CanvasGroup>().blocksRaycasts = false;
        livePanel.giftPanel.SetActive(true);
        // The page is reset before the request, so each opening of the panel asks for page 1.
        livePanel.giftCurrentPage = 1;
        if (livePanel.isThreeDVideo)
        {
            // For 3D video the right camera renders the LeftEye layer instead of RightEye: |= sets
            // one bit and &= ~ clears the other, leaving every other layer in the mask unchanged.
            // OnStateExit reverses both bits.
            livePanel.rightCamera.cullingMask |= 1 << LayerMask.NameToLayer("LeftEye");
            livePanel.rightCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("RightEye"));
        }

        // Both requests go out by string command name. The gift list request carries the page just
        // set, and the balance request carries no payload.
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_GIFT_LIST",
            livePanel.giftCurrentPage);
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_BALANCE", null);
    }

    public override void OnStateBreathe()
    {
    }

    public override void OnStateExit()
    {
        livePanel.Follow.gameObject.SetActive(true);
        livePanel.btnNoticeContainer.GetComponent<CanvasGroup>().alpha = 1;
        livePanel.btnNoticeContainer.GetComponent<CanvasGroup>().blocksRaycasts = true;
        livePanel.Voice.gameObject.SetActive(false);
        livePanel.Chat.GetComponent<CanvasGroup>().alpha = 1;
        livePanel.Chat.GetComponent<CanvasGroup>().blocksRaycasts = true;
        livePanel.isPlayback.GetComponent<CanvasGroup>().alpha = 1;
        livePanel.isPlayback.GetComponent<CanvasGroup>().blocksRaycasts = true;
        livePanel.giftPanel.SetActive(false);
        if (livePanel.isThreeDVideo)
        {
            livePanel.rightCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("LeftEye"));
            livePanel.rightCamera.cullingMask |= 1 << LayerMask.NameToLayer("RightEye");
        }
    }
}
