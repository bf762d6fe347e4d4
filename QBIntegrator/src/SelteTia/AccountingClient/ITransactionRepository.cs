/*
 * Declares a read of deleted QuickBooks transactions.
 */
using SelteTia.Models;
using System;
using System.Collections.Generic;

namespace SelteTia.AccountingClient
{
    public interface ITransactionRepository
    {
        /// <summary>
        /// Both bounds are optional; CheckHelper passes its sync window.
        /// </summary>
        List<QBDeletedTxn> GetQBDeletedTxns(DateTime? FromDate = null, DateTime? ToDate = null);
    }
}
