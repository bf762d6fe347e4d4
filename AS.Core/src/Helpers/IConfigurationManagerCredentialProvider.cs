/*
 * Supplies an Azure.Core TokenCredential for authenticating to a service.
 */
using Azure.Core;

namespace AS.Core.Helpers;

public interface IConfigurationManagerCredentialProvider
{
    TokenCredential GetTokenCredential();
}
