/*
 * Creates a new ValravikUrlHelper for each call, sharing the proxy helper and environment
 * variables. Each instance has its own cache, so cached URLs are not shared between the helpers it
 * returns.
 */
using AS.Core.Interfaces;

namespace AS.Core.ValravikAccess
{
    public class ValravikUrlHelperFactory : IValravikUrlHelperFactory
    {
        private readonly IProxyHelper _proxyHelper;
        private readonly IEnvironmentVariables _environmentVariables;

        public ValravikUrlHelperFactory(IProxyHelper proxyHelper, IEnvironmentVariables environmentVariables)
        {
            _proxyHelper = proxyHelper;
            _environmentVariables = environmentVariables;
        }

        public IValravikUrlHelper GetValravikUrlHelper(string tenantId)
        {
            return new ValravikUrlHelper(_environmentVariables, _proxyHelper, tenantId);
        }
    }
}
