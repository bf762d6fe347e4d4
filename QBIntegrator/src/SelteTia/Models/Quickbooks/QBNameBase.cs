/*
 * Name fields shared by customers and vendors, on top of the ListID from QBBase: display and
 * personal names, one ShippingAddress, contact strings, a ParentRef and an EditSequence. IsActive
 * has no initializer, so a record built without setting it reads as inactive.
 */
using QBIntegrator.ClientHelpers.QuickBooks;
using QBIntegrator.Extensions;

namespace SelteTia.Models.Quickbooks
{
    public class QBNameBase : QBBase
    {
       
        public string FullName { get; set; }

        /// <summary>
        /// If Case_Closed_on is 0 in needle it should be true.
        /// </summary>
        public bool IsActive { get; set; }
        public string CompanyName { get; set; }

        public string Salutation { get; set; }
        public string Suffix { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public QBAddress ShippingAddress { get; set; }
        public string Phone { get; set; }
        public string AltPhone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public QBIdentifier ParentRef { get; set; }
        public string EditSequence { get; set; }
        public string JobTitle { get; set; }
    }
}
