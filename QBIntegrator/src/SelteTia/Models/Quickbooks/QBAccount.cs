/*
 * Account record built as a flat set of settable properties on top of QBIdentifier; the timestamps
 * are nullable, so an unknown time stays null rather than a default date.
 */
using System;
using QBIntegrator.ClientHelpers.QuickBooks;

namespace SelteTia.Models.Quickbooks
{
    public class QBAccount : QBIdentifier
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
