/*
 * Supplies a ManagedIdentityCredential with no options set, so the default system-assigned
 * identity is used.
 */
using Azure.Core;
using Azure.Identity;

namespace AS.Core.Helpers
{
    public class ManagedIdentityCredentialProvider : IConfigurationManagerCredentialProvider
    {
        public TokenCredential GetTokenCredential()
        {
            return new ManagedIdentityCredential();
        }
    }
}
