/*
 * Event codes for the VIDEO_LIST area, mostly grouped as a request with its matching completion,
 * or as a get and set pair. Each value equals its constant name, so Execute only needs a string
 * match.
 */
using UnityEngine;

public class VideoListEvent
{
    public const string INIT_MAIN_PAGE_USER_MENU = "INIT_MAIN_PAGE_USER_MENU"; //获取主页面用户菜单
    public const string INIT_MAIN_PAGE_USER_MENU_COMPLETE = "INIT_MAIN_PAGE_USER_MENU_COMPLETE"; //获取主页面用户菜单请求结束

    public const string INIT_VIDEO_REQUEST = "INIT_VIDEO_REQUEST"; //获取视频请求
    public const string INIT_VIDEO_REQUEST_COMPLETE = "INIT_VIDEO_REQUEST_COMPLETE"; //视频请求结束

    public const string GET_SELECT_VIDEO_LIST = "GET_SELECT_VIDEO_LIST"; //获取精选视频数据
    public const string SET_SELECT_VIDEO_LIST = "SET_SELECT_VIDEO_LIST"; //设置精选视频数据

    public const string GET_VIDEO_LIST = "GET_VIDEO_LIST"; //获取视频列表
    public const string SET_VIDEO_LIST = "SET_VIDEO_LIST"; //设置视频列表

    public const string RESET_CACHED_PAGE = "RESET_CACHED_PAGE"; //重置缓存页数
    public const string RESET_USER_DATA_VALID = "RESET_USER_DATA_VALID"; //重置用户视频缓存时间
}
