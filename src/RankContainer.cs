/*
 * Shows rank entries as pooled RankItem objects parented under this transform. Each AddItem call
 * replaces all current entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RankContainer : LCBaseContainer {
	private List<GameObject> itemList = new List<GameObject>();

	public void AddItem(List<RankUserVO> rankList)
	{
		// Clearing first returns the previous items to the pool, so repeated refreshes don't pile
		// up rows.
		ResetContainer();

		foreach (RankUserVO vo in rankList) {
				GameObject go = SingletonManager<LCPoolManager>.Instance.GetPool<RankItemPool>(LCPoolManager.PoolType.RankItem).GetObject();
				SingletonManager<LCPoolManager>.Instance.SetObject(go, transform, false);
				SingletonManager<LCPoolManager>.Instance.SetRect(go, new Vector3(0, 0, 0), 
					new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0));
				go.transform.localRotation = Quaternion.Euler(0, 0, 0);
				go.transform.localScale = new Vector3(1, 1, 1);
				itemList.Add(go);
				// The RankItem setters do the formatting and image loading.
				go.GetComponent<RankItem>().HeadImg = vo.headImg;
				go.GetComponent<RankItem>().NickName = vo.nickName;
				go.GetComponent<RankItem>().UserLevel = vo.userLevel;
				go.GetComponent<RankItem>().Contribution = vo.contribution;
				go.GetComponent<RankItem>().Medal = vo.medal;
		}
	}

	public void ResetContainer()
	{
		foreach (GameObject go in itemList)
		{
			// Items go back to the pool without ResetItem being called here.
			SingletonManager<LCPoolManager>.Instance.GetPool<RankItemPool>(LCPoolManager.PoolType.RankItem).ReturnObject(go);
		}
		itemList.Clear();
	}
}
