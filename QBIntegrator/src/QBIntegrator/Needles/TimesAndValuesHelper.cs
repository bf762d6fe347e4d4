/*
 * Maps integrator calls onto three API paths through IValravikAPIService: the time-and-value list
 * with its payments, value item links, and value payment links. GetTimesAndValues builds a paged,
 * filtered query and unpacks the page. The two Get…Links methods filter by id lists and pass a
 * continuation token. The remaining methods post models, and all but CreateNewValueItem ignore the
 * reply. Apart from the service and its base paths, the helper keeps no state.
 */
using QBIntegrator.ClientHelpers.ApiService;
using QBIntegrator.Extensions;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.TimesAndValues;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QBIntegrator.Needles
{
    /// <summary>
    /// Wraps the time-and-value endpoints: reading and creating value items, adding their payments,
    /// and linking items and payments to QuickBooks transactions.
    /// </summary>
    public class TimesAndValuesHelper : ITimesAndValuesHelper
    {
        private readonly IValravikAPIService _valravikAPIService;
        /// <summary>
        /// These are base paths given to the service. The link paths sit under accounting, while
        /// payments are posted beneath a single value item under timesandvalues.
        /// </summary>
        private readonly string TimesAndValuesUrl = "timesandvalues";
        private readonly string ValueItemExtLinksUrl = "accounting/valueitemextlink";
        private readonly string ValuePaymentExtLinksUrl = "accounting/valuepaymentextlink";

        public TimesAndValuesHelper(IValravikAPIService valravikAPIService)
        {
            _valravikAPIService = valravikAPIService;
        }

        /// <summary>
        /// pageIndex starts at 0; a page holds Settings.PageSize rows, the count the screen shows.
        /// </summary>
        public List<TimesAndValuesVM> GetTimesAndValues(int pageIndex, out int totalPages, TimesAndValuesFilter timesAndValuesFilter)
        {
            // Each filter becomes a query parameter. Nullable filters such as CaseId give null
            // text when unset, and approval statuses are sent as their ToString names.
            var url = TimesAndValuesUrl
                .AddParameter("pageIndex", pageIndex.ToString())
                .AddParameter("pageSize", SelteTia.Common.Settings.PageSize.ToString())
                .AddParameter("caseId", timesAndValuesFilter.CaseId?.ToString())
                .AddParameter("providerId", timesAndValuesFilter.ProviderId?.ToString())
                .AddParameter("partyId", timesAndValuesFilter.PartyId?.ToString())
                .AddParameters("staffIds", timesAndValuesFilter.StaffIds)
                .AddParameters("valueCodeIds", timesAndValuesFilter.ValueCodeIds)
                .AddParameters("approvalStatuses", timesAndValuesFilter.ApprovalStatuses?.Select(a => a.ToString()).ToList())
                .AddParameter("hasAmountDue", timesAndValuesFilter.HasAmountDue?.ToString())
                .AddParameter("type", timesAndValuesFilter.Type.ToString())
                .AddParameter("sortOrder", timesAndValuesFilter.SortOrder.ToString())
                .AddParameter("orderBy", timesAndValuesFilter.OrderBy?.ToString());

            var page = _valravikAPIService.GetDataFromAPI<PageResponseModel<TimesAndValuesVM>>(url);

            // A 404 gives no page; it is reported as no rows and no pages.
            totalPages = page?.TotalPages ?? 0;
            return page?.Results ?? new List<TimesAndValuesVM>();
        }

        public void AddNewValuePaymentLink(ValuePaymentExtLinkVM newValuePaymentLinks)
        {
            // The reply to this post is not read.
            _valravikAPIService.PostDataToAPI(ValuePaymentExtLinksUrl, newValuePaymentLinks);
        }

        public TimesAndValuesVM CreateNewValueItem(TimeAndValueCreateVM valueItem)
        {
            // Unlike the other posts, this one returns the created item as deserialized from the
            // API reply.
            return _valravikAPIService.PostDataToAPI<TimesAndValuesVM>(TimesAndValuesUrl, valueItem);
        }

        public void AddNewValueLink(ValueItemExtLinkVM valueLinkModel)
        {
            _valravikAPIService.PostDataToAPI(ValueItemExtLinksUrl, valueLinkModel);
        }

        public void CreateNewValuePayment(Guid valueId, PaymentPatchRequest valuePaymentModel)
        {
            // The payment is posted beneath its item, as timesandvalues/{valueId}/payments with
            // the Guid in its default text form.
            var url = $"{TimesAndValuesUrl}/{valueId}/payments";
            _valravikAPIService.PostDataToAPI(url, valuePaymentModel);
        }

        public ListContinuationTokenModel<ValueItemExtLinkVM> GetLinkedValueLinks(List<string> externalIds, List<Guid> valueItemIds, string continuationToken = "")
        {
            // The two id lists filter by externalId and valueItemId. continuationToken, empty by
            // default, is passed through so results can be read in batches by sending back the
            // token from an earlier result.
            var url = ValueItemExtLinksUrl
                .AddParameters("externalId", externalIds)
                .AddParameters("valueItemId", valueItemIds)
                .AddParameter("continuationToken", continuationToken);

            return _valravikAPIService.GetDataFromAPI<ListContinuationTokenModel<ValueItemExtLinkVM>>(url);
        }

        public ListContinuationTokenModel<ValuePaymentExtLinkVM> GetLinkedValuePaymentLinks(List<string> depositLineIds, string continuationToken = "")
        {
            // Deposit line ids serve as the externalId filter for payment links.
            var url = ValuePaymentExtLinksUrl
                .AddParameters("externalId", depositLineIds)
                .AddParameter("continuationToken", continuationToken);

            return _valravikAPIService.GetDataFromAPI<ListContinuationTokenModel<ValuePaymentExtLinkVM>>(url);
        }
    }
}
