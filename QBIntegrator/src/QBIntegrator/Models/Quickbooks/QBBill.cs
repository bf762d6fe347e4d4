/*
 * A bill with vendor reference, dates, amount due, memo, paid flag, check number and its expense
 * lines; QBBillResponse carries lists of these.
 */
using QBIntegrator.ClientHelpers.QuickBooks;
using SelteTia.Models.Quickbooks;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Quickbooks
{
    public class QBBill : QBBase
    {
        public QBIdentifier VendorRef { get; set; }
        public DateTime Date { get; set; }
        public string RefNo { get; set; }
        public double AmountDue { get; set; }
        public DateTime BillDue { get; set; }
        public string Memo { get; set; }
        public bool IsPaid { get; set; }
        public string CheckNo { get; set; }
        /// <summary>
        /// Expenses is not initialized, so it is null until assigned.
        /// </summary>
        public List<QBBillExpenseLine> Expenses { get; set; }
    }
}
