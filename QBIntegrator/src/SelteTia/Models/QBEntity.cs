/*
 * Pairs a QBCustomer with an ACVendor; either reference may be null.
 */
namespace SelteTia.Models
{
    public class QBEntity
    {
        public QBCustomer QBCustomer { get; set; }
        public ACVendor ACVendor { get; set; }
    }
}
