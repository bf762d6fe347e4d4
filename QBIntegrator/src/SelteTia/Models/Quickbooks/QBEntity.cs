/*
 * Pairs one customer and one vendor record; either may be null.
 */
using SelteTia.Models;

namespace SelteTia.Models.Quickbooks
{
    public class QBEntity
    {
        public QBCustomer QBCustomer { get; set; }

        public QBVendor ACVendor { get; set; }
    }
}
