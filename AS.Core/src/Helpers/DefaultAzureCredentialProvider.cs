/*
 * Builds a DefaultAzureCredential, which tries its standard chain of credential sources in turn,
 * scoped to a tenant chosen at construction.
 */
using Azure.Core;
using Azure.Identity;

namespace AS.Core.Helpers
{
    public class DefaultAzureCredentialProvider : IConfigurationManagerCredentialProvider
    {
        private readonly string _tenantId;

        /// <summary>
        /// Callers may pass their own tenant; otherwise the default shown here is used.
        /// </summary>
        public DefaultAzureCredentialProvider(string tenantId = "00000000-0000-0000-0000-000000000000")
        {
            _tenantId = tenantId;
        }

        public TokenCredential GetTokenCredential()
        {
            var options = new DefaultAzureCredentialOptions()
            {
                TenantId = _tenantId
            };
            return new DefaultAzureCredential(options);
        }
    }
}
