/*
 * Hands out an access token for Valravik API calls, obtaining or renewing it lazily inside
 * GetAccessToken. A non-null login model marks API-key mode, where renewal posts the login again
 * to /api/login. Otherwise a stored refresh token is posted to /refreshtoken. A token is renewed
 * once it expires within ten minutes, and the token fields are overwritten in place by each
 * renewal.
 */
using System;
using System.Threading.Tasks;
using AS.Core.Enums;
using AS.Core.Interfaces;
using AS.Core.Models;
using AS.Core.Tokens;
using Newtonsoft.Json;

namespace AS.Core.ValravikAccess
{
    public class RefreshTokenRequest
    {
        public string RefreshToken { get; set; }
        public string AccessToken { get; set; }
    }

    /// <summary>
    /// Class made to encapsulate login and refreshtoken endpoints
    /// It will check the expiration of the accesstoken and refresh if
    /// necessary.
    /// Initialize when getting the access and refresh tokens from headers.
    /// </summary>
    public class ValravikAccessHelper : IValravikAccessHelper
    {
        string? _accessToken;
        string? _refreshToken;
        private readonly Guid? _staffId;
        private readonly IHttpClientHelperFactory _httpClientHelperFactory;
        private readonly ITokenReaderFactory _tokenReaderFactory;
        private readonly ExternalUserLoginModel _externalUserLoginVm;

        /// <summary>
        /// This is the renewal margin: a token expiring in 5 minutes is renewed, while one expiring
        /// in 15 minutes is kept.
        /// </summary>
        private static readonly TimeSpan RequiredDuration = new(0, 0, 10, 0);

        public ValravikAccessHelper(string? accessToken, string? refreshToken, IHttpClientHelperFactory httpClient,
            ITokenReaderFactory tokenReaderFactory, IValravikUrlHelper valravikUrlHelper)
        {
            _accessToken = accessToken;
            _refreshToken = refreshToken;
            _httpClientHelperFactory = httpClient;
            _tokenReaderFactory = tokenReaderFactory;
            ValravikUrlHelper = valravikUrlHelper;
        }

        /// <summary>
        /// API-key mode built from an existing token: the staff id and firm id are read from it, so
        /// each re-login acts for the same staff member and firm.
        /// </summary>
        public ValravikAccessHelper(string accessToken, IHttpClientHelperFactory httpClient,
            ITokenReaderFactory tokenReaderFactory, IValravikUrlHelper valravikUrlHelper, Guid apiKey, Guid? integrationId)
        {
            _accessToken = accessToken;
            _httpClientHelperFactory = httpClient;
            _tokenReaderFactory = tokenReaderFactory;
            ValravikUrlHelper = valravikUrlHelper;

            var reader = _tokenReaderFactory.GetTokenReader(_accessToken);
            _staffId = reader.GetStaffId();
            _externalUserLoginVm = new() {
                Apikey = apiKey, 
                IntakeFirmId = reader.GetFirmId(),
                LoginLocation = LoginLocation.ThirdParty,
                IntegrationId = integrationId
            };
        }
        
        /// <summary>
        /// No token is supplied, so the first GetAccessToken call logs in; tenantId must parse as a
        /// Guid or Guid.Parse throws.
        /// </summary>
        public ValravikAccessHelper(string tenantId, Guid integrationId, Guid apiKey, Guid? staffId, IHttpClientHelperFactory httpClient,
            ITokenReaderFactory tokenReaderFactory, IValravikUrlHelper valravikUrlHelper)
        {
            _externalUserLoginVm = new() {
                Apikey = apiKey,
                IntakeFirmId = Guid.Parse(tenantId),
                LoginLocation = LoginLocation.ThirdParty,
                IntegrationId = integrationId
            };
            _staffId = staffId;
            _httpClientHelperFactory = httpClient;
            _tokenReaderFactory = tokenReaderFactory;
            ValravikUrlHelper = valravikUrlHelper;
        }
        
        /// <summary>
        /// A freshly obtained token still goes through the expiry check, so one that is already
        /// close to expiry is replaced at once.
        /// </summary>
        public async Task<string?> GetAccessToken()
        {
            if(_accessToken == null)
            {
                await InitializeAccessToken();
            }
            await RefreshTokenIfNeeded();
            return _accessToken;
        }

        public IValravikUrlHelper ValravikUrlHelper { get; }

        private async Task InitializeAccessToken()
        {
            var url = "/api/login";
            if (_staffId.HasValue)
            {
                url += $"?StaffId={_staffId}";
            }
            var result = await new RequestClientHelper(ValravikUrlHelper, _httpClientHelperFactory).PostDataToApi<ExternalUserLoginModel, TokenResponse>(url, _externalUserLoginVm);
            // The login response carries a "Bearer " prefix, which is stripped so the stored value
            // can be read by the token reader; the refresh path stores its token as returned.
            _accessToken = result.AccessToken.Replace("Bearer ", "");
        }

        private async Task RefreshTokenIfNeeded()
        {
            var tokenReader = _tokenReaderFactory.GetTokenReader(_accessToken);
            if(tokenReader.GetExpiration() < DateTime.UtcNow.Add(RequiredDuration))
            {
                // In API-key mode the refresh token is never used; the login is repeated and its
                // token replaces the old one.
                if(_externalUserLoginVm != null)
                {
                    // Client credentials are not allowed to use the refresh token endpoint. Just reinitialize when the token expires.
                    await InitializeAccessToken();
                    return;
                }
                
                var request = new RefreshTokenRequest {
                    RefreshToken = _refreshToken,
                    AccessToken = _accessToken
                };
                // Both tokens are posted and both are replaced by the response, so later refreshes
                // use the new refresh token.
                var result = await new RequestClientHelper(ValravikUrlHelper, _httpClientHelperFactory).PostDataToApi<RefreshTokenRequest, TokenResponse>("/refreshtoken", request); 
                _accessToken = result.AccessToken;
                _refreshToken = result.RefreshToken;
            }
        }

        /// <summary>
        /// Variant that always returns the token it was given and never renews it.
        /// </summary>
        private sealed class ValravikAccessHelperNoRefresh : IValravikAccessHelper
        {
            private readonly string _accessToken;

            public ValravikAccessHelperNoRefresh(string accessToken, IValravikUrlHelper valravikUrlHelper)
            {
                _accessToken = accessToken;
                ValravikUrlHelper = valravikUrlHelper;
            }

            public Task<string?> GetAccessToken() => Task.FromResult<string?>(_accessToken);

            public IValravikUrlHelper ValravikUrlHelper { get; }
        }
    }
}
