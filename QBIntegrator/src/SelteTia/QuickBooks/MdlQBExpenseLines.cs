/*
 * Plain data holder for one expense line: account, amount, memo, customer, a party reference, and
 * case and payment identifiers.
 */
using SelteTia.Needles;

namespace SelteTia.QuickBooks
{
    public class MdlQBExpenseLines
    {
        public string ExpenseAccount { get; set; }
        public double Amount { get; set; }
        public string Memo { get; set; }
        public string Customer { get; set; }

        public MdlTransactionNames Party { get; set; }

        public string CaseNumber { get; set; }

        public string ValuePaymentId { get; set; }
    }
}
