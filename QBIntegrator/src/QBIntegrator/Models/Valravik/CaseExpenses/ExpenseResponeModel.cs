/*
 * Ties one transaction line id to a case and three ExpenseNameResponseModel names: provider,
 * bill-to and party.
 */
namespace QBIntegrator.Models.Valravik.CaseExpenses
{
    public class ExpenseResponeModel
    {
        public string TxnLineId { get; set; }
        public Case.CaseMinVm Case { get; set; }
        public ExpenseNameResponseModel Provider { get; set; }
        public ExpenseNameResponseModel BillTo { get; set; }
        public ExpenseNameResponseModel Party { get; set; }
    }
}
