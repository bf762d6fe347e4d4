/*
 * Creates a new HttpClientHelper on each call, pairing the caller's token and optional scheme with
 * a client taken from the injected factory's GetClient.
 */
namespace QBIntegrator.HttpClient
{
    public class HttpClientHelperFactory : IHttpClientHelperFactory
    {
        private readonly IHttpClientFactory _httpClientFactory;

        public HttpClientHelperFactory(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
        }

        public IHttpClientHelper GetHelper(string accessToken, string tokenType = null)
        {
            return new HttpClientHelper(accessToken, _httpClientFactory.GetClient(), tokenType);
        }
    }
}
