/*
 * Declares an Office sign-in that returns an MSAL AuthenticationResult, a login with an O365 token
 * for a company, and a logout.
 */
using QBIntegrator.Configuration;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Identity.Client;

namespace SelteTia.Needles
{
    public interface IValravikLogin
    {
        Task<AuthenticationResult> SigninWithOffice();
        Task LoginWithO365Token(string companyId, string o365Token);
        Task Logout();
    }
}
