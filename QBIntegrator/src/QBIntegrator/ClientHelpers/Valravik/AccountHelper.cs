/*
 * Uploads a batch of accounts to the API through the generic POST. Any exception, including HTTP
 * failures, is logged and swallowed, so callers get no signal that the export failed.
 */
using QBIntegrator.ClientHelpers.ApiService;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Valravik.Accounts;
using SelteTia.Logging;
using System;

namespace QBIntegrator.ClientHelpers.Valravik
{
    /// <summary>
    /// Helper class for Accounts
    /// </summary>
    public class AccountHelper : IAccountHelper
    {
        #region Declaration
        private readonly IValravikAPIService _valravikAPIService;
        /// <summary>
        /// Relative path that is appended to the configured API base URL.
        /// </summary>
        private readonly string postAccountsToValravikUrl = "/Quickbooks/accounts";
        private readonly IGlobalLogger _logger;
        #endregion Declaration

        #region Constructor
        /// <summary>
        /// Constructor for initializing the helper class
        /// </summary>
        /// <param name="valravikAPIService"></param>
        /// <param name="logger"></param>
        public AccountHelper(IValravikAPIService valravikAPIService, IGlobalLogger logger)
        {
            _valravikAPIService = valravikAPIService;
            _logger = logger;
        }

        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// Save Accounts from desktop into valravik
        /// </summary>
        /// <param name="lstAccounts"></param>
        public void ExportAccounts(MdlExportAccountRq lstAccounts)
        {
            // T is inferred as MdlExportAccountRq, so this uses the POST overload that returns
            // nothing.
            try
            {
                _valravikAPIService.PostDataToAPI(postAccountsToValravikUrl, lstAccounts);
            }
            catch (Exception ex)
            {
                _logger.Error("AccountHelper :ExportAccounts", ex);
            }
        }

        #endregion Public Methods
    }
}
