/*
 * Name search result card with a display name, default phone and online account, first, middle and
 * last names, and alias fields; Id and ResultType are inherited.
 */
using SelteTia.Needles;

namespace QBIntegrator.Models.Valravik.Search
{
    public class NameItemSearchBaseModel : SearchCardResponse
    {
        public string Name { get; set; }
        public MdlPhone DefaultPhoneNumber { get; set; }
        public string DefaultOnlineAccount { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string AKAFirstName { get; set; }
        public string AKALastName { get; set; }
        public string AKACompanyName { get; set; }
    }
}
