/*
 * Event names for messages sent to the VIDEO_PLAYER area, each value matching its constant's name.
 * VideoPlayModule in this document dispatches SET_VIDEO_TYPE, SET_VIDEO_PLAY_MODE,
 * SET_ORIGINAL_RATIO, SET_VIDEO_SOURCE and CLEAN_VIEW_BARRAGE.
 */
using UnityEngine;

class VideoPlayEvent
{
    public const string SET_VIDEO_PLAY_MODE = "SET_VIDEO_PLAY_MODE";
    public const string SET_VIDEO_TYPE = "SET_VIDEO_TYPE";
    public const string SET_INTERACTIVE_METHOD = "SET_INTERACTIVE_METHOD";
    public const string SET_VIDEO_SCALE = "SET_VIDEO_SCALE";
    public const string SET_VIDEO_RATIO = "SET_VIDEO_RATIO";
    public const string SET_VIDEO_QUALITY = "SET_VIDEO_QUALITY";
    public const string SET_VIDEO_BARRAGE = "SET_VIDEO_BARRAGE";
    public const string SET_VIDEO_SOURCE = "SET_VIDEO_SOURCE";
    public const string SET_PLAY_TYPE = "SET_PLAY_TYPE";
    public const string SET_ORIGINAL_RATIO = "SET_ORIGINAL_RATIO";

    public const string CLEAN_VIEW_BARRAGE = "CLEAN_VIEW_BARRAGE";
}
