/*
 * Serializable record for one selected video entry. Text fields start empty rather than null, and
 * the nullable numeric and boolean flags start at 0 or false, so a freshly built instance has no
 * null fields.
 */
using System;
[System.Serializable]
public class SelectVO
{
    public string rectype = string.Empty;
    public string id = string.Empty;
    public string chinesename = string.Empty;
    public string pptvmovieid = string.Empty;
    public string createtime = string.Empty;
    public string datatype = string.Empty;
    public string web_url = string.Empty;
    public string type = string.Empty;
    public int? isborder = 0;
    public int? isover = 0;
    public int? is3d = 0;
    public bool? ishd = false;
    public bool? isInteractived = false; //是否是交互视频
    public string movie_definition = string.Empty;
    public string images = string.Empty;
    public string crossimages = string.Empty;
    public string playnum = string.Empty;
    public int? recommend = 0;
}
