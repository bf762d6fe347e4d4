/*
 * Declares the creation, update and search of QBCheck records.
 */
using SelteTia.Models;
using System;
using System.Collections.Generic;

namespace SelteTia.AccountingClient
{
    public interface ICheckRepository
    {
        QBCheck CreateCheck(QBCheck checkToCreate);
        QBCheck UpdateCheck(QBCheck checkToUpdate);
        /// <summary>
        /// CheckHelper calls this with an empty listID and the start of its sync window.
        /// </summary>
        List<QBCheck> FindChecks(string listID = "", DateTime? modifiedDate = null);
    }
}
