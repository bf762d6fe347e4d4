/*
 * One expense line of a check: account and customer references, memo and a double amount, plus its
 * transaction line and value payment identifiers.
 */
namespace SelteTia.Models
{
    public class QBExpenseLine : QBBase
    {
        public string Memo { get; set; }
        public QuickBooks.QBIdentifier AccountRef { get; set; }
        public double Value { get; set; }
        public QuickBooks.QBIdentifier CustomerRef { get; set; }
        public string TransactionLineId { get; set; } 
        public string ValuePaymentId { get; set; } 
    }
}
