using System.Net.Http;

namespace QBIntegrator.HttpClient
{
    /// <summary>
    /// Provides an injectable factory for creating HttpClient.
    /// </summary>
    public interface IHttpClientFactory
    {
        /// <summary>
        /// Returns the underlying HttpClient used for requests.
        /// </summary>
        System.Net.Http.HttpClient GetClient();
    }
}
