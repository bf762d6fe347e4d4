/*
 * Filter criteria for times and values queries. Almost every criterion is nullable or a list, so
 * an unset one stays null, and ContinuationToken carries a token string alongside the filters.
 */
using QBIntegrator.Models.Enums;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Valravik.TimesAndValues
{
    public class TimesAndValuesFilter
    {
        public Guid? CaseId { get; set; }
        public Guid? ProviderId { get; set; }
        public bool? Lien { get; set; }
        public Guid? CategoryId { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public List<Guid> StaffIds { get; set; }
        public List<Guid> ValueCodeIds { get; set; }
        public Guid? PartyId { get; set; }
        public ValueCodeFilterType? ValueCodeFilterType { get; set; }
        public ValueCodeType? ValueCodeType { get; set; }
        public List<ApprovalStatus> ApprovalStatuses { get; set; }
        /// <summary>
        /// Type is a public field, not a property, and is not nullable, so it always holds a value,
        /// starting at the enum's default member.
        /// </summary>
        public TimesAndValuesType Type;
        public List<Guid> TaskCodeIds { get; set; }
        public List<Guid> UTBMSActivityCodeIds { get; set; }
        public bool? IsCaseClosed { get; set; }
        public bool? IsBillable { get; set; }
        public DateTime? BillDateFrom { get; set; }
        public DateTime? BillDateTo { get; set; }
        public DateTime? ServiceDateFrom { get; set; }
        public DateTime? ServiceDateTo { get; set; }
        public List<Guid> CasePrimaryStaffIds { get; set; }
        public OrderTimesAndValuesBy? OrderBy { get; set; }
        /// <summary>
        /// Also a field, initialized to Desc, so descending order applies unless the caller changes
        /// it; unlike FiltersBase.SortOrder it cannot be null.
        /// </summary>
        public SortOrder SortOrder = SortOrder.Desc;
        public bool? HasAmountDue { get; set; }
        public string ContinuationToken { get; set; }

    }
}
