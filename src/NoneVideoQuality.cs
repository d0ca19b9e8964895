/*
 * Quality choice for no selection: Change only logs an error and sends no request.
 */
using UnityEngine;

class NoneVideoQuality : BaseVideoQuality
{

    public override void ChangeQuality()
    {
        Debug.LogError("Please Set Video Quality");
    }
}
