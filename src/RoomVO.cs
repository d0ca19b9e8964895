/// <summary>
/// 房间vo
/// </summary>
public class RoomVO
{
    /// <summary>
    /// 房间id
    /// </summary>
    public string id;
    /// <summary>
    /// 主播封面图
    /// </summary>
    public string post;
    /// <summary>
    /// 主播id
    /// </summary>
    public int userid;
    /// <summary>
    /// 主播昵称
    /// </summary>
    public string nickname;
    /// <summary>
    /// 主播头像
    /// </summary>
    public string avatar;
    /// <summary>
    /// 直播流地址
    /// </summary>
    public string liveURL;
    /// <summary>
    /// 主播等级
    /// </summary>
    public int level;
    /// <summary>
    /// 直播状态
    /// </summary>
    public int stat;
    /// <summary>
    /// 直播在线人数
    /// </summary>
    public int online;
    /// <summary>
    /// 直播类型
    /// </summary>
    public int type;
    /// <summary>
    /// 直播模式
    /// </summary>
    public int mode;

}
