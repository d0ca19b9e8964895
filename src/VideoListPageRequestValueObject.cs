/*
 * Page query: searchPage starts at -1 and searchClass starts empty until set.
 */
using UnityEngine;

public class VideoListPageRequestValueObject
{
    public string searchClass = string.Empty;
    public int searchPage = -1;
}
