/*
 * Builds an IRequestClientHelper from an IValravikAccessHelper, which provides both an access
 * token and a URL helper.
 */
using AS.Core.ValravikAccess;
using System.Threading.Tasks;

namespace AS.Core.Interfaces
{
    public interface ITenantApiHelperFactory
    {
        Task<IRequestClientHelper> GetHelper(IValravikAccessHelper valravikAccessHelper);
    }
}
