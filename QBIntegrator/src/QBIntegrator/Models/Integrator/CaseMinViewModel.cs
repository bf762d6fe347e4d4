/*
 * Minimal case record: a Guid id plus the case number and two alternate numbers, all strings.
 */
using System;

namespace QBIntegrator.Models.Integrator
{
    public class CaseMinViewModel
    {
        public Guid Id { get; set; }
        public string CaseNumber { get; set; }
        public string AlternateCaseNumber1 { get; set; }
        public string AlternateCaseNumber2 { get; set; }
    }
}
