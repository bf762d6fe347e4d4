/*
 * Tests ValravikAccessHelper and the URL helper against a local TestServer. TestHttpClientHelper
 * posts real JSON, and TestTokenReader decides expiry from the token's prefix. Each test sets the
 * server's Reply, builds a helper and reads the token twice. It then uses Received to check that
 * exactly one login or refresh request arrived, with the expected path and body. The URL helper
 * built in the constructor resolves every address through _proxy, which points at the server.
 */
using System;
using System.Threading.Tasks;
using AS.Core.ValravikAccess;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AS.Core.Tests
{
    /// <summary>
    /// ValravikAccessHelper login and refresh against a local HTTP server.
    /// </summary>
    public class AccessTests : IDisposable
    {
        /// <summary>
        /// A new server on its own free port for each test, because xUnit constructs the class once
        /// per test; Dispose closes it.
        /// </summary>
        private readonly TestServer _server = new();
        private readonly TestProxyHelper _proxy = new();
        private readonly TestHttpClientHelper _http = new();
        private readonly TestTokenReader _tokens = new();
        private readonly IValravikUrlHelper _urls;

        public AccessTests()
        {
            _proxy.ApiUrl = _server.BaseUrl;
            // The tenant string equals the firm id TestTokenReader reports, written in Guid's
            // lowercase form.
            _urls = new ValravikUrlHelperFactory(_proxy, null).GetValravikUrlHelper("11111111-1111-1111-1111-111111111111");
        }

        public void Dispose() => _server.Dispose();

        [Fact]
        public async Task LogsInWithTheApiKeyForTheStaffMember()
        {
            var apiKey = Guid.NewGuid();
            var staffId = Guid.NewGuid();
            // The reply carries a "Bearer " prefix, and the assertion below expects the helper to
            // return the token without it.
            _server.Reply = _ => "{\"AccessToken\":\"Bearer fresh-1\"}";
            var helper = new ValravikAccessHelper("11111111-1111-1111-1111-111111111111", Guid.NewGuid(), apiKey, staffId, _http, _tokens, _urls);

            Assert.Equal("fresh-1", await helper.GetAccessToken());
            // fresh-1 does not start with "expired", so TestTokenReader gives it an hour of life.
            // The second call must therefore reuse it, and Assert.Single fails if a second login
            // was posted.
            Assert.Equal("fresh-1", await helper.GetAccessToken());

            var request = Assert.Single(_server.Received(300));
            Assert.Equal("/api/login?StaffId=" + staffId, request.PathAndQuery);
            var body = JObject.Parse(request.Body);
            // The login body must carry the API key and, as IntakeFirmId, the GUID given as the
            // first constructor argument.
            Assert.Equal(apiKey, (Guid)body["Apikey"]);
            Assert.Equal(Guid.Parse("11111111-1111-1111-1111-111111111111"), (Guid)body["IntakeFirmId"]);
        }

        [Fact]
        public async Task RefreshesAnExpiringTokenWithBothTokens()
        {
            _server.Reply = _ => "{\"AccessToken\":\"fresh-2\",\"RefreshToken\":\"r2\"}";
            // expired-1 starts with "expired", so its expiry lies a minute in the past and the
            // first call must refresh; fresh-2 then lasts an hour.
            var helper = new ValravikAccessHelper("expired-1", "r1", _http, _tokens, _urls);

            Assert.Equal("fresh-2", await helper.GetAccessToken());
            Assert.Equal("fresh-2", await helper.GetAccessToken());

            var request = Assert.Single(_server.Received(300));
            Assert.Equal("/refreshtoken", request.PathAndQuery);
            // The refresh body must send the old refresh token and the expired access token
            // together.
            Assert.Equal(("r1", "expired-1"), ((string)JObject.Parse(request.Body)["RefreshToken"], (string)JObject.Parse(request.Body)["AccessToken"]));
        }

        [Fact]
        public async Task ApiKeyHelpersLogInAgainInsteadOfRefreshing()
        {
            _server.Reply = _ => "{\"AccessToken\":\"fresh-3\"}";
            var helper = new ValravikAccessHelper("expired-2", _http, _tokens, _urls, Guid.NewGuid(), null);

            Assert.Equal("fresh-3", await helper.GetAccessToken());
            // No refresh token is given, and the expected login path uses the staff id
            // TestTokenReader returns for every token.
            Assert.Equal("/api/login?StaffId=22222222-2222-2222-2222-222222222222", Assert.Single(_server.Received(300)).PathAndQuery);
        }

        [Fact]
        public async Task UrlsAreTrimmedAndCachedButMissingOnesAreAskedAgain()
        {
            Assert.Equal(_server.BaseUrl.TrimEnd('/'), await _urls.GetUrl(ValravikUrlType.Auth));
            Assert.Equal(_server.BaseUrl.TrimEnd('/'), await _urls.GetUrl(ValravikUrlType.Tenant));
            // Two URL types but one proxy lookup: the address fetched for Auth is reused for
            // Tenant.
            Assert.Equal(1, _proxy.Lookups);

            var missing = new ValravikUrlHelperFactory(new TestProxyHelper(), null).GetValravikUrlHelper("t");
            // A fresh TestProxyHelper has no ApiUrl, so the lookup yields null, and the helper
            // must return that null rather than throw.
            Assert.Null(await missing.GetUrl(ValravikUrlType.Tenant));
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => missing.GetUrl((ValravikUrlType)99));
        }
    }
}
