/*
 * Carries a batch of QBBill records together with an iterator id and a max count.
 */
using System.Collections.Generic;

namespace QBIntegrator.Models.Quickbooks
{
    public class QBBillResponse
    {
        public List<QBBill> QBBills { get; set; }
        public string IteratorId { get; set; }
        public int MaxCount { get; set; }
    }
}
