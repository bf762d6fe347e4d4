/*
 * Holds the criteria for filtering and sorting a queue listing: company, staff, case, value code,
 * payee, party, amount and memo, all as text, plus a sort key and direction.
 */
using System.Web.UI.WebControls;

namespace SelteTia.Needles
{
    public class MdlQueueFilter
    {
        public string? CompanyId { get; set; }
        public string? StaffName { get; set; }
        public string? CaseNumber { get; set; }
        public string? ValueCode { get; set; }
        public string? Payee { get; set; }
        public string? Party { get; set; }
        public string? Amount { get; set; }
        public string? Memo { get; set; }
        public string? SortBy { get; set; }
        public bool IsAscendingOrder { get; set; }
    }
}
