/// <summary>
/// One video of a catalogue, list or recommendation, as the parsers fill it from the server's
/// replies and the host's play messages. Every field is text as the replies give it, except ishd.
/// </summary>
public class VideoVo
{
    public string id;
    public string videoName;
    public string classId;
    public string type;

    /// <summary>
    /// Layout codes of the film (is3D "1", "2", "3" ..., is180 "0"/"1") and whether the series is
    /// complete.
    /// </summary>
    public string is3D;
    public string is180;
    public string isOver;

    public string pptvId;
    public string url;
    public string picUrl;
    public string crossImageUrl;
    public string videoDefination;
    public string playNum;
    public string recommend;
    public bool ishd;

    /// <summary>
    /// Watched position and length in seconds, as text (history list); read with float.Parse.
    /// </summary>
    public string currentTime;
    public string totalTime;
}
