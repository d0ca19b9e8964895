/*
 * Menu data: a title, its ListMenuVo entries and a user-video flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class VideoListMenuValueObject
{
    public string title; //菜单标题
    public List<ListMenuVo> menuList; //菜单列表
    public bool isUserVideo;
}
