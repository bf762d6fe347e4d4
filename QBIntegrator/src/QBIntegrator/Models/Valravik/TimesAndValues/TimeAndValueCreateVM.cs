/*
 * Creation payload for a time and value entry in which every field is optional: ids, amounts and
 * dates are nullable and the strings default to null, so a caller fills only what it needs.
 */
using System;

namespace QBIntegrator.Models.Valravik.TimesAndValues
{
    public class TimeAndValueCreateVM
    {
        public Guid? ValueCodeId { get; set; }
        public Guid? ProviderId { get; set; }
        public string Memo { get; set; }
        public decimal? TotalAmount { get; set; }
        public decimal? Due { get; set; }
        public Guid? StaffId { get; set; }
        public DateTime? StartServiceDate { get; set; }
        public DateTime? StopServiceDate { get; set; }
        public string Reference { get; set; }
        public Guid? PartyId { get; set; }
        public Guid? BillToId { get; set; }
        public Guid? CaseId { get; set; }
    }
}
