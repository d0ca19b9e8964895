/*
 * Pool for barrage items that parents a returned object under the pool root and blanks it through
 * BarrageItem's setters. A reused item therefore starts inactive, with empty text, no highlight
 * and an unset position.
 */
using UnityEngine;

/// <summary>
/// 弹幕对象池
/// </summary>
public class BarrageItemPool : ObjectPool
{
    public override string PoolName
    {
        get
        {
            return "BarrageItemPool";
        }
    }

    //重置弹幕对象
    public override void ResetObject(GameObject go)
    {
        //将弹幕对象挂到对象池中
        go.transform.SetParent(Pool.transform);
        go.GetComponent<BarrageItem>().isLessThanZero.alpha = 0;
        // BarrageItem.Update resets isLessThanZero every frame, so this group is what keeps a
        // reused item hidden.
        go.GetComponent<BarrageItem>().animatorCanvasGroup.alpha = 0;
        
        //对象初始化
        go.GetComponent<BarrageItem>().Content = string.Empty;
        go.GetComponent<BarrageItem>().UserId = string.Empty;
        go.GetComponent<BarrageItem>().BarragePosition = Vector3.zero;
 
        //关闭该对象
        go.SetActive(false);
    }
}
