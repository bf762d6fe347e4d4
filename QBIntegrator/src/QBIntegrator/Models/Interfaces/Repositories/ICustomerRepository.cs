/*
 * Contract for adding and updating QuickBooks customers, and for finding them by name, by one list
 * id or by several list ids. Reading customers by a last-modified date returns a paged
 * ListContinuationTokenModel and takes an iteratorId string.
 */
using QBIntegrator.Models.Valravik;
using SelteTia.Models.Quickbooks;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.Repositories
{
    public interface ICustomerRepository
    {
        QBCustomer AddCustomer(QBCustomer party);
        List<QBCustomer> GetCustomerByName(string Name);
        List<QBCustomer> GetCustomerByListId(string listId);
        List<QBCustomer> GetCustomerByListIds(List<string> listIds);
        QBCustomer UpdateCustomer(QBCustomer party);
        ListContinuationTokenModel<QBCustomer> GetCustomesByModifiedDate(DateTime LastModifiedDate, string iteratorId);
    }
}
