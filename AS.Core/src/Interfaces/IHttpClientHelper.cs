/*
 * Exposes the HTTP verbs as async calls, each of which returns the raw HttpResponseMessage and
 * accepts an optional dictionary of extra headers that defaults to null. Turning a response into a
 * typed value is a separate step through ProcessResponse, while GetByteArrayAsync returns the
 * downloaded bytes directly.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace AS.Core.Interfaces
{
    public interface IHttpClientHelper
    {
        Task<HttpResponseMessage> GetDataAsync(string url, Dictionary<string, string> additionalHeaders = null);

        Task<HttpResponseMessage> PutDataAsync<T>(string url, T content, Dictionary<string, string> additionalHeaders = null);

        Task<HttpResponseMessage> PostDataAsync<T>(string url, T content, Dictionary<string, string> additionalHeaders = null);

        Task<HttpResponseMessage> DeleteDataAsync(string url, Dictionary<string, string> additionalHeaders = null);
        
        /// <summary>
        /// This overload sends a body with the DELETE request, alongside the body-less overload
        /// above.
        /// </summary>
        Task<HttpResponseMessage> DeleteDataAsync<T>(string url, T content, Dictionary<string, string> additionalHeaders = null);

        Task<HttpResponseMessage> PatchDataAsync<T>(string url, T content, Dictionary<string, string> additionalHeaders = null);        

        Task<T> ProcessResponse<T>(HttpResponseMessage response);

        Task<byte[]> GetByteArrayAsync(string downloadUrl);
    }
}
