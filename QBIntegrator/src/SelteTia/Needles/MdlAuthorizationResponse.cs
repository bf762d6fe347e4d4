/*
 * Carries an authorization call's result: an access token, the user's email, the sign-in step
 * details and a client key.
 */
namespace SelteTia.Needles
{
    public class MdlAuthorizationResponse
    {
        public string? AccessToken { get; set; }

        public string? UserEmail { get; set; }

        public MdlSigninRequest? SigninRequest { get; set; }

        public string? ClientKey { get; set; }
    }
}
