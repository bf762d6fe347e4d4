/*
 * Payment update payload. Amount, CreditDebit and TransactionType always carry a value, while
 * PaidBy, PaidTo, PaymentMethod, GenerateDtf and DatePaid are nullable and stay null when unset.
 */
using QBIntegrator.Models.Enums;
using System;

namespace QBIntegrator.Models.Valravik.TimesAndValues
{
    public class PaymentPatchRequest
    {
        public string Reference { get; set; }
        public decimal Amount { get; set; }
        public Guid? PaidBy { get; set; }
        public Guid? PaidTo { get; set; }
        public CreditDebit CreditDebit { get; set; }
        public ValueTransactionType TransactionType { get; set; }
        public ValuePaymentMethod? PaymentMethod { get; set; }
        public string Method { get; set; }
        public bool? GenerateDtf { get; set; }
        public DateTime? DatePaid { get; set; }
    }
}
