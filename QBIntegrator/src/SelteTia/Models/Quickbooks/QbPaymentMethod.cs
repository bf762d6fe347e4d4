/*
 * Payment method record with a ListID from QBBase, a name, a type held as a string, an active
 * flag, nullable timestamps and an EditSequence.
 */
using Interop.QBFC15;
using QBIntegrator.ClientHelpers.QuickBooks;
using System;
using Newtonsoft.Json;

namespace SelteTia.Models.Quickbooks
{
    public class QBPaymentMethod : QBBase
    {
        public string Name { get; set; }
        public string PaymentMethodType { get; set; }

        public bool IsActive { get; set; }

        public DateTime? TimeCreated { get; set; }
        public DateTime? TimeModified { get; set; }
        public string EditSequence { get; set; }





    }
}
