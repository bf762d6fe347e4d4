/*
 * Builds an IHttpClientHelper asynchronously without any caller-supplied token, unlike
 * IHttpClientHelperFactory.
 */
using System.Threading.Tasks;

namespace AS.Core.Interfaces
{
    public interface IProxyApiRequestClientHelperFactory
    {
        Task<IHttpClientHelper> GetHelper();
    }
}
