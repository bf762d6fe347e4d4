/*
 * Lists deposit requests and updates them through the API service. Listing builds a filtered query
 * string. The two update methods each send a PUT: one carries only the ids, and the other carries
 * the ids along with the credit and debit account codes.
 */
using QBIntegrator.ClientHelpers.ApiService;
using QBIntegrator.Extensions;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.Deposits;
using System.Collections.Generic;
using System.Web;

namespace QBIntegrator.ClientHelpers.Valravik
{
    public class DepositstHelper : IDepositstHelper
    {
        #region Declaration
        private readonly IValravikAPIService _valravikAPIService;
        private const string GET_DEPOSIT_REQUESTS_ENDPOINT = "accounting/depositrequest";
        private const string PUT_DEPOSIT_REQUESTS_ENDPOINT = "accounting/integrator/depositrequests";
        #endregion

        #region Constructor
        public DepositstHelper(IValravikAPIService valravikAPIService)
        {
            _valravikAPIService = valravikAPIService;
        }

        #endregion
        #region API Calls
        public ListContinuationTokenModel<DepositRequestVm> GetDepositRequests(DepositFilter filters, string continuationToken = null!)
        {
            // Same query building as for checks, but with payor in place of payee. Joined id
            // lists, an empty caseId for Guid.Empty and the fixed Pending status all behave the
            // same way.
            var url = GET_DEPOSIT_REQUESTS_ENDPOINT.AddParameter("companyName", filters.CompanyName).AddParameter("staffIds",
                         filters.StaffIds != null
                         ? string.Join(",", filters.StaffIds)
                         : null )
                    .AddParameter("valueCodeIds", filters.ValueCodeIds != null
                        ? string.Join(",", filters.ValueCodeIds)
                        : null)
                    .AddParameter("caseId", filters.CaseId == System.Guid.Empty ? "" : filters.CaseId.ToString())
                    .AddParameter("payor", filters.Payor)
                    .AddParameter("party", filters.Party)
                    .AddParameter("amount", filters.Amount)
                    .AddParameter("memo", filters.Memo)
                    .AddParameter("sortBy", filters.SortBy)
                    .AddParameter("sortOrder", HttpUtility.UrlEncode(filters.SortOrder.ToString()))
                    .AddParameter("status", "Pending")
                    .AddParameter("continuationToken", continuationToken);
            // A 404 yields null; other failures throw from the API service.
            return _valravikAPIService.GetDataFromAPI<ListContinuationTokenModel<DepositRequestVm>>(url);
        }
        public void UpdateDepositRequestStatusAndDeleteFromQueue(List<string> depositRequestIds)
        {
            // The PUT body is just the list of ids, with no account codes.
            _valravikAPIService.PutDataToApi(PUT_DEPOSIT_REQUESTS_ENDPOINT, depositRequestIds);
        }

        public void UpdateDepositRequests(List<string> depositRequestIds, string creditAccountCode, string debitAccountCode)
        {
            var content = new UpdateDepositRequest()
            {
                DepositRequestIds = depositRequestIds,
                CreditAccount = creditAccountCode,
                DebitAccount = debitAccountCode
            };

            // The constant interpolation gives a fixed path that starts with a slash, unlike the
            // endpoint constants above.
            var url = $"{"/accounting/depositrequests"}";
            _valravikAPIService.PutDataToApi(url, content);
        }
        #endregion
    }
}
