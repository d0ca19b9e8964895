/*
 * Holds the callback that buttons call with their Data when triggered.
 */
using System;

public class LCBaseContainer : UnityEngine.MonoBehaviour
{
    public Action<object> onSelectChange;
}
