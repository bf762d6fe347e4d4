/*
 * Filter criteria shared by CheckFilter and DepositFilter; Amount is kept as text, and SortOrder
 * is nullable, so an unset order stays null rather than taking the enum's first member.
 */
using QBIntegrator.Models.Enums;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Integrator
{
    public class FiltersBase
    {
        public Guid CaseId { get; set; }
        public string CompanyName { get; set; }
        public List<Guid> StaffIds { get; set; }
        public List<Guid> ValueCodeIds { get; set; }
        public string Party { get; set; }
        public string Amount { get; set; }
        public string Memo { get; set; }
        public string SortBy { get; set; }
        public SortOrder? SortOrder { get; set; }
    }
}
