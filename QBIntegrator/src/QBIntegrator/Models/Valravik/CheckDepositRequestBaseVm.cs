/*
 * Check or deposit request keyed by the inherited Guid Id. Compared with CheckDepositViewModel,
 * Amount is a decimal, the accounts are plain strings, the value code is only an id, and
 * DateExported is nullable.
 */
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Valravik.Case;
using QBIntegrator.Models.Valravik.Names;
using QBIntegrator.Models.Valravik.Staff;
using System;

namespace QBIntegrator.Models.Valravik
{
    public class CheckDepositRequestBaseVm : IdBaseModel
    {
        public decimal Amount { get; set; }
        public string Memo { get; set; }
        public PartyNameMinVm Party { get; set; }
        public DateTime RequestedDate { get; set; }
        public Guid ValueCodeId { get; set; }
        public Guid? ValueItemId { get; set; }
        public Guid? ValuePaymentId { get; set; }
        public CaseMinVm Case { get; set; }
        public StaffBasic StaffRequested { get; set; }
        public QBCompanyMinVm Company { get; set; }
        public DateTime? DateExported { get; set; }
        /// <summary>
        /// Status is nullable, so an unset status stays null instead of taking the enum's first
        /// member.
        /// </summary>
        public CheckAndDepositStatus? Status { get; set; }
        public string CreditAccount { get; set; }
        public string DebitAccount { get; set; }
        public ExtLinkProgramType AccountingIntegrationType { get; set; }
    }
}
