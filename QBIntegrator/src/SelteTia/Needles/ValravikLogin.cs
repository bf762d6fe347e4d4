/*
 * Signs a user in through a Microsoft identity public client and exchanges an Office 365 token for
 * a service token. SigninWithOffice fetches the client id for Common.IntegrationId from the
 * sign-in proxy, builds or reuses the shared Common.PublicClientApp, and runs an interactive token
 * request. LoginWithO365Token posts an Office 365 token with a company id to the proxy, reads
 * claims from the returned access token, and stores the resulting user in Common, the user service
 * and the API base URL. Logout clears every cached account from the shared client app.
 */
using Microsoft.Identity.Client;
using Newtonsoft.Json;
using SelteTia.Configuration;
using SelteTia.Models;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Text;
using System.Threading.Tasks;

namespace SelteTia.Needles
{
    public class ValravikLogin : IValravikLogin
    {
        private IApplicationUser _applicationUser;
        private IAppConfiguration _appConfiguration;
        public ValravikLogin(IApplicationUser applicationUser, IAppConfiguration appConfiguration)
        {
            _applicationUser = applicationUser;
            _appConfiguration = appConfiguration;
        }
        public async Task<AuthenticationResult> SigninWithOffice()
        {
            var clientId = await GetClientId();
            var clientApp = GetClientApp(clientId);
            var scopes = new List<string>
            {
                "api://" + clientId + "/access_as_user",
            };

            //Get the token and recieve it in this variable
            var authResult = await clientApp.AcquireTokenInteractive(scopes).ExecuteAsync();
            return authResult;
        }
        public async Task Logout()
        {
            if (Common.PublicClientApp != null)
            {
                // The list is fetched again after each removal, and the loop ends only when the
                // cache reports no accounts.
                var accounts = (await Common.PublicClientApp.GetAccountsAsync()).ToList();
                while (accounts.Any())
                {
                    await Common.PublicClientApp.RemoveAsync(accounts.First());
                    accounts = (await Common.PublicClientApp.GetAccountsAsync()).ToList();
                }
            }
        }
        private IPublicClientApplication GetClientApp(string clientId)
        {
            // The app is created once and kept in Common; later calls reuse it and ignore the
            // clientId argument, so a different client id takes effect only after
            // Common.PublicClientApp is cleared.
            if (Common.PublicClientApp == null)
            {
                Common.PublicClientApp = PublicClientApplicationBuilder.Create(clientId)
                    .WithRedirectUri("https://login.microsoftonline.com/common/oauth2/nativeclient")
                    .Build();
            }
            return Common.PublicClientApp;
        }
        private async Task<string> GetClientId()
        {
            string baseUrl = Common.SignInProxy;
            var apiUrl = "users/o365connectiondetails/" + Common.IntegrationId;
            // Each call creates and disposes its own HttpClient; the relative path is resolved
            // against the proxy base address, so that base needs a trailing slash to keep its last
            // path segment.
            using (var httpClient = new HttpClient { BaseAddress = new Uri(baseUrl) })
            {
                using (var response = await httpClient.GetAsync(apiUrl))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        var data = await response.Content.ReadAsStringAsync();
                        var loginDetails = JsonConvert.DeserializeObject<O365LoginDetailsResponse>(data);
                        return loginDetails.ClientId;
                    }
                }
            }
            // Reached on any non-success status; the response body is neither read nor logged.
            throw new Exception("Unable to login");
        }
        public async Task LoginWithO365Token(string companyId, string o365Token)
        {
            var request = new O365TokenRequest
            {
                CompanyId = companyId,
                IntegrationId = Common.IntegrationId,
                O365Token = o365Token
            };
            var needleToken = await GetValravikToken(request);
            // Token and AccessToken get the same access token, while port, https flag and IP
            // address come from the response metadata.
            var needleApiUser = new MdlLogin()
            {
                Token = needleToken.result.AccessToken,
                IsAuthenticated = true,
                Port = needleToken.metadata.port,
                Ishttps = needleToken.metadata.is_https,
                AccessToken = needleToken.result.AccessToken,
                IPAddress = needleToken.metadata.ip_address,
            };
            // ReadToken only parses the JWT and does not check its signature or expiry.
            var tokenS = new JwtSecurityTokenHandler().ReadToken(needleToken.result.AccessToken) as JwtSecurityToken;
            // First throws InvalidOperationException if any of the three claims is absent, and
            // Common.NeedleApiUser is then left unchanged.
            needleApiUser.FirmId = tokenS.Claims.First(claim => claim.Type == "FirmId").Value;
            needleApiUser.UserId = tokenS.Claims.First(claim => claim.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/sid").Value;
            needleApiUser.UserName = tokenS.Claims.First(claim => claim.Type == "unique_name").Value;
            Common.NeedleApiUser = needleApiUser;
            // The API address must be stored before GetValravikAPI is read back two lines below.
            _appConfiguration.SetValravikAPI(Common.NeedleApiUser.IPAddress, Common.NeedleApiUser.Ishttps);
            _applicationUser.SetApplicationUser(Common.NeedleApiUser);
            Common.NeedleApiBaseUrl = _appConfiguration.GetValravikAPI();
        }
        private async Task<O365LoginResponse> GetValravikToken(O365TokenRequest o365TokenRequest)
        {
            string baseUrl = Common.SignInProxy;
            var apiUrl = "users/signinwitho365token";
            using (var httpClient = new HttpClient { BaseAddress = new Uri(baseUrl) })
            {
                var stringdata = JsonConvert.SerializeObject(o365TokenRequest);
                using (var content = new StringContent(stringdata, Encoding.UTF8, "application/json"))
                {
                    using (var response = await httpClient.PostAsync(apiUrl, content))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            var data = await response.Content.ReadAsStringAsync();
                            var token = JsonConvert.DeserializeObject<O365LoginResponse>(data);
                            return token;
                        }
                    }
                }
            }
            throw new Exception("Unable to login");
        }
    }
}
