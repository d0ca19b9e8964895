/*
 * Pairs an anchor id with a mute flag held as a string.
 */
using UnityEngine;

public class MuteVO
{
    public string anchorId;
    public string isMute;
}
