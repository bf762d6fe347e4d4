/*
 * Declares one read that returns the company's QBCompany record.
 */
using SelteTia.Models;

namespace SelteTia.AccountingClient
{
    public interface ICompanyRepository
    {
        QBCompany GetCompanyInfo();
    }
}
