/*
 * Wraps one HttpClient given at construction and returns that same instance to every GetClient
 * caller.
 */
using System.Net.Http;

namespace QBIntegrator.HttpClient
{
    public class HttpClientFactory : IHttpClientFactory
    {
        /// <summary>
        /// Shared by all callers; this class neither creates nor disposes it.
        /// </summary>
        private readonly System.Net.Http.HttpClient _client;

        public HttpClientFactory(System.Net.Http.HttpClient client)
        {
            _client = client;
        }

        public System.Net.Http.HttpClient GetClient()
        {
            return _client;
        }
    }
}
