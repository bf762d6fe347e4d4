/*
 * Flattened display row built by ValueHelper, with amount, due, billable time, case number and
 * status already formatted as strings.
 */
using System;

namespace QBIntegrator.Needles
{
    public class TimesAndValuesView
    {
        public DateTime? StartDate { get; set; }
        public string CaseNumber { get; set; }
        public string ValueCode { get; set; }
        public string Party { get; set; }
        public string Provider { get; set; }
        public string BillTo { get; set; }
        public string Amount { get; set; }
        public string Due { get; set; }
        public string BillableTime { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// ValueHelper never sets this, so new rows start unselected.
        /// </summary>
        public bool IsSelected { get; set; }
    }
}
