/*
 * Caches four reference lists fetched through IValravikAPIService for the session. Each property
 * loads its list on first read and keeps it, while Refresh fetches all four again and replaces
 * what was cached. No property returns null, because Load turns a missing result into an empty
 * list.
 */
using QBIntegrator.ClientHelpers.ApiService;
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Valravik.MiniDirectory;
using QBIntegrator.Orchestration.Interfaces;
using System.Collections.Generic;

namespace QBIntegrator.Orchestration.Helpers
{
    /// <summary>
    /// Holds the value codes, staff and paid-by/paid-to directories for the session. Each list is
    /// loaded on first use and reloaded by Refresh.
    /// </summary>
    public class ApplicationCache : IApplicationCache
    {
        private readonly IValravikAPIService _valravikAPIService;
        private readonly string ValueCodesUrl = "valuecodes";
        private readonly string StaffUrl = "staff";
        private readonly string PaidByUrl = "minidirectory/paidby";
        private readonly string PaidToUrl = "minidirectory/paidto";

        private List<ValueCodeModel> _valueCodes;
        private List<StaffBasicViewModel> _staffDirectory;
        private List<ActiveDirectoryItemModel> _paidByDirectory;
        private List<ActiveDirectoryItemModel> _paidToDirectory;

        public ApplicationCache(IValravikAPIService valravikAPIService)
        {
            _valravikAPIService = valravikAPIService;
        }

        /// <summary>
        /// A plain setting that is not loaded from the API and not touched by Refresh.
        /// </summary>
        public DefaultCaseNumberType DefaultCaseNumberType { get; set; }

        /// <summary>
        /// ??= stores the first result. An empty list from a 404 is stored too, so it is not
        /// requested again until Refresh.
        /// </summary>
        public List<ValueCodeModel> ValueCodes => _valueCodes ??= Load<ValueCodeModel>(ValueCodesUrl);

        public List<StaffBasicViewModel> StaffDirectory => _staffDirectory ??= Load<StaffBasicViewModel>(StaffUrl);

        public List<ActiveDirectoryItemModel> PaidByDirectory => _paidByDirectory ??= Load<ActiveDirectoryItemModel>(PaidByUrl);

        public List<ActiveDirectoryItemModel> PaidToDirectory => _paidToDirectory ??= Load<ActiveDirectoryItemModel>(PaidToUrl);

        public void Refresh()
        {
            // Refresh sends four requests in this order, whether or not the lists had been read
            // before.
            _valueCodes = Load<ValueCodeModel>(ValueCodesUrl);
            _staffDirectory = Load<StaffBasicViewModel>(StaffUrl);
            _paidByDirectory = Load<ActiveDirectoryItemModel>(PaidByUrl);
            _paidToDirectory = Load<ActiveDirectoryItemModel>(PaidToUrl);
        }

        private List<T> Load<T>(string url)
        {
            // A 404 gives null; an empty list keeps lookups on the cache safe.
            return _valravikAPIService.GetDataFromAPI<List<T>>(url) ?? new List<T>();
        }
    }
}
