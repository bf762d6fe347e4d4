/*
 * Contract that reads the QuickBooks company information as a single QBCompany.
 */
using SelteTia.Models.Quickbooks;

namespace QBIntegrator.Models.Interfaces.Repositories
{
    public interface ICompanyRepository
    {
        QBCompany GetCompanyInfo();
    }
}
