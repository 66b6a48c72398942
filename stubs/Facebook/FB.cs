// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the signed-in Facebook user, if any.
// Nobody is signed in unless a caller sets AccessToken.CurrentAccessToken.
namespace Facebook.Unity
{
    public static class FB
    {
        /// <summary>True while a Facebook access token is present.</summary>
        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }
    }

    /// <summary>The token of a signed-in Facebook user.</summary>
    public class AccessToken
    {
        public AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }

        public static AccessToken CurrentAccessToken { get; set; }

        public string TokenString { get; private set; }

        public string UserId { get; private set; }
    }
}
