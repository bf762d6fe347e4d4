/*
 * Reads and writes name data on the API: name records, links between names and external QuickBooks
 * ids, name queue entries, and a paged search that turns name or case hits into grid rows.
 * SearchNames makes most of the calls. Each row is built by MapNameItemToGridViewModel, which
 * fetches that name's external links to decide whether to keep the row and how to label it.
 * Settings.QBCompanyName picks which links count as linked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QBIntegrator.ClientHelpers.ApiService;
using QBIntegrator.Extensions;
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.Case;
using QBIntegrator.Models.Valravik.Names;
using QBIntegrator.Models.Valravik.Search;
using static SelteTia.Common;
using SelteTia.Logging;
using SelteTia.Needles;

namespace QBIntegrator.Needles.Helpers
{
    public class NameHelper : INameHelper
    {
        private readonly string GET_NAME_ENDPOINT = "v2/names";
        private readonly string GET_NAME_EXT_LINK_ENDPOINT = "accounting/nameextlink";
        /// <summary>
        /// Target row count for SearchNames; the loop stops asking for pages once it holds at least
        /// this many, though the last page can push past it.
        /// </summary>
        private readonly int maxItems = 50;
        private readonly IValravikAPIService _valravikAPIService;

        public NameHelper(IValravikAPIService valravikAPIService)
        {
            _valravikAPIService = valravikAPIService;
        }

        public void AddNameLink(MdlPostNewNameLink newNameLinks)
        {
            var url = "/Quickbooks/namelinks";
            _valravikAPIService.PostDataToAPI(url, newNameLinks);
        }

        public void UpdateNameLink(MdlPostUpdateNameLink updateNameLinks)
        {
            var url = "/Quickbooks/namelinks";
            _valravikAPIService.PutDataToApi(url, updateNameLinks);
        }

        public void DeleteNameQueue(List<string> queueIds)
        {
            var url = "/Quickbooks/namequeue";
            _valravikAPIService.DeleteDataToApi(url, queueIds);
        }

        public NameBasicViewModel GetNameById(Guid nameId)
        {
            var url = $"{GET_NAME_ENDPOINT}/{nameId}";
            return _valravikAPIService.GetDataFromAPI<NameBasicViewModel>(url);
        }

        public ListContinuationTokenModel<NameExtLinkVm> GetNameExtLinkByLinkId(string LinkId, QBLinkType linkType, string qBCompanyName)
        {
            string url = $"{GET_NAME_EXT_LINK_ENDPOINT}"
                    .AddParameter("externalId", LinkId.ToString())
                    .AddParameter("companyName", qBCompanyName);

            // QBLinkType.None leaves out the filter, so links of every type for the external id
            // come back.
            if (linkType != QBLinkType.None)
                url = url.AddParameter("linkType", linkType.ToString());

            return _valravikAPIService.GetDataFromAPI<ListContinuationTokenModel<NameExtLinkVm>>(url);
        }

        public ListContinuationTokenModel<NameExtLinkVm> GetNameExtLink(Guid nameId, QBLinkType linkType, string qBCompanyName)
        {
            string url = $"{GET_NAME_EXT_LINK_ENDPOINT}"
                    .AddParameter("nameId", nameId.ToString())
                    .AddParameter("companyName", qBCompanyName);

            // As above, None drops the linkType filter.
            if (linkType != QBLinkType.None)
                url = url.AddParameter("linkType", linkType.ToString());

            return _valravikAPIService.GetDataFromAPI<ListContinuationTokenModel<NameExtLinkVm>>(url);
        }

        public ListContinuationTokenModel<NameExtLinkVm> GetLinkedNamesByQBCompany(string qBCompanyName, string continuationToken = "")
        {
            string url = $"{GET_NAME_EXT_LINK_ENDPOINT}"
                            .AddParameter("companyName", qBCompanyName);

            // A blank token asks for the first page; pass back the returned token to get the next
            // one.
            if (!string.IsNullOrEmpty(continuationToken))
                url = url.AddParameter("continuationToken", continuationToken);

            return _valravikAPIService.GetDataFromAPI<ListContinuationTokenModel<NameExtLinkVm>>(url);
        }

        public List<CaseMinVm> GetCasesByNameId(Guid nameId, int count)
        {
            var url = $"/valravik/names/{nameId}/detailview/cases?stage=Case&top={count}";
            return _valravikAPIService.GetDataFromAPI<List<CaseMinVm>>(url);
        }

        /// <summary>
        /// Fetches search pages until it holds maxItems rows or no continuation token comes back,
        /// and returns the rows with the last token so the caller can resume. Example: if every
        /// page has 30 hits and all are kept, the first page gives 30, which is below 50, so a
        /// second page follows and the result ends at 60 rows. Hits dropped by the mapper don't
        /// count toward the limit.
        /// </summary>
        public ListContinuationTokenModel<NameLinkGridVm> SearchNames(string companyId, string searchType, string searchCriteria, string continuationToken)
        {
            var returnList = new ListContinuationTokenModel<NameLinkGridVm>();

            do
            {
                // The criteria is URL-escaped so spaces and symbols survive the query string.
                var url = "/valravik/search/" + searchType + "?searchCriteria=" + Uri.EscapeDataString(searchCriteria);
                if (!string.IsNullOrEmpty(continuationToken))
                    url += "&continuationToken=" + continuationToken;
                // A case search yields whole cases, so every party of every case becomes a
                // candidate row; each case costs one parties call, plus one ext-link call per
                // party.
                if (searchType.Equals("case", StringComparison.OrdinalIgnoreCase))
                {
                    var response = _valravikAPIService.GetDataFromAPI<ListContinuationTokenModel<CaseItemSearchModel>>(url);
                    continuationToken = response.ContinuationToken;
                    returnList.ContinuationToken = continuationToken;
                    // An empty case page ends the search at once, even if a token came back.
                    if (response.Results == null || response.Results.Count == 0)
                    {
                        return returnList;
                    }

                    foreach (var caseRes in response.Results)
                    {
                        var caseParties = GetCaseParties(caseRes);
                        if (caseParties == null || !caseParties.Any())
                            continue;

                        foreach (var name in caseParties)
                        {
                            var nameSearchResult = MapNameItemToGridViewModel(name, companyId);
                            if (nameSearchResult != null)
                                returnList.Results.Add(nameSearchResult);
                        }
                    }

                }
                else if (searchType.Equals("name", StringComparison.OrdinalIgnoreCase))
                {
                    var response = _valravikAPIService.GetDataFromAPI<ListContinuationTokenModel<NameItemSearchModel>>(url);
                    continuationToken = response.ContinuationToken;
                    returnList.ContinuationToken = continuationToken;
                    // In a do-while, continue jumps to the loop test, so an empty name page still
                    // moves on to the next page when a token exists.
                    if (response.Results == null || !response.Results.Any())
                        continue;

                    foreach (var nameResp in response.Results)
                    {
                        var spResult = MapNameItemToGridViewModel(nameResp, companyId);

                        if (spResult != null)
                            returnList.Results.Add(spResult);
                    }
                }
            } while (returnList.Results.Count < maxItems && !string.IsNullOrEmpty(continuationToken));

            return returnList;
        }

        /// <summary>
        /// Uses the case's PartyCount as top so that one call asks for all its parties; the result
        /// may be null, which the caller skips.
        /// </summary>
        private List<NameItemSearchModel> GetCaseParties(CaseItemSearchModel caseInfo)
        {
            var url = $"valravik/cases/{caseInfo.Id}/detailview/parties?top={caseInfo.PartyCount}";
            var caseDetails = _valravikAPIService.GetDataFromAPI<List<NameItemSearchModel>>(url);
            return caseDetails;
        }

        /// <summary>
        /// Builds one grid row. It returns null when companyId is non-blank and the name has no
        /// link to the configured QuickBooks company; otherwise the row is kept. Once any such link
        /// exists, the Link and AddLink defaults become View Link and blank.
        /// </summary>
        private NameLinkGridVm MapNameItemToGridViewModel(NameItemSearchModel nameResp, string companyId)
        {
            var vm = new NameLinkGridVm
            {
                Id = nameResp.Id,
                FullName = nameResp.Name,
                FirstName = nameResp.FirstName,
                MiddleName = nameResp.MiddleName,
                LastName = nameResp.LastName,
                Phone = nameResp.DefaultPhoneNumber == null ? string.Empty : nameResp.DefaultPhoneNumber.Number,
                Email = nameResp.DefaultOnlineAccount,
                NameItemSearchModel = nameResp,
                Link = "Link",
                AddLink = "Add"
            };

            // A blank last name falls back to the full name.
            if (string.IsNullOrEmpty(vm.LastName))
            {
                vm.LastName = nameResp.Name;
            }

            var nameExtLinks = GetNameExtLinksByNameId(vm.Id);
            var linkedQbNameExtLinks = nameExtLinks.Where(x => x.CompanyInfo != null && x.CompanyInfo.Name == Settings.QBCompanyName).ToList();

            if (!string.IsNullOrEmpty(companyId) && linkedQbNameExtLinks.Count == 0)
                return null;

            // Type builds up across links: a QBCustomer link alone gives Party, a QBVendor link
            // alone gives Provider, and one of each gives Party,Provider. Links of other types
            // change only Link and AddLink.
            var linkTypes = linkedQbNameExtLinks.Select(extLink => extLink.LinkType).ToList();
            foreach (var linkType in linkTypes)
            {
                vm.Link = "View Link";
                vm.AddLink = "";
                if (linkType == ExtLinkType.QBCustomer)
                {
                    vm.Type = string.IsNullOrEmpty(vm.Type) ? "Party" : "Party,Provider";
                }
                else if (linkType == ExtLinkType.QBVendor)
                {
                    vm.Type = string.IsNullOrEmpty(vm.Type) ? "Provider" : "Party,Provider";
                }
            }

            // All of the name's QuickBooks Desktop links are attached, not just those of the
            // configured company.
            vm.NameItemSearchModel.NameExtLinks = nameExtLinks;
            return vm;
        }

        /// <summary>
        /// Returns a new empty list rather than null when the response or its results are missing
        /// or empty, so callers can filter it directly.
        /// </summary>
        private List<NameExtLinkVm> GetNameExtLinksByNameId(Guid id)
        {
            var nameExtLinks = new List<NameExtLinkVm>();
            var url = $"accounting/nameextlink?nameId={id}&accountingIntegrationType=QuickBooksDesktop";

            var model = _valravikAPIService.GetDataFromAPI<ListContinuationTokenModel<NameExtLinkVm>>(url);

            if (model != null && model.Results != null && model.Results.Count > 0)
                return model.Results;

            return nameExtLinks;
        }
    }
}
