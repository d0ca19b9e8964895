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
    /// Layout codes of the film, read by VideoPanel.setMode: is3D ("0", "1", "2", "3", "-1", "-3"),
    /// isOver ("0" flat, "1" 360°, "2" cube) and is180 ("0"/"1"). Each is "0" unless set: the list
    /// parsers never set is180, and the local list sets none (its frame size gives the layout).
    /// </summary>
    public string is3D = "0";
    public string is180 = "0";
    public string isOver = "0";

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
