/*
 * Drives the gift UI. It forwards selections from the gift container as send-gift messages, fills
 * that container, and shows incoming gift notices. HandleGiftNotice only enqueues a notice.
 * giftNoticeCorotine, started by GiftSystemEnter and stopped by GiftSystemExit, dequeues notices
 * while fewer than giftNoticeCount are on screen. Each dequeued notice runs giftNoticeTween, which
 * takes a pooled object, animates it in, counts up the combo, waits, and returns the oldest shown
 * notice to the pool. Clear returns all shown notices and empties the queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LCGiftSystem : MonoBehaviour
{
	public GameObject giftPanel;
	public GameObject giftNoticePanel;
	[HideInInspector]
	public List<GameObject> giftContainerList = new List<GameObject>();
	public LCGiftItem[] giftItemList;
	public List<GiftVO> m_giftList = new List<GiftVO>();
	public LCGiftContainer giftContainer;
	[HideInInspector]
	public List<GameObject> giftNoticeList = new List<GameObject>();
	/// <summary>
	/// Limit on notices shown at once, checked against giftNoticeList.Count.
	/// </summary>
	public int giftNoticeCount = 2;
	private Queue<GiftNoticeVO> giftNoticeQueue = new Queue<GiftNoticeVO>();

    /// <summary>
    /// Cap on how many combo steps are animated one by one.
    /// </summary>
    int MaxCombo = 50;

	void Start(){
		giftContainer.onSelectChange += (data) =>
		{
			GiftVO vo = data as GiftVO;
			// A gift whose guard is "2" needs the landscape panel's isGuard flag; otherwise
			// VIEW_NO_GUARD_ERROR is sent instead of the gift.
			if(vo.guard == "2" && !SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).isGuard)
			{
				SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_NO_GUARD_ERROR");
				return;
			}
			SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_SEND_GIFT", data);
		};
	}

	public void GiftSystemEnter()
	{
		StartCoroutine("giftNoticeCorotine");
	}

	public void GiftSystemExit()
	{
		StopCoroutine("giftNoticeCorotine");
	}

	public void RefreshGiftList(List<GiftVO> giftList)
	{
		// A null or empty list leaves the container as it is.
		if (giftList == null)
			return;
		if (giftList.Count > 0)
		{
			giftContainer.AddItem(giftList);
		}
	}

	public void ResetGiftItemList()
	{
		giftContainer.ResetGiftItemList();
	}

	public void HandleGiftNotice(string UserName, string UserHeadImg, string GiftName, 
		string GiftImg, int GiftId, int Combo)
	{
		GiftNoticeVO vo = new GiftNoticeVO();
		vo.uesrNickName = UserName;
		vo.userHeadImg = UserHeadImg;
		vo.giftName = GiftName;
		vo.giftImg = GiftImg;
		vo.giftid = GiftId;
		vo.Combo = Combo;
		giftNoticeQueue.Enqueue(vo);
	}

	IEnumerator giftNoticeCorotine()
	{
		while (true)
		{
			// At most one notice is dequeued per frame. At the display limit, the loop keeps
			// yielding without dequeuing, so queued notices wait until a tween removes a shown
			// one.
			while (giftNoticeQueue.Count > 0)
			{
				if (giftNoticeList.Count < giftNoticeCount)
				{
					GiftNoticeVO currrentNoticeVO = giftNoticeQueue.Dequeue();
					// Started by name so that Clear can stop these tweens by name.
					StartCoroutine("giftNoticeTween", currrentNoticeVO);
				}
				yield return null;
			}
			yield return null;
		}
	}

	IEnumerator giftNoticeTween(GiftNoticeVO giftNoticeVO) {
		//获取
		GameObject giftNotice = SingletonManager<LCPoolManager>.Instance.GetPool<GiftNoticePool>(LCPoolManager.PoolType.GiftNotice).GetObject();
		SingletonManager<LCPoolManager>.Instance.SetObject(giftNotice, giftNoticePanel.transform, false);
		SingletonManager<LCPoolManager>.Instance.SetRect(giftNotice, new Vector3(0,0,0), 
			new Vector2(0,0), new Vector2(0,0), new Vector2(0,0), new Vector2(0, 0));
		giftNotice.transform.localScale = new Vector3(1, 1, 1);
		giftNotice.transform.localRotation = Quaternion.Euler(0, 0, 0);

		giftNotice.GetComponent<LCGiftNoticeItem>().UserName = giftNoticeVO.uesrNickName;
		giftNotice.GetComponent<LCGiftNoticeItem>().UserHeadImg = giftNoticeVO.userHeadImg;
		giftNotice.GetComponent<LCGiftNoticeItem>().GiftId = giftNoticeVO.giftid;
		giftNotice.GetComponent<LCGiftNoticeItem>().GiftName = giftNoticeVO.giftName;
		giftNotice.GetComponent<LCGiftNoticeItem>().GiftImg = giftNoticeVO.giftImg;
		giftNotice.GetComponent<LCGiftNoticeItem>().Combo = giftNoticeVO.Combo;

		float userNameLength = giftNotice.GetComponent<LCGiftNoticeItem>().userName.GetComponent<RectTransform>().sizeDelta.x;
		float giftNameLength = giftNotice.GetComponent<LCGiftNoticeItem>().giftName.GetComponent<RectTransform>().sizeDelta.x;
		// The background width is the longer text width plus 140. For example, widths of 120 and
		// 90 give 260.
		float textLength = userNameLength >= giftNameLength ? userNameLength : giftNameLength;
		giftNotice.GetComponent<LCGiftNoticeItem>().tweenBG.GetComponent<RectTransform>().sizeDelta = new Vector2(textLength + 140, giftNotice.GetComponent<LCGiftNoticeItem>().tweenBG.GetComponent<RectTransform>().sizeDelta.y);

		// Added only after setup; from here on it counts toward giftNoticeCount.
		giftNoticeList.Add(giftNotice);

		giftNotice.GetComponent<LCGiftNoticeItem>().tweenBG.DOAnchorPosX(0, 0.8f);
		giftNotice.GetComponent<CanvasGroup>().DOFade(1, 0.8f);
		// Combo counting starts 0.5 s into the 0.8 s slide and fade, so the two overlap.
		yield return new WaitForSeconds(0.5f);

        // ComboCount is Combo capped at 50. A combo of 12 shows "*1" through "*12", one step every
        // 0.03 s.
        int ComboCount = MaxCombo;
        if (giftNoticeVO.Combo < MaxCombo)
        {
            ComboCount = giftNoticeVO.Combo;
        }
        int count = 0;
        while (count < ComboCount)
        {
            giftNotice.GetComponent<LCGiftNoticeItem>().multiHit.text = "*" + (count + 1).ToString();
            yield return new WaitForSeconds(0.03f);
            count += 1;
        }
        // The hold time shrinks as the combo grows: 15 s for a combo of 0, 12.6 s for 12, and 5 s
        // at the cap of 50.
        float restSecond = 15 - (ComboCount * 0.2f);

        // At 50 or above, the text jumps from "*50" to the real count, for example "*120".
        if (giftNoticeVO.Combo >= MaxCombo)
        {
            giftNotice.GetComponent<LCGiftNoticeItem>().multiHit.text = "*" + giftNoticeVO.Combo.ToString();
            yield return new WaitForSeconds(0.03f);
        }
        yield return new WaitForSeconds(restSecond);

        // Index 0 is the oldest shown notice, not necessarily this one. The list may already be
        // empty if Clear ran during the wait.
        if (giftNoticeList.Count != 0)
        {
            SingletonManager<LCPoolManager>.Instance.GetPool<GiftNoticePool>(LCPoolManager.PoolType.GiftNotice).ReturnObject(giftNoticeList[0]);
            giftNoticeList.RemoveAt(0);
        }       
    }

	public void Clear()
	{
		foreach (GameObject go in giftNoticeList) {
			SingletonManager<LCPoolManager>.Instance.GetPool<GiftNoticePool>(LCPoolManager.PoolType.GiftNotice).ReturnObject(go);
		}
		giftNoticeList.Clear();

        giftNoticeQueue.Clear();
        // This does not stop giftNoticeCorotine, so new notices can still appear after Clear while
        // the gift system is entered.
        StopCoroutine("giftNoticeTween");
    }
}
