/*
 * Display row for a time and value entry: apart from the nullable start date and the IsSelected
 * flag, every field, amounts included, is held as text.
 */
using System;

namespace QBIntegrator.Models.Valravik.TimesAndValues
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
        public bool IsSelected { get; set; }
    }
}
