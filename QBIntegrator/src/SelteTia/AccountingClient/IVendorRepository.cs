/*
 * Declares vendor lookups by full name or by list id, plus adding and updating vendors.
 */
using SelteTia.Models;
using System.Collections.Generic;

namespace SelteTia.AccountingClient
{
    public interface IVendorRepository
    {
        List<ACVendor> GetVendorByFullName(string fullname);
        List<ACVendor> GetVendorByListId(string listId);
        /// <summary>
        /// Takes a QBVendor but returns a list of ACVendor.
        /// </summary>
        List<ACVendor> AddVendor(QBVendor qBVendor);
        ACVendor UpdateVendor(ACVendor party);
    }
}
