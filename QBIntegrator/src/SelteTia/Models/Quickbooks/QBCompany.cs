/*
 * Company profile with display and legal names, one QBAddress, phone, email and company type; all
 * are plain properties and Address starts null.
 */
using Interop.QBFC15;
using QBIntegrator.Extensions;

namespace SelteTia.Models.Quickbooks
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
