/*
 * Generic batch of results with a continuation token for the next batch; Results starts empty,
 * never null.
 */
using System.Collections.Generic;

namespace QBIntegrator.Needles.Models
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
