/*
 * Signs the user in to the backend API through a sign-in proxy and stores the login in shared
 * Common state. One path posts a user, password and company to the proxy and copies the returned
 * metadata and tokens onto an MdlLogin. The other path fetches a client id from the proxy, gets an
 * Office 365 token interactively with MSAL, and exchanges it at the proxy. It then saves the login
 * in Common.NeedleApiUser and sets the API base URL. In both paths the access token's JWT claims
 * fill user, firm, version and lifetime fields. Any HTTP failure becomes the exception from
 * Unauthorized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Identity.Client;
using Newtonsoft.Json;
using QBIntegrator.HttpClient;
using SelteTia.Configuration;
using SelteTia.Models;
using QBIntegrator.Models.Valravik.Login;
using SelteTia.Needles;
using System.Security.Claims;
using System.IdentityModel.Tokens.Jwt;
using System.Windows.Forms;
using AS.Core.Exceptions;
using Common = SelteTia.Common;

namespace QBIntegrator.ClientHelpers.Valravik
{
    public class ValravikLogin : IValravikLogin
    {
        private readonly IApplicationUser _applicationUser;
        private readonly IAppConfiguration _appConfiguration;
        private readonly IHttpClientHelperFactory _httpClientHelperFactory;

        /// <summary>
        /// Both endpoints are relative paths appended to Common.SignInProxy.
        /// </summary>
        private const string PROXY_URL_ENDPOINT = "users/signin";
        private const string OFFICE365_ENDPOINT = "users/signinwitho365token";
        public ValravikLogin(IApplicationUser applicationUser, IAppConfiguration appConfiguration, IHttpClientHelperFactory httpClientHelperFactory)
        {
            _applicationUser = applicationUser;
            _appConfiguration = appConfiguration;
            _httpClientHelperFactory = httpClientHelperFactory;
        }

        public async Task<AuthenticationResult> SigninWithOffice()
        {
            var clientId = await GetClientId();

            IPublicClientApplication app = GetClientApp(clientId);

            var uri = $"api://{clientId}/access_as_user";

            var Scopes = new List<string>();
            Scopes.Add(uri);

            var result = await app.AcquireTokenInteractive(Scopes).ExecuteAsync();

            return result;
        }

        /// <summary>
        /// Removes cached accounts one at a time and reads the list again after each removal until
        /// it is empty; with no client app, nothing happens.
        /// </summary>
        public async Task Logout()
        {
            if (Common.PublicClientApp != null)
            {
                var accounts = (await Common.PublicClientApp.GetAccountsAsync()).ToList();

                while (accounts.Any())
                {
                    await Common.PublicClientApp.RemoveAsync(accounts.First());
                    accounts = (await Common.PublicClientApp.GetAccountsAsync()).ToList();
                }
            }
        }

        /// <summary>
        /// The app is built once and cached in Common; later calls return that app even if they
        /// pass a different client id.
        /// </summary>
        private static IPublicClientApplication GetClientApp(string clientId)
        {
            if(Common.PublicClientApp == null)
            {
                Common.PublicClientApp = PublicClientApplicationBuilder.Create(clientId)
                                        .WithRedirectUri("https://login.microsoftonline.com/common/oauth2/nativeclient")
                                        .Build();
            }

            return Common.PublicClientApp;
        }

        /// <summary>
        /// Requests the Office 365 connection details for Common.IntegrationId from the sign-in
        /// proxy and returns only their ClientId.
        /// </summary>
        private async Task<string> GetClientId()
        {
            var Proxy = Common.SignInProxy;
            var Url = "users/o365connectiondetails/" + Common.IntegrationId;
            var httpClientHelperFactory = _httpClientHelperFactory.GetHelper("","");

            var response = httpClientHelperFactory.GetData(Proxy + Url);

            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                var O365LoginResult = JsonConvert.DeserializeObject<O365LoginDetailsResponse>(content);

                return O365LoginResult.ClientId;
            }
            else
            {
                throw Unauthorized();
            }

        }

        /// <summary>
        /// Exchanges an Office 365 token for an API token at the proxy. Because GetValravikToken
        /// throws when the call fails, the login below is always marked authenticated.
        /// </summary>
        public async Task LoginWithO365Token(string companyId, string o365Token)
        {
            var o365TokenRequest = new O365TokenRequest
            {
                CompanyId = companyId,
                IntegrationId = Common.IntegrationId,
                O365Token = o365Token
            };

            var valravikTokenResponse = await GetValravikToken(o365TokenRequest);

            // Token and AccessToken hold the same value here.
            var mdlLoginResult = new MdlLogin
            {
                Token = valravikTokenResponse.result.AccessToken,
                IsAuthenticated = true,
                Port = valravikTokenResponse.metadata.port,
                Ishttps = valravikTokenResponse.metadata.is_https,
                AccessToken = valravikTokenResponse.result.AccessToken,
                IPAddress = valravikTokenResponse.metadata.ip_address
            };

            ExtractLoginInfoFromToken(mdlLoginResult, valravikTokenResponse.result.AccessToken);

            Common.NeedleApiUser = mdlLoginResult;
            // The IP address and https flag are written to configuration first and then read back
            // into NeedleApiBaseUrl, which RefreshTokenAsync later posts to; the port is not
            // passed.
            _appConfiguration.SetValravikAPI(Common.NeedleApiUser.IPAddress, Common.NeedleApiUser.Ishttps);
            _applicationUser.SetApplicationUser(Common.NeedleApiUser);

            Common.NeedleApiBaseUrl = _appConfiguration.GetValravikAPI();
        }

        private async Task<O365LoginResponse> GetValravikToken(O365TokenRequest o365TokenRequest)
        {
            var response = await PostSignInRequest(Common.SignInProxy, OFFICE365_ENDPOINT, JsonConvert.SerializeObject(o365TokenRequest));
            
            if (response.IsSuccessStatusCode)
            {
                var O365LoginResult = JsonConvert.DeserializeObject<O365LoginResponse>(response.Content);
                return O365LoginResult;
            }
            else
            {
                throw Unauthorized();
            }
        }

        /// <summary>
        /// Begins with an unauthenticated result and returns it, with only Token filled, in these
        /// cases: the status is not exactly 200 (for example 204), the body is empty, the metadata
        /// status is not 200, or the message differs from the exact expected text.
        /// </summary>
        public async Task<MdlLogin> APISignIn(string strUser, string strPassword, string strCompanyId)
        {
            var mdl = new MdlLogin { IsAuthenticated = false, Message = "User and/or password are incorrect" };

            var token = GetToken(strUser, strPassword);
            // ClientKey is read from the per-user application data registry and becomes an empty
            // string when it is missing.
            var ApiRequest = new ApiSignInRequest()
            {
                Token = token,
                CompanyId = strCompanyId,
                ClientKey = Application.UserAppDataRegistry.GetValue("ClientKey")?.ToString() ?? "",
                IntegrationId = Common.IntegrationId
            };

            var apiResult = await PostSignInRequest(Common.SignInProxy, PROXY_URL_ENDPOINT, JsonConvert.SerializeObject(ApiRequest));

            mdl.Token = token;

            if (apiResult.StatusCode != System.Net.HttpStatusCode.OK || string.IsNullOrEmpty(apiResult.Content))
                return mdl;

            var ApiContent = JsonConvert.DeserializeObject<ApiLoginResponse>(apiResult.Content);

            if (ApiContent == null || ApiContent.Metadata.Status != 200 || ApiContent.Metadata.Message != "Login response forwarded successfully")
                return mdl;

            mdl.CompanyId = strCompanyId;
            mdl.Message = ApiContent.Metadata.Message;
            mdl.IsAuthenticated = true;

            // The metadata is set first so that the token's FirmId claim, read in SetLoginResult,
            // overwrites the metadata's FirmId.
            SetLoginMetadata(mdl, ApiContent);

            SetLoginResult(mdl, ApiContent.Result);

            return mdl;
        }

        private static string GetToken(string strUser, string strPassword)
        {
            // Example: user "ann" and password "pw" give the text {key:"ann", secret:"pw"}, which
            // is then passed through Common.Base64Encode.
            var encryptFrom = "{key:\"" + strUser + "\", secret:\"" + strPassword + "\"}";
            
            var token = Common.Base64Encode(encryptFrom);

            return token;
        }

        /// <summary>
        /// Throws on any non-success status, so a returned response always has IsSuccessStatusCode
        /// true. The body is read into a string.
        /// </summary>
        private async Task<NeedleAPIResponse> PostSignInRequest(string baseUrl, string url, string bodyContent)
        {
            var httpClientHelper = _httpClientHelperFactory.GetHelper("","");

            var httpResponse = httpClientHelper.PostData<string>(baseUrl + url, bodyContent);

            if (!httpResponse.IsSuccessStatusCode) throw Unauthorized();

            var apiResponse = new NeedleAPIResponse()
            {
                Content = await httpResponse.Content.ReadAsStringAsync(),
                IsSuccessStatusCode = httpResponse.IsSuccessStatusCode,
                StatusCode = httpResponse.StatusCode,
                StatusMessage = httpResponse.ReasonPhrase,
            };

            return apiResponse;
        }

        private static void SetLoginMetadata(MdlLogin mdlLogin, ApiLoginResponse apiResponse)
        {
            mdlLogin.IPAddress = apiResponse.Metadata.IpAddress;
            mdlLogin.Port = apiResponse.Metadata.Port;
            mdlLogin.Ishttps = apiResponse.Metadata.IsHttps;
            mdlLogin.WebServiceVersion = apiResponse.Metadata.WebServiceVersion;
            mdlLogin.FirmId = apiResponse.Metadata.FirmId;
        }

        /// <summary>
        /// A null result changes nothing. With an empty access token, the tokens are copied but the
        /// claim fields keep their old values.
        /// </summary>
        private static void SetLoginResult(MdlLogin mdlLogin, LogInResult mdlResult)
        {
            if (mdlResult == null)
                return;

            mdlLogin.SigninRequest = mdlResult.SigninRequest;
            mdlLogin.AccessToken = mdlResult.AccessToken;
            mdlLogin.RefreshToken = mdlResult.RefreshToken;

            if (!string.IsNullOrEmpty(mdlResult.AccessToken))
                ExtractLoginInfoFromToken(mdlLogin, mdlResult.AccessToken);
        }

        /// <summary>
        /// ReadToken parses the JWT without checking its signature. First throws when the FirmId,
        /// sid or unique_name claim is missing, while TokenVersion is optional.
        /// </summary>
        private static void ExtractLoginInfoFromToken(MdlLogin mdlLogin, string accessToken)
        {
            var handler = new JwtSecurityTokenHandler();

            var jsonToken = handler.ReadToken(accessToken);

            var tokenS = jsonToken as JwtSecurityToken;

            mdlLogin.FirmId = tokenS.Claims.First(a => a.Type == "FirmId").Value;
            mdlLogin.UserId = tokenS.Claims.First(a => a.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/sid").Value;
            mdlLogin.UserName = tokenS.Claims.First(a => a.Type == "unique_name").Value;
            // Optional claim for edge cases - say like one user session is still active and upgrade happened in the middle of the session.
            // Which can cause the user to get some API authorization errors - which are not valid & accurate.
            var tokenVersion = tokenS.Claims.FirstOrDefault(a => a.Type == "TokenVersion")?.Value;
            ValidateTokenVersion(mdlLogin, tokenVersion);

            // ValidFrom and ValidTo come from the token's time claims as UTC values.
            mdlLogin.TokenIssuedDateTime = tokenS.ValidFrom;
            mdlLogin.TokenExpirationDateTime = tokenS.ValidTo;
        }

        /// <summary>
        /// Posts to NeedleApiBaseUrl plus "refreshToken" with no separator added. The new tokens
        /// then go through SetLoginResult, so claims are read again and the token version is
        /// checked.
        /// </summary>
        public async Task RefreshTokenAsync(MdlLogin mdlLogin)
        {
            var vmRefreshRequest = new ApiLoginViewModel()
            {
                RefreshToken = mdlLogin.RefreshToken,
                AccessToken = mdlLogin.AccessToken
            };

            var response = await PostSignInRequest(Common.NeedleApiBaseUrl, "refreshToken", JsonConvert.SerializeObject(vmRefreshRequest));
            var mdlTokens = JsonConvert.DeserializeObject<LogInResult>(response.Content);

            SetLoginResult(mdlLogin, mdlTokens);
        }

        /// <summary>
        /// Throws only when both the stored and the new version are non-blank and differ. Example:
        /// stored "3" with new "4" throws. Stored null with new "4" stores "4", and stored "3" with
        /// no claim clears the stored value.
        /// </summary>
        private static void ValidateTokenVersion(MdlLogin mdlLogin, string tokenVersion)
        {
            if (!string.IsNullOrWhiteSpace(tokenVersion) && !string.IsNullOrWhiteSpace(mdlLogin.TokenVersion)
                && mdlLogin.TokenVersion != tokenVersion)
            {
                throw Unauthorized();
            }

            mdlLogin.TokenVersion = tokenVersion;
        }

        /// <summary>
        /// Returns the exception instead of throwing it, so each caller writes "throw
        /// Unauthorized()".
        /// </summary>
        private static Exception Unauthorized()
        {
            return PublishableException<UnauthorizedError, UnauthorizedException>.FromError(new UnauthorizedError());
        }
        
        /// <summary>
        /// Request body for the password sign-in, serialized with Newtonsoft so the property names
        /// become the JSON keys.
        /// </summary>
        private sealed class ApiSignInRequest
        {
            public string Token { get; set; }
            public string CompanyId { get; set; }
            public string ClientKey { get; set; }
            public string IntegrationId { get; set; }
        }

        /// <summary>
        /// Request body for the token refresh, carrying both the current access token and the
        /// refresh token.
        /// </summary>
        private sealed class ApiLoginViewModel
        {
            public string AccessToken { get; set; }
            public string RefreshToken { get; set; }
        }
    }
}
