/*
 * Check transaction holding the paying account, payee, address, and a list of QBExpenseLine
 * entries, each with its own account, value and customer. The constructor starts ExpenseLines as
 * an empty list so lines can be added at once; Address and the reference fields start null.
 */
using Interop.QBFC15;
using QBIntegrator.ClientHelpers.QuickBooks;
using QBIntegrator.Extensions;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SelteTia.Models.Quickbooks
{
    public class QBCheck
    {

        public QBCheck()
        {
            this.ExpenseLines = new List<QBExpenseLine>();
        }

        public string Memo { get; set; }
        public QBIdentifier AccountRef { get; set; }
        public bool PrintCheck { get; set; }

        public QBIdentifier PayeeEntityRef { get; set; }
        public List<QBExpenseLine> ExpenseLines { get; set; }
        public QBAddress Address { get; set; }
        public string TransactionId { get; set; }
        public DateTime? TransactionDate { get; set; }
        public Double Amount { get; set; }
        public string RefNumber { get; set; }
        public DateTime? TimeModified { get; set; }
        public DateTime? TimeCreated { get; set; }
        public string EditSequence { get; set; }

    }
}
