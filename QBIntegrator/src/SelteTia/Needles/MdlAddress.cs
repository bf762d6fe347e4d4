/*
 * Address record with two address lines rather than the five of QBAddress, plus county, a Default
 * flag, and preformatted zip and display strings. Its property names differ from QBAddress
 * (Address1 versus Addr1, Zipcode versus PostalCode), so the two cannot be copied by name.
 */
namespace SelteTia.Needles
{
    public class MdlAddress
    {

        public string Id { get; set; }

        public string Company { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string AddressType { get; set; }

        public string City { get; set; }
        public string Country { get; set; }

        public string County { get; set; }
        public bool Default { get; set; }
        public string State { get; set; }
        public string Zipcode { get; set; }

        public string ZipCodeFormatted { get; set; }

        public string FullAddressDisplay { get; set; }
        public string Salutation { get; set; }
    }
}
