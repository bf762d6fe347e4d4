/*
 * Value code record with title, nullable type, credit/debit direction and two flags; an unset Type
 * stays null, while CreditDebit always holds an enum value.
 */
using QBIntegrator.Models.Enums;
using System;

namespace QBIntegrator.Models.Integrator
{
    public class ValueCodeModel
    {
        public Guid Id { get; set; }
        public string Title { get; set; }
        public ValueCodeType? Type { get; set; }
        public bool IsDTF { get; set; }
        public CreditDebit CreditDebit { get; set; }
        public bool Active { get; set; }
    }
}
