/*
 * Hands out an Azure CLI credential bound to one fixed tenant, so tokens come from the account
 * signed in to the Azure CLI.
 */
using Azure.Core;
using Azure.Identity;

namespace AS.Core.Helpers
{
    public class AzureCliCredentialProvider : IConfigurationManagerCredentialProvider
    {
        public TokenCredential GetTokenCredential()
        {
            var options = new AzureCliCredentialOptions()
            {
                TenantId = "00000000-0000-0000-0000-000000000000"
            };
            return new AzureCliCredential(options);
        }
    }
}
