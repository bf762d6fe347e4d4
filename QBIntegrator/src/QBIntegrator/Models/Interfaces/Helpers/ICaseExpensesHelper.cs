/*
 * Contract that takes one ExpenseModel bill and returns a list of ExpenseResponeModel results for
 * case expenses.
 */
using QBIntegrator.Models.Valravik.CaseExpenses;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.Helpers
{
    public interface ICaseExpensesHelper
    {
        List<ExpenseResponeModel> GetCaseExpensesFromBills(ExpenseModel billToValidate);
    }
}
