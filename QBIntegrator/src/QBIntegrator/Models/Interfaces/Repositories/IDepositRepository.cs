/*
 * Contract for creating, updating and reading QuickBooks deposits. The filtered read pages its
 * results with a continuation token, and every one of its filters is optional. Reading by id
 * returns a list.
 */
using QBIntegrator.Models.Valravik;
using SelteTia.Models.Quickbooks;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.Repositories
{
    public interface IDepositRepository
    {
        ListContinuationTokenModel<QBDeposit> GetDepositsByFilters(List<string> providers = null, List<string> customerJobs = null, DateTime? TxnDate = null, string continuationToken = "");
        List<QBDeposit> GetDepositById(string depositId);
        QBDeposit CreateDeposit(QBDeposit depositRequest);
        QBDeposit UpdateDeposit(QBDeposit depositRequest);

    }
}
