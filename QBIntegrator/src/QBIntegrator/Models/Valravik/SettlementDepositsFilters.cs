/*
 * Settlement deposit filter criteria; Amount is a non-nullable double, so an unset amount reads as
 * 0, and CustomerJobs is a list. SortBy and SortOrder are free strings.
 */
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Valravik
{
    public class SettlementDepositsFilters
    {
        public List<string> Vendors { get; set; }
        public string Customer { get; set; }
        public List<string> CustomerJobs { get; set; }
        public double Amount { get; set; }
        public string Memo { get; set; }
        public DateTime? TxnDate { get; set; }
        public string SortBy { get; set; }
        public string SortOrder { get; set; }
    }
}
