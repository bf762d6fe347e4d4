/*
 * Case search result card that takes Id and ResultType from SearchCardResponse. CaseNumber is an
 * int here, while the alternate numbers are strings, and both dates are nullable.
 */
using System;

namespace QBIntegrator.Models.Valravik.Search
{
    public class CaseItemSearchBaseModel : SearchCardResponse
    {
        public string FirstPartyName { get; set; }
        public int CaseNumber { get; set; }
        public string CaseName { get; set; }
        public string AlternateCaseNumber1 { get; set; }
        public string AlternateCaseNumber2 { get; set; }
        public DateTime? DateOfIncident { get; set; }
        public DateTime? Lim { get; set; }
        public string Status { get; set; }
        public bool Dormant { get; set; }
        public bool InLitigation { get; set; }
    }
}
