/*
 * Holds one expense line with its case, date, amount and text fields, and three name records:
 * provider, party and bill-to.
 */
using QBIntegrator.ClientHelpers.QuickBooks;
using System;

namespace QBIntegrator.Models.Integrator
{
    public class ExpenseViewModel
    {
        public string ExpenseLineId { get; set; }
        public CaseMinViewModel Case { get; set; }
        public DateTime Date { get; set; }
        public NameMinViewModel Provider { get; set; }
        public PartyNameViewModel Party { get; set; }
        public NameMinViewModel BillTo { get; set; }
        public double Amount { get; set; }
        public string Memo { get; set; }
        public string CheckNo { get; set; }
        public string Reference { get; set; }
        /// <summary>
        /// ValueCode is plain text here, unlike the ValueCodeModel object on CheckDepositViewModel.
        /// </summary>
        public string ValueCode { get; set; }
    }
}
