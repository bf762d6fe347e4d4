/*
 * Pairs an external id with a company string for one name's link.
 */
namespace QBIntegrator.Models.Valravik.CaseExpenses
{
    public class ExpenseExtLinkResponseModel
    {
        public string ExtId { get; set; }
        public string Company { get; set; }
    }
}
