using System.Threading.Tasks;
using AS.Core.Interfaces;

namespace AS.Core.ValravikAccess
{
    /// <summary>
    /// Calls the tenant's auth API without a token, through the helper the factory gives.
    /// </summary>
    public class RequestClientHelper
    {
        private readonly IValravikUrlHelper _valravikUrlHelper;
        private readonly IHttpClientHelperFactory _httpClientHelperFactory;

        public RequestClientHelper(IValravikUrlHelper valravikUrlHelper, IHttpClientHelperFactory httpClientHelperFactory)
        {
            _valravikUrlHelper = valravikUrlHelper;
            _httpClientHelperFactory = httpClientHelperFactory;
        }

        /// <summary>
        /// Posts content as JSON to the auth base URL plus url, and reads the reply as TResult.
        /// </summary>
        public async Task<TResult> PostDataToApi<T, TResult>(string url, T content)
        {
            var baseUrl = await _valravikUrlHelper.GetUrl(ValravikUrlType.Auth);
            var helper = await _httpClientHelperFactory.GetHelper(null);
            var response = await helper.PostDataAsync(baseUrl + url, content);
            return await helper.ProcessResponse<TResult>(response);
        }
    }
}
