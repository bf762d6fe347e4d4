/*
 * Contract for creating, updating and finding QuickBooks checks. FindChecks takes an optional list
 * id and an optional modification date as filters.
 */
using SelteTia.Models.Quickbooks;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.Repositories
{
    public interface ICheckRepository
    {
        QBCheck CreateCheck(QBCheck checkToCreate);
        QBCheck UpdateCheck(QBCheck checkToUpdate);
        List<QBCheck> FindChecks(string listID = "", DateTime? modifiedDate = null);
    }
}
