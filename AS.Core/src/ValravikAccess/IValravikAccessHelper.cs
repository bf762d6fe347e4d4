/*
 * Supplies an access token asynchronously and exposes the URL helper that resolves service
 * addresses.
 */
using System.Threading.Tasks;

namespace AS.Core.ValravikAccess
{
    public interface IValravikAccessHelper
    {
        Task<string> GetAccessToken();

        IValravikUrlHelper ValravikUrlHelper { get; }
    }

}
