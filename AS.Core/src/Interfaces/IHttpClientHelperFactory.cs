/*
 * Builds an IHttpClientHelper asynchronously from an access token; the token type is optional and
 * defaults to null.
 */
using System.Threading.Tasks;

namespace AS.Core.Interfaces
{
    public interface IHttpClientHelperFactory
    {        
        Task<IHttpClientHelper> GetHelper(string accessToken, string tokenType = null);
    }
}
