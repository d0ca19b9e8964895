/*
 * Loads login state into UserGlobal when the USER area receives GET_LOGIN_INFO. UserModule
 * subscribes itself to the user observer when added to ModuleManager and unsubscribes when
 * removed. GetLoginInfo reads a JSON string from the current data environment, parses it into
 * UserDataJson and copies its fields into the globals. It then sets USER_LOGIN to false when
 * avatar and nickname are both empty, or when user id and session id are both empty.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Field names must match the JSON keys exactly, because JsonUtility fills public fields by name.
/// </summary>
public class UserDataJson
{
    public string Avatar = string.Empty;
    public string NickName = string.Empty;
    public string UserId = string.Empty;
    public string SessId = string.Empty;
    public bool isVeltatiaVip = false;
}

public class UserModule : VeltaTiaBusinessModule
{
    public UserModule()
    {
    }

    public override void OnBusinessAdd()
    {
        base.OnBusinessAdd();
        MessageCenter.Instance
            .GetObserver(AreaCode.USER).Add(UserEvent.GET_LOGIN_INFO, this);
    }

    public override void OnBusinessRemove()
    {
        base.OnBusinessRemove();
        MessageCenter.Instance
            .GetObserver(AreaCode.USER).Remove(UserEvent.GET_LOGIN_INFO, this);
    }

    public override void Execute(string eventCode, object message)
    {
        base.Execute(eventCode, message);
        switch (eventCode)
        {
            case UserEvent.GET_LOGIN_INFO:
                GetLoginInfo();
                break;
        }
    }

    public void GetLoginInfo()
    {
        string loginStr = VeltaTiaEnvironment.Instance.CurrentDataEnvironment.GetLoginInfo();
        Debug.Log("loginStr received : " + !string.IsNullOrEmpty(loginStr));
        UserDataJson data = new UserDataJson();

        //用户未登录
        if (string.IsNullOrEmpty(loginStr))
        {
            UserGlobal.USER_AVATAR = data.Avatar;
            UserGlobal.USER_NICKNAME = data.NickName;
            UserGlobal.USER_USERID = data.UserId;
            UserGlobal.USER_SESSID = data.SessId;
            UserGlobal.IS_VELTATIA_VIP = data.isVeltatiaVip;
            UserGlobal.USER_LOGIN = false;
            return;
        }

        //用户已登录
        data = JsonUtility.FromJson<UserDataJson>(loginStr);
        UserGlobal.USER_AVATAR = data.Avatar;
        UserGlobal.USER_NICKNAME = data.NickName;
        UserGlobal.USER_USERID = data.UserId;
        UserGlobal.USER_SESSID = data.SessId;
        UserGlobal.IS_VELTATIA_VIP = data.isVeltatiaVip;
        UserGlobal.USER_LOGIN = true;

        //没有获取到 用户昵称和头像  默认未登录
        if (string.IsNullOrEmpty(data.Avatar) && string.IsNullOrEmpty(data.NickName))
        {
            UserGlobal.USER_LOGIN = false;
            // Both ids are cleared to empty when each is the literal text "(null)", but only when
            // avatar and nickname are also empty; otherwise such ids are kept as given.
            if (data.UserId == "(null)" && data.SessId == "(null)")
            {
                UserGlobal.USER_USERID = string.Empty;
                UserGlobal.USER_SESSID = string.Empty;
            }
        }

        //获取昵称和头像正常  但是无 uesrid  或 sessid 则视为未登录
        if (string.IsNullOrEmpty(data.UserId) && string.IsNullOrEmpty(data.SessId))
        {
            UserGlobal.USER_LOGIN = false;
        }
    }
}
