/*
 * Wraps an IConfigurationBuilder so Azure App Configuration can be added either by connection
 * string or by endpoint plus a token credential from a pluggable provider; each call adds a source
 * to the wrapped builder and returns that builder.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.AzureAppConfiguration;

namespace AS.Core.Helpers
{
    public class ConfigurationBuilderWrapper : IConfigurationBuilderWrapper
    {
        private readonly IConfigurationBuilder _configurationBuilder;

        public ConfigurationBuilderWrapper(IConfigurationBuilder configurationBuilder)
        {
            _configurationBuilder = configurationBuilder;
        }

        public IConfigurationBuilder AddAzureAppConfiguration(string connectionString, IConfigurationManagerCredentialProvider credentialProvider)
        {
            // The one credential serves both the App Configuration connection and Key Vault
            // reference resolution below.
            var tokenCredential = credentialProvider.GetTokenCredential();
            // Here connectionString must be an absolute endpoint URI, or the Uri constructor
            // throws; keys matching "*" are selected.
            return _configurationBuilder.AddAzureAppConfiguration(options =>
              {
                  options
                    .Connect(new System.Uri(connectionString), tokenCredential)
                    .Select("*")
                    .ConfigureKeyVault(kv =>
                    {
                        kv.SetCredential(tokenCredential);
                    });
              });
        }

        /// <summary>
        /// Passes the string straight to the library's connection-string overload, with no
        /// credential provider involved.
        /// </summary>
        public IConfigurationBuilder AddAzureAppConfiguration(string connectionString)
        {
            return _configurationBuilder.AddAzureAppConfiguration(connectionString);
        }
    }
}
