/*
 * Data for one recommendation. Text fields default to empty strings, while avatar and logo start
 * null, which IntroduceItem handles with IsNullOrEmpty.
 */
using System.Collections.Generic;

public class RecommandVO
{
	public string videoId = string.Empty;
	public string videoName = string.Empty;

	public string summary = string.Empty;

	public string nickName = string.Empty;

	public string anchorid = string.Empty;

	public string crossImgUrl = string.Empty;

	public string weburl = string.Empty;

	public string videoCount = "0";
    public bool isUserVideo;//是否个人
    public string avatar;
    public string logo;
    public List<VideoVo> recommandVideoList = new List<VideoVo>();
}
