/*
 * Links one transaction line to provider and bill-to external ids and a case number string.
 */
namespace QBIntegrator.Models.Valravik.CaseExpenses
{
    public class BillModel
    {
        public string ProviderExtId { get; set; }
        public string TxnLineId { get; set; }
        public string BillToExtId { get; set; }
        public string CaseNumber {get;set;}
    }
}
