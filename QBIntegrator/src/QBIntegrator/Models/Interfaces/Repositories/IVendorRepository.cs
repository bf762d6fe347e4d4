/*
 * Contract for finding QuickBooks vendors by full name or list id, adding a vendor and updating a
 * vendor. AddVendor returns a list rather than a single vendor.
 */
using SelteTia.Models.Quickbooks;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.Repositories
{
    public interface IVendorRepository
    {
        List<QBVendor> GetVendorByFullName(string fullname);
        List<QBVendor> GetVendorByListId(string listId);
        List<QBVendor> AddVendor(QBVendor qBVendor);
        QBVendor UpdateVendor(QBVendor provider);
    }
}
