/*
 * Lists, deletes and updates check requests through the API service. Listing sends the filter
 * fields as query parameters, deletion sends the ids as a DELETE body, and updating sends the ids
 * together with the chosen credit and debit account codes as a PUT.
 */
using QBIntegrator.ClientHelpers.ApiService;
using QBIntegrator.Extensions;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.Checks;
using System;
using System.Collections.Generic;
using System.Web;

namespace QBIntegrator.ClientHelpers.Valravik
{
    public class CheckHelper : ICheckHelper
    {
        #region Declaration

        private readonly IValravikAPIService _valravikAPIService;
        private const string GET_CHECK_REQUESTS_ENDPOINT = "accounting/checkrequest";
        private const string DELETE_CHECK_REQUESTS_ENDPOINT = "accounting/checkrequest";

        #endregion

        #region Constructor
        public CheckHelper(IValravikAPIService valravikAPIService)
        {
            _valravikAPIService = valravikAPIService;
        }
        #endregion

        public ListContinuationTokenModel<CheckRequestVm> GetCheckRequests(CheckFilter filters, string continuationToken = null!)
        {
            // Multi-valued filters are joined with commas, so ids a and b become "a,b". An empty
            // Guid is sent as "". The status is fixed to Pending. SortOrder becomes "Asc" or
            // "Desc" and is URL-encoded.
            var url = GET_CHECK_REQUESTS_ENDPOINT.AddParameter("companyName", filters.CompanyName).AddParameter("staffIds",
                         filters.StaffIds != null
                         ? String.Join(",", filters.StaffIds)
                         : null)
                    .AddParameter("valueCodeIds", filters.ValueCodeIds != null
                        ? String.Join(",", filters.ValueCodeIds)
                        : null)
                    .AddParameter("caseId", filters.CaseId == Guid.Empty ? "" : filters.CaseId.ToString())
                    .AddParameter("payee", filters.Payee)
                    .AddParameter("party", filters.Party)
                    .AddParameter("amount", filters.Amount)
                    .AddParameter("memo", filters.Memo)
                    .AddParameter("sortBy", filters.SortBy)
                    .AddParameter("sortOrder", HttpUtility.UrlEncode(filters.SortOrder.ToString()))
                    .AddParameter("status", "Pending")
                    .AddParameter("continuationToken", continuationToken);

            // A 404 from the API comes back as null rather than an exception.
            return _valravikAPIService.GetDataFromAPI<ListContinuationTokenModel<CheckRequestVm>>(url);
        }

        public void DeleteCheckRequest(List<Guid> checkRequestIds)
        {
            // The list of ids travels in the DELETE request body, not in the URL.
            _valravikAPIService.DeleteDataToApi(DELETE_CHECK_REQUESTS_ENDPOINT, checkRequestIds);
        }

        public void UpdateCheckRequests(List<string> checkRequestIds, string creditAccountCode, string debitAccountCode)
        {
            var content = new UpdateCheckRequest()
            {
                CheckRequestIds = checkRequestIds,
                CreditAccount = creditAccountCode,
                DebitAccount = debitAccountCode
            };

            // The interpolation holds only a constant, so the URL is that fixed path with a
            // leading slash.
            var url = $"{"/accounting/checkrequests"}";
            _valravikAPIService.PutDataToApi(url, content);
        }

    }
}
