/*
 * One payment against a value, tied to it by ValueId, with payer and payee references, an optional
 * method and status, an amount and a CreditDebit marker.
 */
using System;
using QBIntegrator.Models.Enums;
using QBIntegrator.Needles;

namespace QBIntegrator.Models.Valravik.TimesAndValues
{
    public class ValuePayment
    {
        public Guid Id { get; set; }

        public DateTime? DatePaid { get; set; }

        public string Reference { get; set; }

        public PaidByResponse PaidBy { get; set; }

        public PaidToResponse PaidTo { get; set; }

        /// <summary>
        /// Nullable here, while PaymentResponse.DtfValueItemId is a plain Guid that defaults to
        /// Guid.Empty.
        /// </summary>
        public Guid? DtfValueItemId { get; set; }

        public ValuePaymentMethod? PaymentMethod { get; set; }

        public ValuePaymentStatus? PaymentStatus { get; set; }

        public CreditDebit CreditDebit { get; set; }

        public decimal Amount { get; set; }

        public ValueTransactionType TransactionType { get; set; }

        public Guid ValueId { get; set; }
    }
}
