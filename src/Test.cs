using UnityEngine;

/// <summary>
/// Keeps this object turned like cardboardTrans every frame. cardboardTrans must be assigned.
/// </summary>
public class Test : MonoBehaviour
{

    #region 赋值内容

    public Transform cardboardTrans;

    #endregion

    // Update is called once per frame
    void Update()
    {
        this.transform.rotation = cardboardTrans.rotation;
    }


}
