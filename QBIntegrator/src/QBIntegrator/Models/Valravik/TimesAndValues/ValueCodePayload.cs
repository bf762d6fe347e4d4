/*
 * Value code id with its title and description strings.
 */
using System;

namespace QBIntegrator.Models.Valravik.TimesAndValues
{
    public class ValueCodePayload
    {
        public Guid Id { get; set; }
        public string ValueCodeTitle { get; set; }
        public string ValueCodeDescription { get; set; }
    }
}
