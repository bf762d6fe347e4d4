/*
 * A batch of TimesAndValuesVM results with a continuation token; Results is not initialized and is
 * null until set.
 */
using System.Collections.Generic;

namespace QBIntegrator.Models.Valravik.TimesAndValues
{
    public class TimesAndValuesPayload
    {
        public List<TimesAndValuesVM> Results { get; set; }
        public string ContinuationToken { get; set; }
    }
}
