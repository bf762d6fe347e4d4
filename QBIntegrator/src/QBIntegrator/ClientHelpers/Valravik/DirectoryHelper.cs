/*
 * Looks up case details for a list of case numbers by posting them to the API.
 */
using QBIntegrator.ClientHelpers.ApiService;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Valravik.Case;
using System.Collections.Generic;

namespace QBIntegrator.ClientHelpers.Valravik
{
    public class DirectoryHelper : IDirectoryHelper
    {
        #region Declaration
        private readonly IValravikAPIService _valravikAPIService;
        private const string GET_CASEID_ENDPOINT = "cases/caseids/preview";
        #endregion

        #region Constructor

        public DirectoryHelper(IValravikAPIService valravikAPIService)
        {
            _valravikAPIService = valravikAPIService;
        }
        #endregion

        public List<CasePartyResponseModel> GetCaseDetailsByCaseNumbers(List<string> caseNumbers)
        {
            // A null or empty list returns a new empty list without making any request.
            if (caseNumbers == null || caseNumbers.Count == 0)
            {
                return new List<CasePartyResponseModel>();
            }

            // The object-content POST overload applies here, so the response is deserialized into
            // the list.
            return _valravikAPIService.PostDataToAPI<List<CasePartyResponseModel>>(GET_CASEID_ENDPOINT,caseNumbers);
        }
    }
}
