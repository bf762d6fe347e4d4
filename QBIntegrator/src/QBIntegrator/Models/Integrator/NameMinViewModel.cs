/*
 * Holds a name's contact fields and two optional identity records, one carrying a Guid and one
 * carrying a list id and edit sequence; PartyNameViewModel extends it.
 */
using QBIntegrator.ClientHelpers.QuickBooks;
using System;

namespace QBIntegrator.Models.Integrator
{
    public class NameMinViewModel
    {
        /// <summary>
        /// FullName starts as an empty string, while the other fields start null.
        /// </summary>
        public string FullName { get; set; } = string.Empty;
        public string Address { get; set; }
        public string Phone { get; set; }
        public string FirstEmail { get; set; }
        public ValravikIdentity ValravikIdentity { get; set; }
        public QBIdentity QBIdentity { get; set; }
    }

    public class ValravikIdentity
    {
        public Guid Id { get; set; }
    }

    public class QBIdentity
    {
        public string ListID { get; set; }
        public string EditSequence { get; set; }
    }
}
