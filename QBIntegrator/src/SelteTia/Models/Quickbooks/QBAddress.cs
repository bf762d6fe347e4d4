/*
 * Address with five free-form lines plus city, state, postal code and country; checks, companies,
 * customers and vendors all reuse it.
 */
namespace SelteTia.Models.Quickbooks
{
    public class QBAddress
    {
        public string Addr1 { get; set; }

      public string  Addr2 { get; set; }

    public string Addr3 { get; set; }

    public string Addr4 { get; set; }
    public string Addr5 { get; set; }
    public string City { get; set; }
    public string State { get; set; }

    public string PostalCode { get; set; }
    public string Country { get; set; }
    }
}
