/*
 * Event code dispatched to the USER area to load login info.
 */
using UnityEngine;

public class UserEvent
{
    public const string GET_LOGIN_INFO = "GET_LOGIN_INFO"; //获取登录信息
}
