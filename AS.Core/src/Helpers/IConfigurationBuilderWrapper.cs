/*
 * Adds Azure App Configuration as a configuration source from a connection string, optionally
 * authenticating through a credential provider.
 */
using Microsoft.Extensions.Configuration;

namespace AS.Core.Helpers;

public interface IConfigurationBuilderWrapper
{
    IConfigurationBuilder AddAzureAppConfiguration(
        string connectionString,
        IConfigurationManagerCredentialProvider credentialProvider);

    IConfigurationBuilder AddAzureAppConfiguration(string connectionString);
}
