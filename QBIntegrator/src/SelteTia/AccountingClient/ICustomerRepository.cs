/*
 * Declares adding a QBCustomer and looking customers up by name or by name id, with both lookups
 * returning lists.
 */
using SelteTia.Models;
using System.Collections.Generic;

namespace SelteTia.AccountingClient
{
    public interface ICustomerRepository
    {
        QBCustomer AddCustomer(QBCustomer party);
        List<QBCustomer> GetCustomerByName(string Name);
        List<QBCustomer> GetCustomerByNameId(string nameId);
    }
}
