/*
 * Declares synchronous API calls keyed by url: a typed read that returns T, a patch that sends
 * content, and a delete that takes a list of Guid ids.
 */
using Microsoft.Identity.Client;
using QBIntegrator.Configuration;
using SelteTia.Needles;
using log4net;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Needles.Helpers
{
    public interface IRequestClientHelper
    {
        T GetDataFromApi<T>(string url);
        void PatchDataToApi<T>(string url, T content);
        void DeleteDataToApi(string url, List<Guid> ids);
    }
}
