/*
 * Holds an access token and a refresh token as plain strings.
 */
namespace AS.Core.Models
{
    public class TokenResponse
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
    }
}
