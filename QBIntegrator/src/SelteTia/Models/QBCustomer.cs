/*
 * Extends QBNameBase with a customer's billing address, EditSequence, case number and a parent
 * reference.
 */
namespace SelteTia.Models
{
    public class QBCustomer : QBNameBase
    {
        public QBAddress BillingAddress { get; set; }
        public string EditSequence { get; set; }

        public string CaseNumber { get; set; }
        public QuickBooks.QBIdentifier ParentRef { get; set; }
    }
}
