/*
 * Contract for paging deposit requests by filter and continuation token, which defaults to null
 * for the first page. It also sets their credit and debit account codes, and updates their status
 * in the same call that removes them from a queue. Request ids are passed as strings.
 */
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.Deposits;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.Helpers
{
    public interface IDepositstHelper
    {
        ListContinuationTokenModel<DepositRequestVm> GetDepositRequests(DepositFilter filters, string continuationToken = null);
        void UpdateDepositRequests(List<string> depositRequestIds, string creditAccountCode, string debitAccountCode);
        void UpdateDepositRequestStatusAndDeleteFromQueue(List<string> depositRequestIds);
    }
}
