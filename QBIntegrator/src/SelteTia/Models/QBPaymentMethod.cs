/*
 * Holds a QuickBooks payment method's name, type and active flag with its EditSequence and
 * nullable timestamps, plus ListID from QBBase.
 */
using System;

namespace SelteTia.Models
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
