/// <summary>
/// The logged-in user, as UserModule reads it from the host's login info. Until then nobody is
/// logged in and the texts are empty.
/// </summary>
public static class UserGlobal
{
    public static bool USER_LOGIN = false;
    public static string USER_USERID = string.Empty;
    public static string USER_SESSID = string.Empty;
    public static string USER_NICKNAME = string.Empty;
    public static string USER_AVATAR = string.Empty;
    public static bool IS_VELTATIA_VIP = false;
}
