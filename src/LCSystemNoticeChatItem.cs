using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chat line with a system message, marked 【系统】.
/// </summary>
public class LCSystemNoticeChatItem : MonoBehaviour
{
    public Text info;

    public string Info
    {
        set
        {
            info.text = string.IsNullOrEmpty(value) ? string.Empty : "<color=#ff2951>【系统】\u2009" + value + "</color>";
        }
    }

    public void ResetItem()
    {
        Info = string.Empty;
    }
}
