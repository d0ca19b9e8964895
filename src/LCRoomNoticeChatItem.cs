using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chat line with the room's notice, marked 【公告】.
/// </summary>
public class LCRoomNoticeChatItem : MonoBehaviour
{
    public Text info;

    public string Info
    {
        set
        {
            info.text = string.IsNullOrEmpty(value) ? string.Empty : "<color=#59c2ff>【公告】\u2009" + value + "</color>";
        }
    }

    public void ResetItem()
    {
        Info = string.Empty;
    }
}
