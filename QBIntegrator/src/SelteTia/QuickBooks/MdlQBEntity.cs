/*
 * Plain record for one QuickBooks name-list entry, a customer, vendor, employee or other name. It
 * holds identity, edit sequence, contact, address and tax fields as settable properties and has no
 * behavior. QBAccounts.SearchAccount also fills it for accounts.
 */
using SelteTia.Needles;

namespace SelteTia.QuickBooks
{
    /// <summary>
    /// QuickBooks Entity 
    /// It can be Customers, Vendors, Employee or Other Name
    /// </summary>
    public class MdlQBEntity
    {
        public string ListID { get; set; }
        /// <summary>
        /// QBAccounts.SearchAccount sets this to "Account", a value outside the four listed.
        /// </summary>
        public string EntityType { get; set; } // Customer, Vendor, Employee, OtherName
        public string EditSequence { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string ParentName { get; set; }
        public bool IsActive { get; set; }
        public bool IsPerson { get; set; }
        /// <summary>
        /// For records built by QBAccounts.SearchAccount this holds the account type, such as
        /// "Bank", not a company name.
        /// </summary>
        public string CompanyName { get; set; }
        public string Contact { get; set; }
        public string Prefix { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Addr1 { get; set; }
        public string Addr2 { get; set; }
        public string Addr3 { get; set; }
        public string Addr4 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string AltPhone { get; set; }
        public string Fax { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string NameOnCheck { get; set; }
        public string FIN { get; set; }
    }
}
