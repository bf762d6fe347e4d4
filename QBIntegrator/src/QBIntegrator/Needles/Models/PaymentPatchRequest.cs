/*
 * Body for patching a payment: reference, amount, and optional payer and payee ids.
 */
using System;

namespace QBIntegrator.Needles.Models
{
    public class PaymentPatchRequest
    {
        public string Reference { get; set; }

        public decimal Amount { get; set; }

        public Guid? PaidBy { get; set; }

        public Guid? PaidTo { get; set; }
    }
}
