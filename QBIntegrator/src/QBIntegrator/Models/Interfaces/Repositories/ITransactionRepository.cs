/*
 * Contract that lists deleted QuickBooks transactions, optionally bounded by from and to dates.
 */
using SelteTia.Models.Quickbooks;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.Repositories
{
    public interface ITransactionRepository
    {
        List<QBDeletedTxn> GetQBDeletedTxns(DateTime? FromDate = null, DateTime? ToDate = null);
    }
}
