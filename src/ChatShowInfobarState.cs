/*
 * Chat shown: shows the short message panel over the chat container, resets voice input, and for
 * 3D video has the right camera draw the LeftEye layer instead of RightEye; exit reverses the
 * panels and layers.
 */
using UnityEngine;

public class ChatShowInfobarState : BaseChatInfobarState {
	public ChatShowInfobarState()
		: base()
	{
		
	}

	public override void OnStateEnter()
	{
		livePanel.ShortMessagePanel.GetComponent<CanvasGroup>().alpha = 1;
		livePanel.ShortMessagePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
		livePanel.chatContainer.GetComponent<CanvasGroup>().alpha = 0;
		livePanel.chatContainer.GetComponent<CanvasGroup>().blocksRaycasts = false;

		livePanel.voiceBtn.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
		livePanel.voicePanel.SetActive(false);

		livePanel.isEffectiveVoiceCallback = false;

		if (livePanel.isThreeDVideo)
		{
			// If LeftEye were layer 9, 1 << 9 is 512; OR adds that bit to the mask, and AND with a
			// complement clears the RightEye bit.
			livePanel.rightCamera.cullingMask |= 1 << LayerMask.NameToLayer("LeftEye");
			livePanel.rightCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("RightEye"));
		}
        
		// Asks the message center for the gift list at the current page and for the balance.
		SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_GIFT_LIST", livePanel.giftCurrentPage);
		SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_BALANCE", null);
	}

	public override void OnStateBreathe()
	{
		
	}

	public override void OnStateExit()
	{
		livePanel.ShortMessagePanel.GetComponent<CanvasGroup>().alpha = 0;
		livePanel.ShortMessagePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
		livePanel.chatContainer.GetComponent<CanvasGroup>().alpha = 1;
		livePanel.chatContainer.GetComponent<CanvasGroup>().blocksRaycasts = true;

		if (livePanel.isThreeDVideo)
		{
			livePanel.rightCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("LeftEye"));
			livePanel.rightCamera.cullingMask |= 1 << LayerMask.NameToLayer("RightEye");
		}
	}
}
