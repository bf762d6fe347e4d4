/*
 * Update payload of company id and account strings; AccountingIntegrationType is a string
 * defaulting to QuickBooksDesktop, not an enum.
 */
namespace QBIntegrator.Models.Valravik
{
    public class UpdateCheckDepositBaseRequest
    {
        public string QboCompanyId { get; set; }
        public string CreditAccount { get; set; }
        public string DebitAccount { get; set; }
        public string AccountingIntegrationType { get; set; } = "QuickBooksDesktop";
    }
}
