/*
 * Contract that finds QuickBooks entities by id and returns them as a list of QBEntity.
 */
using SelteTia.Models.Quickbooks;

namespace QBIntegrator.Models.Interfaces.Repositories
{
    public interface IEntityRepository
    {
        System.Collections.Generic.List<QBEntity> FindEntityByID(string entityId);
    }
}
