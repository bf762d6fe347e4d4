/*
 * Contract for shared reference data: value codes, the staff directory, and paid-by and paid-to
 * directories. It also holds a settable default case number type. The lists have only getters, so
 * callers can read them but cannot assign them.
 */
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Valravik.MiniDirectory;
using System.Collections.Generic;

namespace QBIntegrator.Orchestration.Interfaces
{
    public interface IApplicationCache
    {
        DefaultCaseNumberType DefaultCaseNumberType { get; set; }
        List<ValueCodeModel> ValueCodes { get; }
        List<StaffBasicViewModel> StaffDirectory { get; }
        List<ActiveDirectoryItemModel> PaidByDirectory { get; }
        List<ActiveDirectoryItemModel> PaidToDirectory { get; }

        /// <summary>
        /// The only member here that takes no value and returns nothing, so it is the contract's
        /// one call to renew the cached data.
        /// </summary>
        void Refresh();
    }
}
