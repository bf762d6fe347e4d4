/*
 * Resolves base URLs for Valravik-related services on behalf of one tenant and caches them per URL
 * type. The Tenant and Reports URLs come from the proxy helper for that tenant, while the others
 * come from environment variables. Auth is mapped to Tenant so both share one cache entry.
 * Trailing slashes are removed so callers can append paths that start with "/". Null or empty
 * results are not cached, so the source is asked again on the next call.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using AS.Core.Interfaces;

namespace AS.Core.ValravikAccess
{
    public class ValravikUrlHelper : IValravikUrlHelper
    {
        private readonly IEnvironmentVariables _environmentVariables;
        private readonly IProxyHelper _proxyHelper;
        private readonly string _tenant;
        private readonly ConcurrentDictionary<ValravikUrlType, string?> _cache = new();

        public ValravikUrlHelper(IEnvironmentVariables environmentVariables, IProxyHelper proxyHelper, string tenant)
        {
            _environmentVariables = environmentVariables;
            _proxyHelper = proxyHelper;
            _tenant = tenant;
        }

        public async Task<string?> GetUrl(ValravikUrlType urlType)
        {
            //Current endpoint is the same for tenant and auth.
            if (urlType == ValravikUrlType.Auth)
            {
                urlType = ValravikUrlType.Tenant;
            }
            // Two calls that miss at the same time both query the source; the last write to the
            // cache wins.
            if (_cache.TryGetValue(urlType, out var url))
            {
                return url;
            }

            url = await GetUrlFromSource(urlType);
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            
            // A value ending in "/" or "//" is cached and returned without those characters.
            var endsWithSlash = url.TrimEnd('/');
            _cache[urlType] = endsWithSlash;
            return endsWithSlash;
        }

        private Task<string?> GetUrlFromSource(ValravikUrlType urlType)
        {
            // An unknown URL type throws ArgumentOutOfRangeException, which propagates from GetUrl
            // and caches nothing.
            return urlType switch {
                ValravikUrlType.Auth => _proxyHelper.GetValravikApiUrl(_tenant),
                ValravikUrlType.Tenant => _proxyHelper.GetValravikApiUrl(_tenant),
                ValravikUrlType.Reports => _proxyHelper.GetReportsApiUrl(_tenant),
                ValravikUrlType.Relevance => Task.FromResult(_environmentVariables.RelevanceApiUrl),
                ValravikUrlType.DocAssembly => Task.FromResult(_environmentVariables.DocAssemblyServiceUrl),
                ValravikUrlType.IDaaS => Task.FromResult(_environmentVariables.IDaaSServiceUrl),
                ValravikUrlType.ScheduledJobs => Task.FromResult(_environmentVariables.JobScheduledApiUrl),
                ValravikUrlType.Proxy => Task.FromResult(_environmentVariables.ProxyApiBaseUrl),
                _ => throw new ArgumentOutOfRangeException(nameof(urlType), urlType, null)
            };
        }
    }
}
