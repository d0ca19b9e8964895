/*
 * Ratio for no selection: every Ratio read and every Change logs an error, and Ratio yields zero.
 */
using UnityEngine;

class Ratio_None : BaseRatio, IRatio
{

    public new Vector2 Ratio { get { Debug.LogError("Please Set Ratio"); return Vector2.zero; } }

    public override void ChangeOperationSprite()
    {
        Debug.LogError("Please Set Ratio");
    }
}
