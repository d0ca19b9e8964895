/*
 * Area keys that MessageCenter uses to store one observer each.
 */
using UnityEngine;

public class AreaCode
{
    public const int VIDEO_LIST = 0;    //视频选择列表
    public const int USER = 1; //用户相关
    public const int VIDEO_PLAYER = 2; //视频播放器
}
