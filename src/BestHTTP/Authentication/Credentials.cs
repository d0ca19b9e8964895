/*
 * Holds an authentication type with a user name and password; the properties have private setters,
 * so the values are fixed once a constructor runs.
 */
namespace BestHTTP.Authentication
{
    /// <summary>
    /// https://tools.ietf.org/html/rfc7617
    /// </summary>
    public sealed class Credentials
    {
        /// <summary>
        /// Shortcut for callers without a scheme; Type becomes AuthenticationTypes.Unknown.
        /// </summary>
        public Credentials(string userName, string password)
            :this(AuthenticationTypes.Unknown, userName, password)
        {}

        public Credentials(AuthenticationTypes type, string userName, string password)
        {
            this.Type = type;
            this.UserName = userName;
            this.Password = password;
        }

        public AuthenticationTypes Type { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
    }
}
