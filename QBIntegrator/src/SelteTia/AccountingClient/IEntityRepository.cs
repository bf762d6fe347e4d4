/*
 * Declares one lookup that returns a list of QBEntity for an entity id.
 */
using SelteTia.Models;
using System.Collections.Generic;

namespace SelteTia.AccountingClient
{
    public interface IEntityRepository
    {
        List<QBEntity> FindEntityByID(string entityId);
    }
}
