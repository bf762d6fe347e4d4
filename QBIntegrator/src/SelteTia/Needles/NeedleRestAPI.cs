/*
 * Blocking HTTP helpers for the REST service. Each of the four verbs creates its own HttpClient
 * with Common.NeedleApiBaseUrl as base address and adds a bearer authorization header when a token
 * is given. It then sends the request, waits on .Result, and copies body text, status code, reason
 * phrase and success flag into a NeedleAPIResponse. Error statuses come back as data rather than
 * exceptions, so callers must check IsSuccessStatusCode; transport failures surface from .Result
 * as AggregateException.
 */
using QBIntegrator.Exceptions;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace SelteTia.Needles
{
    public class NeedleRestAPI
    {

        public static NeedleAPIResponse Post(string url, string authorization, string bodyContent)
        {
            var valravikAPIResponse = new NeedleAPIResponse();

            using (var client = new HttpClient())
            {
                // A relative url beginning with "/" replaces the whole path of the base. With base
                // path /api/ and url /Quickbooks/namelinks, the request path is
                // /Quickbooks/namelinks, not /api/Quickbooks/namelinks.
                client.BaseAddress = new Uri(Common.NeedleApiBaseUrl);

                if (!string.IsNullOrEmpty(authorization))
                {
                    // TryAddWithoutValidation skips header format checks and returns false instead
                    // of throwing; a null or empty token sends the request with no authorization
                    // header at all.
                    client.DefaultRequestHeaders.TryAddWithoutValidation("authorization", $"Bearer {authorization}");
                }

                // The content carries Content-Type application/json; charset=utf-8. A null
                // bodyContent throws ArgumentNullException here, before any request is sent.
                using (var stringContent = new StringContent(bodyContent, Encoding.UTF8, "application/json"))
                using (var response = client.PostAsync(url, stringContent).Result)
                {
                    // The body is read to a string inside the using block, before the response and
                    // its content are disposed.
                    valravikAPIResponse.Content = response.Content.ReadAsStringAsync().Result;
                    valravikAPIResponse.IsSuccessStatusCode = response.IsSuccessStatusCode;
                    valravikAPIResponse.StatusCode = response.StatusCode;
                    valravikAPIResponse.StatusMessage = response.ReasonPhrase;
                }
            }
            return valravikAPIResponse;
        }

        public static NeedleAPIResponse Get(string url, string authorization)
        {
            var valravikAPIResponse = new NeedleAPIResponse();

            using (var client = new HttpClient())
            {
                client.BaseAddress = new Uri(Common.NeedleApiBaseUrl);

                if (!string.IsNullOrEmpty(authorization))
                {
                    client.DefaultRequestHeaders.TryAddWithoutValidation("authorization", $"Bearer {authorization}");
                }

                using (var response = client.GetAsync(url))
                {
                    // Here response is the pending Task; each .Result access blocks until it
                    // completes and then returns the same message.
                    valravikAPIResponse.Content = response.Result.Content.ReadAsStringAsync().Result;
                    valravikAPIResponse.IsSuccessStatusCode = response.Result.IsSuccessStatusCode;
                    valravikAPIResponse.StatusCode = response.Result.StatusCode;
                    valravikAPIResponse.StatusMessage = response.Result.ReasonPhrase;
                }
            }
            return valravikAPIResponse;
        }

        public static NeedleAPIResponse Put(string url, string authorization, string bodyContent)
        {
            var valravikAPIResponse = new NeedleAPIResponse();

            using (var client = new HttpClient())
            {
                client.BaseAddress = new Uri(Common.NeedleApiBaseUrl);

                if (!string.IsNullOrEmpty(authorization))
                {
                    client.DefaultRequestHeaders.TryAddWithoutValidation("authorization", $"Bearer {authorization}");
                }

                using (var stringContent = new StringContent(bodyContent, Encoding.UTF8, "application/json"))
                using (var response = client.PutAsync(url, stringContent))
                {
                    valravikAPIResponse.Content = response.Result.Content.ReadAsStringAsync().Result;
                    valravikAPIResponse.IsSuccessStatusCode = response.Result.IsSuccessStatusCode;
                    valravikAPIResponse.StatusCode = response.Result.StatusCode;
                    valravikAPIResponse.StatusMessage = response.Result.ReasonPhrase;
                }
            }
            return valravikAPIResponse;
        }

        public static NeedleAPIResponse Delete(string url, string authorization, string bodyContent)
        {
            var valravikAPIResponse = new NeedleAPIResponse();

            using (var client = new HttpClient())
            {
                client.BaseAddress = new Uri(Common.NeedleApiBaseUrl);

                if (!string.IsNullOrEmpty(authorization))
                {
                    client.DefaultRequestHeaders.TryAddWithoutValidation("authorization", $"Bearer {authorization}");
                }

                using (var stringContent = new StringContent(bodyContent, Encoding.UTF8, "application/json"))
                using (var response = client.SendAsync(new HttpRequestMessage(HttpMethod.Delete, url) { Content = stringContent }))
                {
                    valravikAPIResponse.Content = response.Result.Content.ReadAsStringAsync().Result;
                    valravikAPIResponse.IsSuccessStatusCode = response.Result.IsSuccessStatusCode;
                    valravikAPIResponse.StatusCode = response.Result.StatusCode;
                    valravikAPIResponse.StatusMessage = response.Result.ReasonPhrase;
                }
            }
            return valravikAPIResponse;
        }
    }

    public class NeedleAPIResponse
    {
        /// <summary>
        /// Content holds the raw body text, never parsed here; it is an empty string when the
        /// server sends no body.
        /// </summary>
        public string Content { get; set; }
        public HttpStatusCode StatusCode { get; set; }

        public string StatusMessage { get; set; }
        public bool IsSuccessStatusCode { get; set; }
    }
}
