/*
 * Generic page of results together with the total page count, filled by ValueHelper.
 */
using System.Collections.Generic;

namespace QBIntegrator.Models
{
    public class PageResponseModel<T>
    {
        public PageResponseModel()
        {
            // Starts empty so an early return still yields a non-null list.
            Results = new List<T>();
        }

        public List<T> Results { get; set; }
        public int TotalPages { get; set; }
    }
}
