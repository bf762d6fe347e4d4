using System;

namespace QBIntegrator.Models.Valravik.Case
{
    /// <summary>
    /// Case reference with its number and alternate numbers.
    /// </summary>
    public class CaseMinVm : IdBaseModel
    {
        public long CaseNumber { get; set; }
        public string AlternateCaseNumber1 { get; set; }
        public string AlternateCaseNumber2 { get; set; }
    }
}
