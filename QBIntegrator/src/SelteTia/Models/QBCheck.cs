/*
 * Holds one check: its bank account and payee references, memo, print flag, address, double
 * amount, reference number, dates and expense lines. The constructor starts ExpenseLines as an
 * empty list, so lines can be added without a null check, though the public setter can still
 * replace it with null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using SelteTia.QuickBooks;

namespace SelteTia.Models
{
    public class QBCheck : QBBase
    {
        public QBCheck()
        {
            ExpenseLines = new List<QBExpenseLine>();
        }

        public string Memo { get; set; }
        public QBIdentifier AccountRef { get; set; }
        public bool PrintCheck { get; set; }
        public QBIdentifier PayeeEntityRef { get; set; }

        public List<QBExpenseLine> ExpenseLines { get; set; }
        public QBAddress Address { get; set; }

        public string TransactionId { get; set; }
        public DateTime? TransactionDate { get; set; }
        public double Amount { get; set; }

        public string RefNumber { get; set; }
        public DateTime? TimeModified { get; set; }
        public DateTime? TimeCreated { get; set; }
        public string EditSequence { get; set; }
    }
}
