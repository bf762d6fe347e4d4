/*
 * Contract for paging QuickBooks expense lines by case expense filters, and for processing one
 * line into Valravik under a given value code id. Unlike the check and deposit contracts, it does
 * not extend the base contract.
 */
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.CaseExpenses;
using System;

namespace QBIntegrator.Models.Interfaces.OrchestrationHelpers
{
    public interface IExpenseOrchestrationHelper
    {
        ListContinuationTokenModel<ExpenseViewModel> GetQBExpenseLinesByFilter(CaseExpenseFilters caseExpenseFilters, string continuationToken = "");
        void ProcessCaseExpenseLineToValravik(ExpenseViewModel rowData, Guid valueCodeId);
    }
}
