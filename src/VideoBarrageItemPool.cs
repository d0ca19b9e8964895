/*
 * Pool named VideoBarrageItemPool whose ResetObject reparents a barrage item under the pool,
 * clears its text, highlight and position, and deactivates it.
 */
using UnityEngine;

public class VideoBarrageItemPool : ObjectPool
{
    public override string PoolName
    {
        get
        {
            return "VideoBarrageItemPool";
        }
    }
    public override void ResetObject(GameObject go)
    {
        go.transform.SetParent(Pool.transform);

        // The root alpha goes to 0 while the inner groups return to 1, so only the root hides a
        // reused item.
        go.GetComponent<CanvasGroup>().alpha = 0;
        go.GetComponent<VideoBarrageItem>().Content=string.Empty;
        go.GetComponent<VideoBarrageItem>().UserId = string.Empty;
        go.GetComponent<VideoBarrageItem>().BarragePosition = Vector3.zero;
        go.GetComponent<VideoBarrageItem>().barrageImg.EMSetEnable(false);
        go.GetComponent<VideoBarrageItem>().contentCanvasGroup.alpha = 1;
        go.GetComponent<VideoBarrageItem>().isUserCanvasGroup.alpha = 1;

        go.SetActive(false);
    }
}
