/*
 * Describes a requested deposit: amount, check number, credit and debit accounts, memo, party and
 * payor, the staff member who requested it, and the value code, item and payment it belongs to.
 */
using System;
using QBIntegrator.Needles;

namespace SelteTia.Needles
{
    public class MdlDepositRequest
    {
        public string?  Id  { get; set; }
        public double  Amount  { get; set; }
        public string?  CheckNumber  { get; set; }
        public string? CreditAccount { get; set; }
        public string? CreditAccountType { get; set; }
        public string? DebitAccount { get; set; }
        public string? Memo { get; set; }
        public MdlTransactionParty? Party { get; set; }
        public MdlTransactionNames?  Payor { get; set; }
        public DateTime?  RequestedDate { get; set; }
        public StaffPerson?  StaffRequested { get; set; }
        public ValueCode?  ValueCode { get; set; }
        public ValueItem?  ValueItem { get; set; }        
        public PaymentResponse?  ValuePayment { get; set; }        
        /// <summary>
        /// Keeps the payor's full name as text alongside the structured Payor object.
        /// </summary>
        public string?  QBPayorFullName { get; set; }
        public string? CaseNumber { get; set; }
    }   
}
