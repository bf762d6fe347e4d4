/*
 * Groups BillModel entries under a single company id string.
 */
using System.Collections.Generic;

namespace QBIntegrator.Models.Valravik.CaseExpenses
{
    public class ExpenseModel
    {
        public string CompanyId { get; set; }
        public List<BillModel> Bills { get; set; }
    }
}
