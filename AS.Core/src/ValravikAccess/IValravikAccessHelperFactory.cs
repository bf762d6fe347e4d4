/*
 * Builds an IValravikAccessHelper in one of three ways: from an existing token and a refresh
 * token, with a flag that allows refreshes, or from a tenant and integration with an optional
 * staff ID, either with or without a Guid API key.
 */
using System;
using System.Threading.Tasks;

namespace AS.Core.ValravikAccess
{
    public interface IValravikAccessHelperFactory
    {
        Task<IValravikAccessHelper> GetAccessHelper(string existingToken, string refreshToken, Guid integrationId, bool allowRefreshes);

        Task<IValravikAccessHelper> GetAccessHelper(string tenantId, Guid integrationId, Guid? staffId);

        Task<IValravikAccessHelper> GetAccessHelper(string tenantId, Guid integrationId, Guid apiKey, Guid? staffId);
    }
}
