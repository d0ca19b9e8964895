/*
 * Fallback barrage state whose Change only logs an error; Breathe does nothing.
 */
using UnityEngine;

class NoneVideoBarrage : BaseVideoBarrage
{
    public override void ChangeBarrage()
    {
        Debug.LogError("Please Set Barrage");
    }
}
