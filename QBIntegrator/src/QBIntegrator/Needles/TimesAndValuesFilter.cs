/*
 * Query criteria for times-and-values lookups, covering case, provider, staff, codes, approval
 * status, several date ranges, ordering and a continuation token.
 */
using System;
using System.Collections.Generic;

namespace QBIntegrator.Needles
{
    public class TimesAndValuesFilter
    {
        /// <summary>
        /// Type and SortOrder are public fields while the rest are properties; SortOrder defaults
        /// to descending.
        /// </summary>
        public TimesAndValuesType Type;

        public SortOrder SortOrder = SortOrder.Desc;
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
        /// <summary>
        /// ValueHelper sets this to Approved and NA and sets HasAmountDue to true, leaving all
        /// other members at their defaults.
        /// </summary>
        public List<ApprovalStatus> ApprovalStatuses { get; set; }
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

        public bool? HasAmountDue { get; set; }

        /// <summary>
        /// A string token, like the ones returned with results in TimesAndValuesPayload and
        /// ListContinuationTokenModel.
        /// </summary>
        public string ContinuationToken { get; set; }
    }
}
