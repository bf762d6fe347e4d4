/*
 * Deposit transaction that also carries a ListID through QBBase. Besides header fields it holds
 * the target account, an optional customer and line account, and DepositLines. That list has no
 * initializer, so it is null until assigned, unlike ExpenseLines on QBCheck.
 */
using Interop.QBFC15;
using QBIntegrator.ClientHelpers.QuickBooks;
using QBIntegrator.Extensions;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SelteTia.Models.Quickbooks
{
    public class QBDeposit :QBBase
    {
        public string Memo { get; set; }
        public QBIdentifier DepositToAccountRef { get; set; }
        public string TransactionId { get; set; }
        public DateTime? TransactionDate { get; set; }
        public double Amount { get; set; }
        public string RefNumber { get; set; }
        public DateTime? TimeModified { get; set; }
        public DateTime? TimeCreated { get; set; }
        public string EditSequence { get; set; }

        public QBIdentifier CustomerEntityRef { get; set; }

        public QBIdentifier LineAccountRef { get; set; }
        public List<QBDepositLine> DepositLines { get; set; }
    }
}
