/*
 * One expense line of a QBBill: account and customer references, amount, memo and a billable flag.
 */
using QBIntegrator.ClientHelpers.QuickBooks;
using SelteTia.Models.Quickbooks;

namespace QBIntegrator.Models.Quickbooks
{
    public class QBBillExpenseLine : QBBase
    {
        public QBIdentifier AccountRef { get; set; }
        public double Amount { get; set; }
        public string Memo { get; set; }
        public QBIdentifier CustomerRef { get; set; }
        public bool Billable { get; set; }
    }
}
