/// <summary>
/// Command类型消息
/// </summary>
public class LCCommandMessage
{
    /// <summary>
    ///  播放模块 
    /// </summary>
    public const string COMMAND_INIT = "COMMAND_INIT";

    /// <summary>
    /// 三种播放状态调度
    /// </summary>
    public const string COMMAND_START_PLAY_LIVE_CAST = "COMMAND_START_PLAY_LIVE_CAST";

    /// <summary>
    /// 获取排行信息
    /// </summary>
    public const string COMMAND_GET_RANK_CURRENT = "COMMAND_GET_RANK_CURRENT";

    /// <summary>
    /// 获取主播信息
    /// </summary>
    public const string COMMAND_GET_ANCHOR_INFO = "COMMAND_GET_ANCHOR_INFO";

    /// <summary>
    /// 换房
    /// </summary>
    public const string COMMAND_GET_ROOM_LIST = "COMMAND_GET_ROOM_LIST";

    /// <summary>
    /// 加入房间
    /// </summary>
    public const string COMMAND_CHANGE_ROOM = "COMMAND_CHANGE_ROOM";

    /// <summary>
    /// 关注
    /// </summary>
    public const string COMMAND_FOLLOW_ANCHOR = "COMMAND_FOLLOW_ANCHOR";

    /// <summary>
    /// 取消关注
    /// </summary>
    public const string COMMAND_DELETE_FOLLOW = "COMMAND_DELETE_FOLLOW";

    /// <summary>
    /// 检查关注
    /// </summary>
    public const string COMMAND_CHECK_FOLLOW = "COMMAND_CHECK_FOLLOW";

    /// <summary>
    /// Command names are matched as plain strings, so each value must stay unique and equal to its
    /// constant name.
    /// </summary>
    public const string COMMAND_GET_GIFT_LIST = "COMMAND_GET_GIFT_LIST";

    /// <summary>
    /// 送礼
    /// </summary>
    public const string COMMAND_SEND_GIFT = "COMMAND_SEND_GIFT";

    /// <summary>
    /// The string value is the message key; renaming the constant is harmless, but changing the
    /// text breaks any listener keyed on it.
    /// </summary>
    public const string COMMAND_GET_GIFT_NOTICE = "COMMAND_GET_GIFT_NOTICE";

    /// <summary>
    /// 初始化用户信息
    /// </summary>
    public const string COMMAND_INIT_USER_INFO = "COMMAND_INIT_USER_INFO";

    /// <summary>
    /// 获取用户进入信息
    /// </summary>
    public const string COMMAND_GET_USER_COME_IN = "COMMAND_GET_USER_COME_IN";

    /// <summary>
    /// 获取用户数量
    /// </summary>
    public const string COMMAND_GET_USER_COUNT = "COMMAND_GET_USER_COUNT";

    /// <summary>
    /// 获取用户余额
    /// </summary>
    public const string COMMAND_GET_BALANCE = "COMMAND_GET_BALANCE";

    /// <summary>
    /// 刷新余额
    /// </summary>
    public const string COMMAND_REFRESH_BALANCE = "COMMAND_REFRESH_BALANCE";

    /// <summary>
    /// Paired with SendVoiceRequest in CommentModel, which has an empty body.
    /// </summary>
    public const string COMMAND_SEND_VOICE_REQUEST = "COMMAND_SEND_VOICE_REQUEST";

    /// <summary>
    /// 获取语言文本
    /// </summary>
    public const string COMMAND_GET_VOICE_TEXT = "COMMAND_GET_VOICE_TEXT";

    /// <summary>
    /// 获取评论
    /// </summary>
    public const string COMMAND_GET_COMMENT = "COMMAND_GET_COMMENT";

    /// <summary>
    /// 发送评论
    /// </summary>
    public const string COMMAND_SEND_COMMENT = "COMMAND_SEND_COMMENT";

    /// <summary>
    /// 获取快捷消息
    /// </summary>
    public const string COMMAND_GET_SHORT_MESSAGE = "COMMAND_GET_SHORT_MESSAGE";

    /// <summary>
    /// 加入房间
    /// </summary>
    public const string COMMAND_MEMBER_ADD = "COMMAND_MEMBER_ADD";

    /// <summary>
    /// 离开房间
    /// </summary>
    public const string COMMAND_MEMBER_LEAVE = "COMMAND_MEMBER_LEAVE";

    /// <summary>
    /// 房间王踢人
    /// </summary>
    public const string COMMAND_OP_KICK = "COMMAND_OP_KICK";

    /// <summary>
    /// 房间王禁言
    /// </summary>
    public const string COMMAND_OP_MUTE = "COMMAND_OP_MUTE";
    /// <summary>
    /// 检查禁言状态
    /// </summary>
    public const string COMMAD_CHECK_MUTE = "COMMAD_CHECK_MUTE";

    /// <summary>
    /// 房间内禁止下拉菜单内容相关
    /// </summary>
    public const string COMMAND_OP_BLOCK = "COMMAND_OP_BLOCK";


    /// <summary>
    /// The three live-state commands pair with VIEW_LIVE_STOP, VIEW_LIVE_START and
    /// VIEW_LIVE_REPLAY, whose handlers are LiveStop, LiveStart and LiveReplay in AnchorModel.
    /// </summary>
    public const string COMMAND_LIVE_STOP = "COMMAND_LIVE_STOP";

    public const string COMMAND_LIVE_START = "COMMAND_LIVE_START";

    public const string COMMAND_LIVE_REPLAY = "COMMAND_LIVE_REPLAY";

