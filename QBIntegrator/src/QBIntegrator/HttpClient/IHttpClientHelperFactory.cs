namespace QBIntegrator.HttpClient
{
    /// <summary>
    /// Provides an injectable factory for creating IHttpClientHelper
    /// </summary>
    public interface IHttpClientHelperFactory
    {
        /// <summary>
        /// The token type is optional; when it is null, the helper applies its own default.
        /// </summary>
        IHttpClientHelper GetHelper(string accessToken, string tokenType = null!);
    }
}
