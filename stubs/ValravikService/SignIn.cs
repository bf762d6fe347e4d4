// Stand-in for the case-management web service and its sign-in proxy: password, Office 365, second-factor and refresh sign-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ValravikService
{
    public partial class ValravikServer
    {
        private static readonly TimeSpan TokenLifetime = TimeSpan.FromHours(1);

        private Reply SignInRoute(Call call)
        {
            var path = call.Path.ToLowerInvariant();
            if (call.Method == "GET" && path.StartsWith("users/o365connectiondetails/"))
                return Ok(new JObject { ["ClientId"] = _data["firm"]?["O365ClientId"] });
            if (call.Method != "POST")
                return NotFound(call.Path);

            switch (path)
            {
                case "users/signin": return SignIn(ParseObject(call));
                case "users/signinwitho365token": return SignInWithO365(ParseObject(call));
                case "users/twofactor/sendcode": return SendCode(ParseObject(call));
                case "users/twofactor/verify": return Verify(ParseObject(call));
                case "refreshtoken": return Refresh(ParseObject(call));
                default: return NotFound(call.Path);
            }
        }

        /// <summary>
        /// Token is base64 of a loose JSON <c>{key:"user", secret:"password"}</c>. A user who needs a
        /// second factor gets Result.SigninRequest and no tokens until a ClientKey from
        /// users/twofactor/verify comes with the request.
        /// </summary>
        private Reply SignIn(JObject request)
        {
            var user = UserFromToken((string)request["Token"]);
            if (user == null || !IsFirmCompany((string)request["CompanyId"]))
                return SignInFailed("User and/or password are incorrect");

            if ((bool?)user["TwoFactor"] == true)
            {
                var clientKey = (string)request["ClientKey"];
                if (string.IsNullOrEmpty(clientKey) || !_clientKeys.TryGetValue(clientKey, out var keyUser) || keyUser != user)
                {
                    return Ok(new JObject
                    {
                        ["metadata"] = Metadata(200, SignedIn),
                        ["result"] = new JObject { ["SigninRequest"] = TwoFactorRequired(user) }
                    });
                }
            }

            return Ok(new JObject { ["metadata"] = Metadata(200, SignedIn), ["result"] = IssueTokens(user) });
        }

        /// <summary>
        /// The Office 365 token is read, not validated: a JWT whose upn, unique_name,
        /// preferred_username or email names a known user's e-mail or user name.
        /// </summary>
        private Reply SignInWithO365(JObject request)
        {
            var claims = ReadJwtPayload((string)request["O365Token"]);
            var names = new[] { "upn", "unique_name", "preferred_username", "email" }
                .Select(c => (string)claims?[c]).Where(n => !string.IsNullOrEmpty(n)).ToList();
            var user = Users().FirstOrDefault(u => names.Any(n => Is(u["Email"], n) || Is(u["UserName"], n)));
            if (user == null || !IsFirmCompany((string)request["CompanyId"]))
                return Unauthorized();

            return Ok(new JObject { ["metadata"] = Metadata(200, SignedIn), ["result"] = IssueTokens(user) });
        }

        private Reply SendCode(JObject request)
        {
            var user = TwoFactorUser(request);
            if (user == null)
                return Unauthorized();
            var fragment = (string)request["Fragment"];
            if (!Fragments(user).Contains(fragment))
                return BadRequest("Unknown contact");
            user["CodeSentTo"] = fragment;
            return Ok(new JObject { ["Status"] = "CodeSent", ["Message"] = "A code was sent to " + fragment });
        }

        /// <summary>The code the real service would text is the user's Otp in data.json.</summary>
        private Reply Verify(JObject request)
        {
            var user = TwoFactorUser(request);
            if (user == null)
                return Unauthorized();
            if (string.IsNullOrEmpty((string)request["Otp"]) || (string)request["Otp"] != (string)user["Otp"])
                return BadRequest("The code is incorrect");

            var clientKey = Guid.NewGuid().ToString("N");
            _clientKeys[clientKey] = user;
            return Ok(new JObject { ["ClientKey"] = clientKey, ["UserEmail"] = user["Email"] });
        }

        /// <summary>Exchanges a refresh token this server issued for new tokens; the old pair stops working.</summary>
        private Reply Refresh(JObject request)
        {
            var refreshToken = (string)request["RefreshToken"];
            if (string.IsNullOrEmpty(refreshToken) || !_refreshTokens.TryGetValue(refreshToken, out var user))
                return Unauthorized();
            _refreshTokens.Remove(refreshToken);
            var accessToken = (string)request["AccessToken"];
            if (!string.IsNullOrEmpty(accessToken))
                _accessTokens.Remove(accessToken);
            return Ok(IssueTokens(user));
        }

        private JObject UserByAccessToken(string authorization)
        {
            const string bearer = "Bearer ";
            if (authorization == null || !authorization.StartsWith(bearer, StringComparison.OrdinalIgnoreCase))
                return null;
            var token = authorization.Substring(bearer.Length).Trim();
            if (!_accessTokens.TryGetValue(token, out var session))
                return null;
            if (session.Expires < DateTime.UtcNow)
            {
                _accessTokens.Remove(token);
                return null;
            }
            return session.User;
        }

        private JObject IssueTokens(JObject user)
        {
            var now = DateTimeOffset.UtcNow;
            var claims = new JObject
            {
                ["FirmId"] = _data["firm"]?["FirmId"],
                ["http://schemas.xmlsoap.org/ws/2005/05/identity/claims/sid"] = user["UserId"],
                ["unique_name"] = user["UserName"],
                ["email"] = user["Email"],
                ["TokenVersion"] = "1",
                ["nbf"] = now.ToUnixTimeSeconds(),
                ["iat"] = now.ToUnixTimeSeconds(),
                ["exp"] = now.Add(TokenLifetime).ToUnixTimeSeconds(),
                ["jti"] = Guid.NewGuid().ToString("N")
            };
            var accessToken = Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Base64Url(claims.ToString(Formatting.None)) + ".";
            var refreshToken = Guid.NewGuid().ToString("N");

            _accessTokens[accessToken] = new Session { User = user, Expires = now.Add(TokenLifetime).UtcDateTime };
            _refreshTokens[refreshToken] = user;
            return new JObject { ["SigninRequest"] = null, ["AccessToken"] = accessToken, ["RefreshToken"] = refreshToken };
        }

        /// <summary>Both the snake_case names of the proxy and the PascalCase ones are written.</summary>
        private JObject Metadata(int status, string message) => new JObject
        {
            ["status"] = status,
            ["message"] = message,
            ["ip_address"] = IpAddress,
            ["IpAddress"] = IpAddress,
            ["port"] = Port,
            ["is_https"] = false,
            ["IsHttps"] = false,
            ["web_service_version"] = _data["firm"]?["WebServiceVersion"],
            ["WebServiceVersion"] = _data["firm"]?["WebServiceVersion"],
            ["FirmId"] = _data["firm"]?["FirmId"]
        };

        private Reply SignInFailed(string message) => Ok(new JObject { ["metadata"] = Metadata(401, message), ["result"] = null });

        private static JObject TwoFactorRequired(JObject user) => new JObject
        {
            ["Status"] = "TwoFactorRequired",
            ["Message"] = "A verification code is required",
            ["Deadline"] = DateTime.UtcNow.AddMinutes(10).ToString("o"),
            ["Fragments"] = new JArray(Fragments(user))
        };

        /// <summary>Masked contacts: "***-***-4567" for the mobile, "a***@demofirm.test" for the e-mail.</summary>
        private static List<string> Fragments(JObject user)
        {
            var fragments = new List<string>();
            var mobile = (string)user["Mobile"];
            if (!string.IsNullOrEmpty(mobile) && mobile.Length >= 4)
                fragments.Add("***-***-" + mobile.Substring(mobile.Length - 4));
            var email = (string)user["Email"];
            var at = email?.IndexOf('@') ?? -1;
            if (at > 0)
                fragments.Add(email[0] + "***" + email.Substring(at));
            return fragments;
        }

        private JObject TwoFactorUser(JObject request)
        {
            var user = UserFromToken((string)request["Token"]);
            var firmId = (string)request["FirmId"];
            var firmMatches = Is(_data["firm"]?["FirmId"], firmId) || IsFirmCompany(firmId);
            return user != null && (bool?)user["TwoFactor"] == true && firmMatches ? user : null;
        }

        private JObject UserFromToken(string token)
        {
            if (string.IsNullOrEmpty(token))
                return null;
            JObject credentials;
            try
            {
                credentials = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(token)));
            }
            catch (Exception ex) when (ex is FormatException || ex is JsonException)
            {
                return null;
            }
            var userName = (string)credentials["key"];
            var password = (string)credentials["secret"];
            return Users().FirstOrDefault(u => (Is(u["UserName"], userName) || Is(u["Email"], userName)) && (string)u["Password"] == password);
        }

        private IEnumerable<JObject> Users() => (_data["users"] as JArray ?? new JArray()).OfType<JObject>();

        private bool IsFirmCompany(string companyId) => Is(_data["firm"]?["CompanyId"], companyId);

        private static bool Is(JToken token, string text) =>
            !string.IsNullOrEmpty(text) && string.Equals((string)token, text.Trim(), StringComparison.OrdinalIgnoreCase);

        private static JObject ReadJwtPayload(string jwt)
        {
            var parts = (jwt ?? "").Split('.');
            if (parts.Length < 2)
                return null;
            try
            {
                var payload = parts[1].Replace('-', '+').Replace('_', '/');
                payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
                return JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload)));
            }
            catch (Exception ex) when (ex is FormatException || ex is JsonException)
            {
                return null;
            }
        }

        private static string Base64Url(string text) =>
            Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }
}
