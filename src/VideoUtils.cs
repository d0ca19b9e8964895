/*
 * Comparison helpers for video feature objects.
 */
using UnityEngine;

public class VideoUtils{

    /// <summary>
    /// 判读当前界面的UI与当前是否匹配
    /// </summary>
    public static bool JudgeVideoMode(VideoFeatureValueObject videoMode1,VideoFeatureValueObject videoMode2)
    {
        // Uses ==, which compares references unless VideoFeatureValueObject overloads the
        // operator.
        return videoMode1 == videoMode2;
    }

    public static bool Judege180Mode(VideoFeatureValueObject videoMode,string is3d)
    {
        // True only when the 180 flag is the string "1" and the 3D flag equals the given string
        // exactly.
        return videoMode.m_is180 == "1" && videoMode.m_is3d == is3d;
    }
}
