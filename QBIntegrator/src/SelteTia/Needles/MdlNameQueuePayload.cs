/*
 * Queues one name record for a company, with its party details, the case it belongs to, its
 * external link, and who created and last modified it and when.
 */
using System;
using System.Collections.Generic;

namespace SelteTia.Needles
{
    public class MdlNameQueuePayload
    {
        public string? Id { get; set; }
        public string? CompanyId { get; set; }
        public MdlParty? NameBasicWithProvider { get; set; }
        public MdlCaseBasic? CaseBasic { get; set; }
        public MdlNameExternalLink? NameExternalLink { get; set; }
        public Dictionary<string, object>? StaffCreated { get; set; }
        public DateTime DateCreatedUtc { get; set; }
        public Dictionary<string, object>? StaffModified { get; set; }
        public DateTime? DateModifiedUtc { get; set; }
    }
}
