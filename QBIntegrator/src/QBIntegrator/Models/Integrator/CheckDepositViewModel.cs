/*
 * Shared shape for a check or deposit row, extended by CheckViewModel (adds Payee) and
 * DepositViewModel (adds Payor and CheckNo). It joins amount, memo and date with linked party,
 * case, staff, value code and two accounts, plus row flags.
 */
using QBIntegrator.ClientHelpers.QuickBooks;
using QBIntegrator.Models.Enums;
using System;


namespace QBIntegrator.Models.Integrator
{
    public class CheckDepositViewModel
    {
        public Guid Id { get; set; }
        /// <summary>
        /// Amount is a double here, whereas CheckDepositRequestBaseVm holds a decimal, so any copy
        /// between them converts.
        /// </summary>
        public double Amount { get; set; }
        public string Memo { get; set; }
        public PartyNameViewModel Party { get; set; }
        public DateTime RequestedDate { get; set; }
        public Guid? ValueItemId { get; set; }
        public Guid? ValuePaymentId { get; set; }
        public CaseMinViewModel Case { get; set; }
        public StaffBasicViewModel StaffRequested { get; set; }
        public ValueCodeModel ValueCode { get; set; }
        public string CompanyName { get; set; }
        public string Status { get; set; }
        public AccountViewModel CreditAccount { get; set; }
        public AccountViewModel DebitAccount { get; set; }
        public ExtLinkProgramType AccountingIntegrationType { get; set; }
        public string PostResponse { get; set; }
        /// <summary>
        /// These flags have no logic here and start false.
        /// </summary>
        public bool IsSelected { get; set; }
        public bool IsPosted { get; set; }
    }
}
