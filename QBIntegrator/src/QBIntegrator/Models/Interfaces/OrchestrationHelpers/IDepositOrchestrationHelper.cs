/*
 * Extends the base orchestration contract with deposit work: posting deposits to QuickBooks,
 * paging them by filter and continuation token, and setting credit and debit account codes on
 * deposit requests. When posting, isAutoSync defaults to false.
 */
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Valravik;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.OrchestrationHelpers
{
    public interface IDepositOrchestrationHelper : IBaseOrchestrationHelper
    {
        void PostValravikDepositsToQuickBooks(List<DepositViewModel> mdlDepositsToProcess, bool isAutoSync = false);
        ListContinuationTokenModel<DepositViewModel> GetDeposits(DepositFilter depositFilter, string continuationToken = null);
        void UpdateAccountCodesForDepositRequests(List<string> depositRequestIds, string creditAccountCode, string debitAccountCode);
    }
}
