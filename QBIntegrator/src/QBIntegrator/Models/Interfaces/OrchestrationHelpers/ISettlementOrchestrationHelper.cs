/*
 * Contract for paging QuickBooks settlement deposits by filter and continuation token, and for
 * processing a single deposit line into Valravik under a given value code id.
 */
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Valravik;
using System;

namespace QBIntegrator.Models.Interfaces.OrchestrationHelpers
{
    public interface ISettlementOrchestrationHelper
    {
        ListContinuationTokenModel<SettlementDepositsViewModel> GetQBSettlementDepositsByFilter(SettlementDepositsFilters settlementFilters, string continuationToken);
        void ProcessSettlementDepositLineToValravik(SettlementDepositsViewModel rowData, Guid valueCodeId);
    }
}
