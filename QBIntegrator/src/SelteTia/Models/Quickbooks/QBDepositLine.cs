/*
 * One line of a deposit: line id, double amount, memo, account and customer references, with the
 * payment method held as a plain string rather than a QBIdentifier.
 */
using Interop.QBFC15;
using QBIntegrator.ClientHelpers.QuickBooks;
using Newtonsoft.Json;

namespace SelteTia.Models.Quickbooks
{
    public class QBDepositLine
    {
        public string TxnLineID { get; set; }
        public double Amount { get; set; }
        public string Memo { get; set; }
        public QBIdentifier AccountRef { get; set; }
        public QBIdentifier CustomerRef { get; set; }
        public string PaymentMethodRef { get; set; }

    }
}
