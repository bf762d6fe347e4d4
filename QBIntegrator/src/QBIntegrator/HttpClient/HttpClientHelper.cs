/*
 * Wraps a supplied HttpClient to send JSON requests with an authorization header and returns the
 * raw response. Every public verb method calls SendRequestMessage, which builds the request, picks
 * a media type, attaches or serializes the body and blocks on the send. ProcessResponse then turns
 * a response body into a typed object. The token and scheme are fixed at construction, so one
 * instance serves one identity.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace QBIntegrator.HttpClient
{
    public class HttpClientHelper : IHttpClientHelper
    {
        private readonly string _accessToken;
        private readonly System.Net.Http.HttpClient _httpClient;
        private readonly string _tokenType;

        public HttpClientHelper(string token, System.Net.Http.HttpClient httpClient, string tokenType = null)
        {
            _accessToken = token;
            _httpClient = httpClient;
            // A null or whitespace scheme falls back to Bearer.
            _tokenType = !string.IsNullOrWhiteSpace(tokenType) ? tokenType : "Bearer";
        }

        public HttpResponseMessage GetData(string url, Dictionary<string, string> additionalHeaders = null)
        {
            return SendRequestMessage(HttpMethod.Get, url, null, additionalHeaders);
        }

        public HttpResponseMessage PostData<T>(string url, T content, Dictionary<string, string> additionalHeaders = null)
        {
            return SendRequestMessage(HttpMethod.Post, url, content, additionalHeaders);
        }

        public HttpResponseMessage PatchData<T>(string url, T content, Dictionary<string, string> additionalHeaders = null)
        {
            return SendRequestMessage(new HttpMethod("PATCH"), url, content, additionalHeaders);
        }

        public HttpResponseMessage DeleteData(string url, Dictionary<string, string> additionalHeaders = null)
        {
            return SendRequestMessage(HttpMethod.Delete, url, null, additionalHeaders);
        }

        public HttpResponseMessage DeleteData<T>(string url, T content, Dictionary<string, string> additionalHeaders = null)
        {
            return SendRequestMessage(HttpMethod.Delete, url, content, additionalHeaders);
        }

        public T ProcessResponse<T>(HttpResponseMessage response)
        {
            // Reads the body synchronously and deserializes it whatever the status code, so an
            // error body that does not match T may throw or yield default values.
            var result = JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
            return result;
        }

        public HttpResponseMessage PutData<T>(string url, T content, Dictionary<string, string> additionalHeaders = null)
        {
            return SendRequestMessage(HttpMethod.Put, url, content, additionalHeaders);
        }

        private HttpResponseMessage SendRequestMessage(HttpMethod method, string url, object contentToSerialize, Dictionary<string, string> additionalHeaders)
        {
            // Disposing the request at the end also disposes its content, so content objects
            // passed in cannot be sent again; the response is returned undisposed for the caller.
            using (var request = new HttpRequestMessage(method, url))
            {
                // With no token the request goes out without an Authorization header.
                if (!string.IsNullOrWhiteSpace(_accessToken))
                    request.Headers.Authorization = new AuthenticationHeaderValue(this._tokenType, _accessToken);

                if (additionalHeaders != null)
                    foreach (var hdr in additionalHeaders)
                        request.Headers.Add(hdr.Key, hdr.Value);

                // PATCH bodies are labelled as JSON Patch documents and every other verb uses
                // plain JSON; the same type is also sent as the Accept header.
                var mediaType = request.Method.Method == "PATCH" ? "application/json-patch+json" : "application/json";

                if (contentToSerialize != null)
                {
                    // StringContent is matched before ByteArrayContent because it derives from it;
                    // prebuilt content is attached as is and keeps its own content type.
                    switch (contentToSerialize)
                    {
                        case StringContent stringContent:
                            request.Content = stringContent;
                            break;

                        case ByteArrayContent byteArrayContent:
                            request.Content = byteArrayContent;
                            break;

                        case MultipartFormDataContent multipartFormDataContent:
                            request.Content = multipartFormDataContent;
                            // Here the type only changes the Accept header; the multipart content
                            // keeps its own boundary header.
                            mediaType = "multipart/form-data";
                            break;

                        default:
                            // A non-blank string is sent verbatim as already-serialized JSON; any
                            // other object, including a blank string, goes through JsonConvert.
                            var stringContentToSerialize = contentToSerialize as string;
                            var jsonContent = !string.IsNullOrWhiteSpace(stringContentToSerialize) ? stringContentToSerialize : JsonConvert.SerializeObject(contentToSerialize);
                            request.Content = new StringContent(jsonContent, Encoding.UTF8, mediaType);
                            break;
                    }
                }

                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(mediaType));
                // Blocks on the async send, so the calling thread waits for the whole network
                // round trip.
                var response = _httpClient.SendAsync(request).Result;
                return response;
            }
        }
    }
}
