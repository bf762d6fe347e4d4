/*
 * Generic result batch: the constructor makes Results an empty list, and a continuation token
 * string travels beside it.
 */
using System.Collections.Generic;

namespace QBIntegrator.Models.Valravik
{
    public class ListContinuationTokenModel<T>
    {
        public ListContinuationTokenModel()
        {
            Results = new List<T>();
        }

        public List<T> Results { get; set; }
        public string ContinuationToken { get; set; }
    }
}
