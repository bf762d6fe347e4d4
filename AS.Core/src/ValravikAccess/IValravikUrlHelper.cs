/*
 * Asynchronously resolves the URL of the service named by one ValravikUrlType value.
 */
using System.Threading.Tasks;

namespace AS.Core.ValravikAccess
{
    public interface IValravikUrlHelper
    {
        Task<string> GetUrl(ValravikUrlType urlType);
    }
}
