/*
 * Holds one QuickBooks account's name, type, number, status and timestamps on top of the
 * QBIdentifier base; TimeCreated and TimeModified stay null until set.
 */
using System;

namespace SelteTia.Models
{
    public class QBAccount : QuickBooks.QBIdentifier
    {
        public string Name { get; set; }
        public string AccountType { get; set; }
        public bool IsActive { get; set; }
        public DateTime? TimeCreated { get; set; }
        public DateTime? TimeModified { get; set; }
        public string EditSequence { get; set; }
        public string SpecialAccountType { get; set; }
        public string AccountNumber { get; set; }
        public string Desc { get; set; }

    }
}
