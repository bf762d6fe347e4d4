/*
 * Holds one settlement line: case, date, value code text, provider, party and bill-to names,
 * amount, memo and payment method. It matches ExpenseViewModel except that PaymentMethod replaces
 * CheckNo and Reference.
 */
using QBIntegrator.ClientHelpers.QuickBooks;
using System;

namespace QBIntegrator.Models.Integrator
{
    public class SettlementDepositsViewModel
    {
        public string SettlementLineId { get; set; }
        public CaseMinViewModel Case { get; set; }
        public DateTime Date { get; set; }
        public string ValueCode { get; set; }
        public NameMinViewModel Provider { get; set; }
        public PartyNameViewModel Party { get; set; }
        public NameMinViewModel BillTo { get; set; }
        public double Amount { get; set; }
        public string Memo { get; set; }
        public string PaymentMethod { get; set; }
    }
}
