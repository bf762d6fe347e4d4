using System.Collections.Generic;
using System.Net.Http;

namespace QBIntegrator.HttpClient
{
    /// <summary>
    /// Thin synchronous wrapper over HTTP verbs. Callers check the status codes themselves.
    /// </summary>
    public interface IHttpClientHelper
    {
        /// <summary>
        /// Makes a simple GET request and returns the response.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        HttpResponseMessage GetData(string url,
            Dictionary<string, string> additionalHeaders = null!);
        /// <summary>
        /// Makes a simple PUT request and returns the response.
        /// </summary>
        /// <param name="url"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        HttpResponseMessage PutData<T>(string url, T content,
            Dictionary<string, string> additionalHeaders = null!);

        /// <summary>
        /// Makes a simple POST request and returns the response.
        /// </summary>
        /// <param name="url"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        HttpResponseMessage PostData<T>(string url, T content,
            Dictionary<string, string> additionalHeaders = null!);
        /// <summary>
        /// Makes a simple DELETE request and returns the response.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        HttpResponseMessage DeleteData(string url,
            Dictionary<string, string> additionalHeaders = null!);

        /// <summary>
        /// Makes a simple DELETE request with content and returns the response.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        HttpResponseMessage DeleteData<T>(string url, T content,
            Dictionary<string, string> additionalHeaders = null!);

        /// <summary>
        /// Makes a simple PATCH request and returns the response.
        /// </summary>
        /// <param name="url"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        HttpResponseMessage PatchData<T>(string url, T content,
            Dictionary<string, string> additionalHeaders = null!);

        /// <summary>
        /// Handles processing HTTP response messages into a T model object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="response"></param>
        /// <returns></returns>
        T? ProcessResponse<T>(HttpResponseMessage response);
    }
}
