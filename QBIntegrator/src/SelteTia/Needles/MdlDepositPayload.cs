/*
 * Wraps one queued deposit request with its company, staff member, debit account code and type,
 * comments, and the times it was queued and exported.
 */
using SelteTia.Models;
using System;
using System.Net.Http.Headers;

namespace SelteTia.Needles
{
    public class MdlDepositPayload
    {
        public string? Id { get; set; }
        public StaffPerson? StaffPerson { get; set; }
        public string? CompanyId { get; set; }
        public MdlDepositRequest? DepositRequest { get; set; }
        public string? DebitAccountCode { get; set; }
        public string? Comments { get; set; }
        public DateTime? DateExported { get; set; }
        public DateTime? DateQueued { get; set; }
        public string? DebitAccountType { get; set; }
    }
}
