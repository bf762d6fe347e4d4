/*
 * Flattens a deposit into text fields for one list row and keeps the full payload it came from. It
 * also tracks whether the row is selected, whether the deposit was posted, and the post response.
 */
using System;

namespace SelteTia.Needles
{
    public class MdlDepositView
    {
        public string? Id { get; set; }
        public string? CompanyId { get; set; }
        public string? CreditAccount { get; set; }
        public string? Payor { get; set; }
        public string? CaseNumber { get; set; }
        public string? CaseId { get; set; }
        public string? ValueCode { get; set; }
        public string? Memo { get; set; }
        public string? DebitAccount { get; set; }
        public string? CheckNo { get; set; }
        public double Amount { get; set; }
        public string? Party { get; set; }
        public string? PostResponse { get; set; }
        /// <summary>
        /// IsSelected and IsPosted start as false until they are set.
        /// </summary>
        public bool IsSelected { get; set; }
        public bool IsPosted { get; set; }
        public string? StaffCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public MdlDepositPayload? DepositPayload { get; set; }
    }
}
