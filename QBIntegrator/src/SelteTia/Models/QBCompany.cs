/*
 * Carries a company's names, contact details, type and a QBAddress, which stays null unless set.
 */
namespace SelteTia.Models
{
    public class QBCompany
    {
        public string CompanyName { get; set; }
        public string LegalCompanyName { get; set; }

        public QBAddress Address { get; set; }

        public string Phone { get; set; }
        public string Email { get; set; }
        public string CompanyType { get; set; }
    }
}
