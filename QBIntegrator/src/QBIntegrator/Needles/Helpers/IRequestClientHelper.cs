/*
 * Abstraction over tenant REST calls: typed GET, JSON PATCH, and DELETE with a list of ids.
 */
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
