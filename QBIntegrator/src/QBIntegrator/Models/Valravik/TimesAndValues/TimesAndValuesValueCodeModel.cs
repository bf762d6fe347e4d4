/*
 * Value code summary with title, credit/debit direction, optional type and a filter type; only
 * Type is nullable.
 */
using QBIntegrator.Models.Enums;
using System;

namespace QBIntegrator.Models.Valravik.TimesAndValues
{
    public class TimesAndValuesValueCodeModel
    {
        public Guid Id { get; set; }
        public string Title { get; set; }
        public CreditDebit CreditDebit { get; set; }
        public ValueCodeType? Type { get; set; }
        public ValueCodeFilterType FilterType { get; set; }
    }
}
