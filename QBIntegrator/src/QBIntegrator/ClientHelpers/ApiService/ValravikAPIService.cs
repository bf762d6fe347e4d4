/*
 * Sends synchronous REST calls to the configured API and converts the responses. Each public
 * method puts the configured base URL in front of a relative path, gets a new HTTP helper carrying
 * the current access token, sends the request and turns any unsuccessful status into an exception.
 * The write methods read the response body before checking the status, so the body can be attached
 * to the error. The GET method treats 404 as an empty result rather than a failure. The helper
 * classes in this folder call these methods with relative endpoint paths.
 */
using log4net;
using Newtonsoft.Json;
using QBIntegrator.HttpClient;
using System;
using System.IdentityModel;
using System.Net;
using System.Net.Http;
using SelteTia;

namespace QBIntegrator.ClientHelpers.ApiService
{
    /// <summary>
    /// A service class designed to handle communication with the Valravik API. 
    /// It offers methods for performing synchronous HTTP requests to the API endpoints 
    /// to retrieve and upload data. 
    /// This class simplifies the process of interacting with Valravik's APIs, 
    /// providing a straightforward interface for developers to integrate with the Valravik for data exchange capabilities.
    /// </summary>
    public class ValravikAPIService : IValravikAPIService
    {
        /// <summary>
        /// Factory that produces a helper for each request; the service keeps no other state
        /// between calls.
        /// </summary>
        private readonly IHttpClientHelperFactory _httpClientHelperFactory;

        public ValravikAPIService(IHttpClientHelperFactory httpClientHelperFactory)
        {
            _httpClientHelperFactory = httpClientHelperFactory;
        }

        /// <summary>
        /// A 404 returns default(T), which is null for reference types. Callers such as
        /// FirmPreferencesHelper rely on that null to substitute an empty payload.
        /// </summary>
        public T GetDataFromAPI<T>(string url)
        {
            var apiHelper = GetHttpClientHelper();

            var response = apiHelper.GetData(GetRequestUrl(url));

            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                return default;
            }

            // HandleUnsuccessResponse always throws, so the deserialization below runs only for
            // 2xx responses. No body is passed here, so a 400 uses the default empty content.
            if (!response.IsSuccessStatusCode)
            {
                HandleUnsuccessResponse(response);
            }


            return apiHelper.ProcessResponse<T>(response);
        }

        /// <summary>
        /// Overload chosen when T can be inferred from the content argument; the response body is
        /// read only to report errors.
        /// </summary>
        public void PostDataToAPI<T>(string url, T content)
        {
            var response =
                GetHttpClientHelper().PostData(GetRequestUrl(url), content);
            

            // Blocks on the async read; the body must be captured before the status check so a
            // failure can include it.
            string responseContent = response.Content.ReadAsStringAsync().Result;

            if (!response.IsSuccessStatusCode)
            {
                HandleUnsuccessResponse(response, responseContent);
            }
        }

        /// <summary>
        /// Overload chosen when T is given explicitly and the content is of another type; a
        /// successful body is deserialized into T.
        /// </summary>
        public T PostDataToAPI<T>(string url, object content)
        {
            var apiHelper = GetHttpClientHelper();
            var response = apiHelper.PostData(GetRequestUrl(url), content);

            string responseContent = response.Content.ReadAsStringAsync().Result;

            if (!response.IsSuccessStatusCode)
            {
                HandleUnsuccessResponse(response, responseContent);
            }

            return apiHelper.ProcessResponse<T>(response);
        }

        public void PutDataToApi<T>(string url, T content)
        {
            var response =
                GetHttpClientHelper().PutData(GetRequestUrl(url), content);

            string responseContent = response.Content.ReadAsStringAsync().Result;

            if (!response.IsSuccessStatusCode)
            {
                HandleUnsuccessResponse(response, responseContent);
            }
        }

        public void PatchDataToApi<T>(string url, T content)
        {
            var response =
                GetHttpClientHelper().PatchData(GetRequestUrl(url), content);

            string responseContent = response.Content.ReadAsStringAsync().Result;

            if (!response.IsSuccessStatusCode)
            {
                HandleUnsuccessResponse(response, responseContent);
            }
        }

        public void DeleteDataToApi<T>(string url, T content)
        {
            var response =
                GetHttpClientHelper().DeleteData(GetRequestUrl(url), content);

            string responseContent = response.Content.ReadAsStringAsync().Result;

            if (!response.IsSuccessStatusCode)
            {
                HandleUnsuccessResponse(response, responseContent);
            }
        }

        /// <summary>
        /// Never returns normally. A 400 becomes BadRequestException, and every other failure
        /// becomes WebException with the raw body as the inner exception's message.
        /// </summary>
        private static void HandleUnsuccessResponse(HttpResponseMessage response, string responseContent = "")
        {
            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                // The ?. guard means a body that deserializes to null produces a message with an
                // empty display part.
                var errorContent = JsonConvert.DeserializeObject<ValidationError>(responseContent);
                throw new BadRequestException($"{response.StatusCode} : {errorContent?.DisplayMessage}");
            }

            throw new WebException($"API call failed with status code : {response.StatusCode} : {response}", new Exception(responseContent));
        }

        /// <summary>
        /// The relative path is appended directly; no separator is inserted between the base URL
        /// and the path.
        /// </summary>
        private string GetRequestUrl(string url)
        {
            var baseapiurl = Common.NeedleApiBaseUrl;
            return $"{ baseapiurl }{ url }";
        }

        /// <summary>
        /// Reads the token at every call, so whatever token is current at request time is the one
        /// sent.
        /// </summary>
        private IHttpClientHelper GetHttpClientHelper()
        {
            var apiUser = Common.NeedleApiUser;
            string accessToken = apiUser.AccessToken;

            return _httpClientHelperFactory.GetHelper(accessToken);
        }

        #region Nested type: ValidationError

        /// <summary>
        /// Shape of the JSON error body on a 400; only DisplayMessage is copied into the exception
        /// text.
        /// </summary>
        private sealed class ValidationError
        {
            public string? ErrorTitle { get; set; }

            public int ValidationErrorCode { get; set; }

            public string? DisplayMessage { get; set; }

            public string? ErrorId { get; set; }
        }

        #endregion
    }
}
