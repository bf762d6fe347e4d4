/*
 * Declares QuickBooks account reads and writes: add, update and list all, plus lookups by full
 * name, by name, by exact name and by type.
 */
using SelteTia.Models;
using System.Collections.Generic;

namespace SelteTia.AccountingClient
{
    public interface IAccountRepository
    {
        QBAccount AddAccount(QBAccount qBAccount);
        QBAccount GetAccountByFullName(string Name);
        List<QBAccount> GetAccountsByName(string Name);
        QBAccount GetAccountByNameExactMatch(string Name);
        List<QBAccount> GetAccountByType(string Name);
        QBAccount UpdateAccount(QBAccount qBAccount);
        List<QBAccount> GetAccounts();
    }
}
