/*
 * Posts a bill to the expense preview endpoint and returns the expense rows that the API computes
 * from it.
 */
using QBIntegrator.ClientHelpers.ApiService;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.CaseExpenses;
using System.Collections.Generic;

namespace QBIntegrator.ClientHelpers.Valravik
{
    public class CaseExpensesHelper : ICaseExpensesHelper
    {
        #region Declaration
        private readonly IValravikAPIService _valravikAPIService;
        private readonly string CASE_EXPENSES_PREVIEW_ENDPOINT = "accounting/expenses/preview";
        #endregion Declaration


        #region Constructor
        public CaseExpensesHelper(IValravikAPIService valravikAPIService)
        {
            _valravikAPIService = valravikAPIService;
        }
        #endregion
        public List<ExpenseResponeModel> GetCaseExpensesFromBills(ExpenseModel billToValidate)
        {       
            // Because T is explicit and ExpenseModel is not a List<ExpenseResponeModel>, the
            // object-content overload applies, and the response body is deserialized into the
            // list.
            return _valravikAPIService.PostDataToAPI<List<ExpenseResponeModel>>(CASE_EXPENSES_PREVIEW_ENDPOINT, billToValidate);
        }

    }
}
