/// <summary>
/// Holds a video's three feature flags as strings and compares two instances by value: == is true
/// only when is3d, isOver and is180 all match as strings, and != returns the opposite. Both
/// operators read fields from both operands, so neither operand may be null, and a comparison with
/// null through these operators throws.
/// </summary>
public class VideoFeatureValueObject
{
    public string m_is3d = string.Empty;
    public string m_isOver = string.Empty;
    public string m_is180 = string.Empty;

    public VideoFeatureValueObject(string is3d, string isOver, string is180)
    {
        this.m_is3d = is3d;
        this.m_isOver = isOver;
        this.m_is180 = is180;
    }

    public static bool operator ==(VideoFeatureValueObject videoMode1, VideoFeatureValueObject videoMode2)
    {
        bool b1 = videoMode1.m_isOver == videoMode2.m_isOver;
        bool b2 = videoMode1.m_is180 == videoMode2.m_is180;
        bool b3 = videoMode1.m_is3d == videoMode2.m_is3d;

        return b1 && b2 && b3;
    }

    public static bool operator !=(VideoFeatureValueObject videoMode1, VideoFeatureValueObject videoMode2)
    {
        bool b1 = videoMode1.m_isOver == videoMode2.m_isOver;
        bool b2 = videoMode1.m_is180 == videoMode2.m_is180;
        bool b3 = videoMode1.m_is3d == videoMode2.m_is3d;

        return !(b1 && b2 && b3);
    }
}
