/*
 * Contract for exporting accounts, passed in as a single MdlExportAccountRq request object.
 */
using QBIntegrator.Models.Valravik.Accounts;

namespace QBIntegrator.Models.Interfaces.Helpers
{
    public interface IAccountHelper
    {
        void ExportAccounts(MdlExportAccountRq lstAccounts);
    }
}
