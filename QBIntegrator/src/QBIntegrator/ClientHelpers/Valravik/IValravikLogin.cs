using Microsoft.Identity.Client;
using QBIntegrator.Models.Valravik.Login;
using System.Threading.Tasks;

namespace QBIntegrator.ClientHelpers.Valravik
{

    /// <summary>
    /// Sign-in and token lifecycle for the API. These calls are asynchronous, while the data calls
    /// are synchronous.
    /// </summary>
    public interface IValravikLogin
    {
        /// <summary>
        /// Signin
        /// </summary>
        /// <param name="strUser"></param>
        /// <param name="strPassword"></param>
        /// <param name="strCompanyId"></param>
        Task<MdlLogin> APISignIn(string strUser, string strPassword, string strCompanyId);

        /// <summary>
        /// Signin with Office365
        /// </summary>
        Task<AuthenticationResult?> SigninWithOffice();

        /// <summary>
        /// Authenticate with o365 Token
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="o365Token"></param>
        Task LoginWithO365Token(string companyId, string o365Token);

        /// <summary>
        /// Logout of the application
        /// </summary>
        Task Logout();
        /// <summary>
        /// Refresh the AuthenticationToken Async
        /// </summary>
        /// <param name="mdlLogin"></param>
        /// <returns></returns>
        Task RefreshTokenAsync(MdlLogin mdlLogin);
    }
}
