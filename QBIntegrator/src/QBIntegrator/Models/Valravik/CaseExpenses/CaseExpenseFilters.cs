/*
 * Expense filter criteria; unlike SettlementDepositsFilters, Amount is text and there is a single
 * CustomerJob rather than a list. SortOrder is a free string, not the enum FiltersBase uses.
 */
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Valravik.CaseExpenses
{
    public class CaseExpenseFilters
    {
        public List<string> Vendors { get; set; }
        public string Customer { get; set; }
        public string CustomerJob { get; set; }
        public string Amount { get; set; }
        public string RefNo { get; set; }
        public string Memo { get; set; }
        public string CheckNo { get; set; }
        public DateTime? TxnDate { get; set; }
        public string SortBy { get; set; }
        public string SortOrder { get; set; }
    }
}
