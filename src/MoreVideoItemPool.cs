/*
 * Returned tiles are reparented under the pool, cleared by setting VideoData to null and
 * deactivated.
 */
using UnityEngine;

public class MoreVideoItemPool: ObjectPool {
	public override string PoolName {
		get {
			return "MoreVideoItemPool";
		}
	}

	public override void ResetObject (GameObject go) {
		go.transform.SetParent (Pool.transform);
		go.GetComponent<MoreVideoItem> ().VideoData = null;
		go.SetActive (false);
	}
}
