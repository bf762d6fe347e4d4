/*
 * One line of a check: memo, account and customer references, a double Value, the line id and a
 * ValuePaymentId string, all independent settable properties.
 */
using QBIntegrator.ClientHelpers.QuickBooks;
using QBIntegrator.Extensions;

namespace SelteTia.Models.Quickbooks
{
    public class QBExpenseLine
    {
       /// <summary>
       /// maps to Expense_Line Desc
       /// </summary>
        public string Memo { get; set; }
        public QBIdentifier AccountRef { get; set; }
        public double Value { get; set; }
        public QBIdentifier CustomerRef { get; set; }
        public string TransactionLineId { get; set; }

        public string ValuePaymentId { get; set; }
    }
}
