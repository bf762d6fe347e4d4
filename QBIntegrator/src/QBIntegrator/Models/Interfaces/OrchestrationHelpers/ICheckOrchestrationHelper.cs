/*
 * Extends the base orchestration contract with check work: paging checks, posting them to
 * QuickBooks, syncing checks back from QuickBooks, and setting account codes on check requests.
 * When posting, isAutoSync defaults to false.
 */
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Valravik;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.OrchestrationHelpers
{
    public interface ICheckOrchestrationHelper : IBaseOrchestrationHelper
    {
        ListContinuationTokenModel<CheckViewModel> GetChecks(CheckFilter checkFilter, string continuationToken = null);
        void PostValravikChecksToQuickBooks(List<CheckViewModel> checks, bool isAutoSync = false);
        void SyncChecksFromQBToValravik();
        void UpdateAccountCodesForCheckRequests(List<string> checkRequestIds, string creditAccountCode, string debitAccountCode);
    }
}
