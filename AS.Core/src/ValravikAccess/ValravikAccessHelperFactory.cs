/*
 * Creates access helpers, each paired with a URL helper for the tenant it serves. The token-based
 * overload reads the tenant from the existing token. Its allowRefreshes flag picks refresh-token
 * mode, or API-key re-login mode with the configured ApiKey and the given integration id. The
 * tenant-id overloads start without a token, so the helper logs in on first use, using either the
 * configured key or one supplied by the caller. Each method finishes synchronously, so the
 * returned task is already complete.
 */
using System;
using System.Threading.Tasks;
using AS.Core.Interfaces;
using AS.Core.Tokens;

namespace AS.Core.ValravikAccess
{
    public class ValravikAccessHelperFactory : IValravikAccessHelperFactory
    {
        private readonly ITokenReaderFactory _tokenReaderFactory;
        private readonly IValravikUrlHelperFactory _valravikUrlHelperFactory;
        private readonly IHttpClientHelperFactory _httpClientHelperFactory;
        private readonly IEnvironmentVariables _environmentVariables;

        public ValravikAccessHelperFactory(
            IEnvironmentVariables environmentVariables,
            IHttpClientHelperFactory httpClientHelperFactory, 
            ITokenReaderFactory tokenReaderFactory,
            IValravikUrlHelperFactory valravikUrlHelperFactory)
        {
            _tokenReaderFactory = tokenReaderFactory;
            _valravikUrlHelperFactory = valravikUrlHelperFactory;
            _httpClientHelperFactory = httpClientHelperFactory;
            _environmentVariables = environmentVariables;
        }

        public async Task<IValravikAccessHelper> GetAccessHelper(string? existingToken, string? refreshToken, Guid integrationId,
            bool allowRefreshes)
        {
            // The tenant id read from the existing token chooses which URL helper the access
            // helper gets.
            var reader = _tokenReaderFactory.GetTokenReader(existingToken);
            // With allowRefreshes false, the refreshToken argument is ignored; with it true,
            // integrationId is ignored.
            return allowRefreshes ? new ValravikAccessHelper(existingToken, refreshToken, _httpClientHelperFactory, _tokenReaderFactory, _valravikUrlHelperFactory.GetValravikUrlHelper(reader.GetTenantId()))
                : new ValravikAccessHelper(existingToken, _httpClientHelperFactory, _tokenReaderFactory, _valravikUrlHelperFactory.GetValravikUrlHelper(reader.GetTenantId()), _environmentVariables.ApiKey, integrationId);
        }

        public async Task<IValravikAccessHelper> GetAccessHelper(string tenantId, Guid integrationId, Guid? staffId)
        {
            // The API key comes from environment variables.
            return new ValravikAccessHelper(tenantId, integrationId, _environmentVariables.ApiKey, staffId,
                _httpClientHelperFactory, _tokenReaderFactory, _valravikUrlHelperFactory.GetValravikUrlHelper(tenantId));
        }

        /// <summary>
        /// Same as above, but with an API key supplied by the caller.
        /// </summary>
        public async Task<IValravikAccessHelper> GetAccessHelper(string tenantId, Guid integrationId, Guid apiKey, Guid? staffId)
        {
            return new ValravikAccessHelper(tenantId, integrationId, apiKey, staffId,
                _httpClientHelperFactory, _tokenReaderFactory, _valravikUrlHelperFactory.GetValravikUrlHelper(tenantId));
        }
    }
}
