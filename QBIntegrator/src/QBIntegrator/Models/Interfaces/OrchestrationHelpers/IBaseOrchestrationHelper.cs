/*
 * Shared contract for orchestration that keeps vendors and customers in step with QuickBooks. It
 * reads QuickBooks accounts, finds list ids by name, fetches records by external link id, and
 * creates or updates them. The name lookups return lists, so one name can yield several list ids
 * or none.
 */
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Valravik.Accounts;
using SelteTia.Models.Quickbooks;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.OrchestrationHelpers
{
    public interface IBaseOrchestrationHelper
    {
        List<MdlAccountCode> GetQBAccounts();
        List<string> GetVendorListIdsByName(string vendorName);
        List<string> GetCustomerListIdsByName(string customerName);
        void UpdateVendorInQB(NameMinViewModel vendor, string extLinkId);
        void UpdateCustomerInQB(PartyNameViewModel party, string extLinkId);
        QBCustomer GetCustomerByExtLinkId(string extLinkId);
        QBVendor GetVendorByExtLinkId(string extLinkId);
        void CreateNewVendorInQB(NameMinViewModel vendor);
        void CreateNewCustomerInQB(PartyNameViewModel party, string caseNumber);
    }
}
