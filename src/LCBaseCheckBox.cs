/*
 * Toggle built on LCBaseUI. Each trigger flips isCheck, notifies CheckChangeListener, then copies
 * the value into Selected to repaint. CheckChange sets the same state without notifying.
 */
using UnityEngine;
using UGUIExt;
using Libs.Core;

[RequireComponent(typeof(TriggerController))]
public class LCBaseCheckBox : LCBaseUI {

    public bool isCheck;
    public Listener<bool> CheckChangeListener;
	void Awake ()
    {
        GetComponent<TriggerController>().listener +=  delegate ()
        {
            isCheck = !isCheck;
            if (CheckChangeListener != null)
            {
                CheckChangeListener(isCheck);
            }

            Selected = isCheck;
        };
	}

    public void CheckChange(bool check)
    {
        isCheck = check;
        Selected = isCheck;
    }
}
