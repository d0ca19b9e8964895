/*
 * Hands rank lists to the RankContainer: a null or empty list leaves the current entries in place,
 * and Clear returns them all to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LCRankSystem : MonoBehaviour
{
	public GameObject rankPanel;

	public RankContainer rankContainer;

	public void RefreshRank(List<RankUserVO> rankList)
	{
		if (rankList == null)
			return;

		if (rankList.Count > 0)
		{
			rankContainer.AddItem(rankList);
		}
	}

	public void Clear()
	{
		rankContainer.ResetContainer();
	}
}
