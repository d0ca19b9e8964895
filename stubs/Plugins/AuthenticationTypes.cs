// Stand-in for BestHTTP's AuthenticationTypes, needed only by src/BestHTTP/Authentication/Credentials.cs
// (which defaults to Unknown).
namespace BestHTTP.Authentication
{
    public enum AuthenticationTypes
    {
        Unknown,
        Basic,
        Digest
    }
}
