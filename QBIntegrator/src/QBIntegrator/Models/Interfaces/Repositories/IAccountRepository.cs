/*
 * Contract for adding, updating and querying QuickBooks accounts. The lookups by full name and by
 * exact name return one account. The lookups by type, by name and type, or with no filter return
 * lists.
 */
using SelteTia.Models.Quickbooks;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.Repositories
{
    public interface IAccountRepository
    {
        QBAccount AddAccount(QBAccount qBAccount);
        QBAccount GetAccountByFullName(string Name);
        List<QBAccount> GetAccountsByNameAndType(string Name, string Type);
        QBAccount GetAccountByNameExactMatch(string Name);
        List<QBAccount> GetAccountByType(string Name);
        QBAccount UpdateAccount(QBAccount qBAccount);
        List<QBAccount> GetAccounts();
    }
}
