/*
 * Asynchronously looks up the integration list and every tenant ID, and for a given tenant ID
 * returns its reports API URL or its Valravik API URL.
 */
using AS.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AS.Core.Interfaces
{
    public interface IProxyHelper
    {
        Task<List<Integration>> GetIntegrations();

        Task<string> GetReportsApiUrl(string tenantId);

        Task<string> GetValravikApiUrl(string tenantId);

        Task<List<string>> GetAllTenantIds();
    }
}
