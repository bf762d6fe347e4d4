/*
 * Generic page of results with a total page count; the constructor makes Results an empty list, so
 * adding needs no null check.
 */
using System.Collections.Generic;

namespace QBIntegrator.Models.Valravik
{
    public class PageResponseModel<T>
    {
        public PageResponseModel()
        {
            Results = new List<T>();
        }

        public List<T> Results { get; set; }
        public int TotalPages { get; set; }
    }
}
