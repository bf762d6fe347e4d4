/*
 * Batch of TimesAndValuesVM records plus a continuation token; Results starts null.
 */
using System.Collections.Generic;

namespace QBIntegrator.Needles
{
    public class TimesAndValuesPayload
    {
        public List<TimesAndValuesVM> Results { get; set; }

        public string ContinuationToken { get; set; }
    }
}
