/*
 * Vendor record that adds a tax registration number and its own VendorAddress to the fields of
 * QBNameBase.
 */
using Interop.QBFC15;
using QBIntegrator.ClientHelpers.QuickBooks;
using QBIntegrator.Extensions;
using SelteTia.Needles;
using Newtonsoft.Json;

namespace SelteTia.Models.Quickbooks
{
    public class QBVendor : QBNameBase
    {

        public string TaxRegistrationNumber { get; set; }
        public QBAddress VendorAddress { get; set; }
    }
}
