/*
 * Holds a signed-in user's session on top of the inherited application-user fields: access,
 * refresh and session tokens with their version and issue and expiry times, roles, the service
 * address, port and scheme flag, and the sign-in outcome.
 */
using System;
using System.Collections.Generic;
using SelteTia.Needles;

namespace QBIntegrator.Models.Valravik.Login
{
    public class MdlLogin : SelteTia.Models.ApplicationUser
    {
        public string? AccessToken { get; set; }
        public string? ThumbnailImage { get; set; }
        public List<string>? Roles { get; set; }
        public string? IPAddress { get; set; }
        public int  Port  { get; set; }
        public bool  Ishttps  { get; set; }
        public string? WebServiceVersion { get; set; }
        public string? Message { get; set; }
        public bool  IsAuthenticated  { get; set; }
        /// <summary>
        /// Holds the pending sign-in step details, using the same request shape as the
        /// authorization response.
        /// </summary>
        public MdlSigninRequest? SigninRequest { get; set; }
        public string? Token { get; set; }
        public string? RefreshToken { get; set; }
        public string? TokenVersion { get; set; }
        public DateTime TokenIssuedDateTime { get; set; }
        public DateTime TokenExpirationDateTime { get; set; }
    }
}
