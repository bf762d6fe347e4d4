/*
 * Holds one deposit: the account it goes into, the customer and line account references, memo,
 * amount as a double, reference number and nullable dates. It inherits ListID from QBBase
 * alongside its own TransactionId.
 */
using System;

namespace SelteTia.Models
{
    public class QBDeposit : QBBase
    {
        public string Memo { get; set; }
        public QuickBooks.QBIdentifier DepositToAccountRef { get; set; }
        public string TransactionId { get; set; }
        public DateTime? TransactionDate { get; set; }
        public double Amount { get; set; }

        public string RefNumber { get; set; }
        public DateTime? TimeModified { get; set; }
        public DateTime? TimeCreated { get; set; }
        public string EditSequence { get; set; }
        public QuickBooks.QBIdentifier CustomerEntityRef { get; set; } 
        public QuickBooks.QBIdentifier LineAccountRef { get; set; }

    }
}
