/*
 * Extends QBNameBase with a vendor's job title, tax registration number and address.
 */
namespace SelteTia.Models
{
    public class QBVendor : QBNameBase
    {
        public string JobTitle { get; set; }
        public string TaxRegistrationNumber { get; set; }
        public QBAddress VendorAddress { get; set; }

    }
}
