/*
 * Implements the tenant REST calls over NeedleRestAPI, sending Common.NeedleApiUser's access token
 * on each request and converting bodies with Newtonsoft.Json. Any non-success status becomes an
 * Exception that carries the status message, so callers see failures only as exceptions.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SelteTia;
using SelteTia.Needles;

namespace QBIntegrator.Needles.Helpers
{
    public class RequestClientHelper : IRequestClientHelper
    {
        public T GetDataFromApi<T>(string url)
        {
            var result = NeedleRestAPI.Get(url, Common.NeedleApiUser.AccessToken);
            if (result.IsSuccessStatusCode)
            {
                // Deserializes the response body straight into T; a body that does not fit T makes
                // JsonConvert throw.
                return JsonConvert.DeserializeObject<T>(result.Content);
            }

            throw new Exception(result.StatusMessage);
        }

        public void PatchDataToApi<T>(string url, T content)
        {
            var model = JsonConvert.SerializeObject(content);
            var result = NeedleRestAPI.Patch(url, Common.NeedleApiUser.AccessToken, model);
            if (!result.IsSuccessStatusCode)
            {
                throw new Exception(result.StatusMessage);
            }
        }

        public void DeleteDataToApi(string url, List<Guid> ids)
        {
            string json = string.Empty;

            // The ids go as a JSON array in the request body; an empty list sends "[]".
            if (ids.Count > 0)
                json = JsonConvert.SerializeObject(ids);
            else
                json = "[]";

            var result = NeedleRestAPI.Delete(url, Common.NeedleApiUser.AccessToken, json);
            if (!result.IsSuccessStatusCode)
            {
                throw new Exception(result.StatusMessage);
            }
        }
    }
}
