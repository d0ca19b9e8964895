/*
 * Serializable plain data holders whose public fields are all strings, including flag-like fields
 * such as is3D and isOver. Initializers give some of these fields a "0" or empty default in a
 * newly created object.
 */
using UnityEngine;

[System.Serializable]
public class MovieMessageJson
{
	public string id;
	public string videoName;
	public string is3D;
	public string is180 = "0";
	public string isOver; 
	public string shouldAutorotate = string.Empty;
}

[System.Serializable]
public class LocalMovieMessageJson
{
	public string videoName;
	public string url;
	public string is3D;
	public string isOver;
	public string source = "0";
	public string is180 = "0";
	public string shouldAutorotate = "0";
}

[System.Serializable]
public class LiveMessageJson{
	public string anchorId;
	public string anchorName;
	public string anchorHeadImg;
	public string anchorLiveUrl;
	public string anchorPost;
	public string anchorStat;
	public string anchorMode;
	public string isValid;
}
