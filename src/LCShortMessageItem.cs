/*
 * A quick-message button that stores its text as Data, shows it, and registers with its container;
 * ResetItem only clears Data.
 */
using UnityEngine;
using UnityEngine.UI;

public class LCShortMessageItem : LCBaseButton
{
    public Text shortMessage;

    public void RefreshItem(string text, LCBaseContainer container)
    {
        Data = text;
        shortMessage.text = text;
        AddContainer(container);
    }

    public void ResetItem(GameObject go)
    {
        Data = null;
    }
}