    /// <summary>
    /// The matching view message is spelled VIEW_LONGINSTATE_CHANGE; the two names are not derived
    /// from each other.
    /// </summary>
    public const string COMMAND_LOGINSTATE_CHANGE = "COMMAND_LOGINSTATE_CHANGE";
}
/// <summary>
///  View类型消息
/// </summary>
public class LCViewMessage
{
    /// <summary>
    ///  ===播放模块===
    /// </summary>
    public const string VIEW_INIT = "VIEW_INIT";
    /// <summary>
    ///  全屏界面needfull不销毁
    /// </summary>
    public const string VIEW_PLAY_LIVE_CAST_LANDSCAPE = "VIEW_PLAY_LIVE_CAST_LANDSCAPE";

    /// <summary>
    /// View messages carry results back to the UI; for example, VIEW_GET_USER_COUNT carries the
    /// viewer count as an int.
    /// </summary>
    public const string VIEW_GET_RANK_CURRENT = "VIEW_GET_RANK_CURRENT";

    /// <summary>
    /// 主播基本信息
    /// </summary>
    public const string VIEW_GET_ANCHOR_INFO = "VIEW_GET_ANCHOR_INFO";


    /// <summary>
    /// 换房
    /// </summary>
    public const string VIEW_CHANGE_ROOM = "VIEW_CHANGE_ROOM";

    /// <summary>
    /// 加入房间成功
    /// </summary>
    public const string VIEW_CHANGE_ROOM_CALLBACK_SUCCESS = "VIEW_CHANGE_ROOM_CALLBACK_SUCCESS";

    /// <summary>
    /// 加入房间失败
    /// </summary>
    public const string VIEW_CHANGE_ROOM_CALLBACK_FAIL = "VIEW_CHANGE_ROOM_CALLBACK_FAIL";

    /// <summary>
    /// 关注
    /// </summary>
    public const string VIEW_FOLLOW_ANCHOR = "VIEW_FOLLOW_ANCHOR";

    /// <summary>
    /// 取消关注
    /// </summary>
    public const string VIEW_DELETE_FOLLOW = "VIEW_DELETE_FOLLOW";

    /// <summary>
    /// 检查关注
    /// </summary>
    public const string VIEW_CHECK_FOLLOW = "VIEW_CHECK_FOLLOW";

    /// <summary>
    /// 获取礼物
    /// </summary>
    public const string VIEW_GET_GIFT_LIST = "VIEW_GET_GIFT_LIST";

    /// <summary>
    /// View message values share one string space with command values, so a view name must not
    /// equal any command name.
    /// </summary>
    public const string VIEW_RESET_GIFT_LIST = "VIEW_RESET_GIFT_LIST";
    /// <summary>
    /// 获取到用户中奖
    /// </summary>
    public const string VIEW_GET_GIFT_NOTICE = "VIEW_GET_GIFT_NOTICE";
    /// <summary>
    /// 获取用户余额
    /// </summary>
    public const string VIEW_GET_BALANCE = "VIEW_GET_BALANCE";

    /// <summary>
    /// 送礼失败返回
    /// </summary>
    public const string VIEW_SEND_GIFT_ERROR = "VIEW_SEND_GIFT_ERROR";

    /// <summary>
    /// These error and guard messages have no summary; VIEW_CHECK_GUARD carries a bool from
    /// AnchorModel.checkGuard.
    /// </summary>
    public const string VIEW_NO_SEED_ERROR = "VIEW_NO_SEED_ERROR";

    public const string VIEW_NO_SUNNY_ERROR = "VIEW_NO_SUNNY_ERROR";

    public const string VIEW_CLOSE_GIFT_PANEL = "VIEW_CLOSE_GIFT_PANEL";

    public const string VIEW_NO_GUARD_ERROR = "VIEW_NO_GUARD_ERROR";

    public const string VIEW_CHECK_GUARD = "VIEW_CHECK_GUARD";


    /// <summary>
    /// 用户进房间
    /// </summary>
    public const string VIEW_GET_USER_COME_IN = "VIEW_GET_USER_COME_IN";

    /// <summary>
    /// Payload is the room count minus one, as computed in AnchorModel.GetUserCount.
    /// </summary>
    public const string VIEW_GET_USER_COUNT = "VIEW_GET_USER_COUNT";

    public const string VIEW_INIT_USER_INFO = "VIEW_INIT_USER_INFO";

    public const string VIEW_LOGIN_NOTICE = "VIEW_LOGIN_NOTICE";

    public const string VIEW_GET_VOICE_TEXT = "VIEW_GET_VOICE_TEXT";

    /// <summary>
    /// 获取评论
    /// </summary>
    public const string VIEW_GET_COMMENT = "VIEW_GET_COMMENT";

    /// <summary>
    /// 获取快捷消息
    /// </summary>
    public const string VIEW_GET_SHORT_MESSAGE = "VIEW_GET_SHORT_MESSAGE";

    public const string VIEW_LIVE_STOP = "VIEW_LIVE_STOP";

    public const string VIEW_LIVE_START = "VIEW_LIVE_START";

    public const string VIEW_LIVE_REPLAY = "VIEW_LIVE_REPLAY";

    public const string VIEW_OP_KICK = "VIEW_OP_KICK";

    public const string VIEW_OP_MUTE = "VIEW_OP_MUTE";

    public const string VIEW_MUTE_NOTICE = "VIEW_MUTE_NOTICE";

    public const string VIEW_OP_BLOCK = "VIEW_OP_BLOCK";

    /// <summary>
    /// Spelled LONGIN, not LOGIN; listeners must use this exact text.
    /// </summary>
    public const string VIEW_LONGINSTATE_CHANGE = "VIEW_LONGINSTATE_CHANGE";
}
