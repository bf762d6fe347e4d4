/*
 * Declares older check operations that are built on the SelteTia.Needles and QuickBooks models.
 */
using SelteTia.Needles;
using SelteTia.QuickBooks;
using System.ComponentModel;

namespace SelteTia.AccountingClient
{
    /// <summary>
    /// The Obsolete message makes each use raise a warning that directs new work to
    /// ICheckRepository.
    /// </summary>
    [System.Obsolete("Add or update functionality to the ICheckRepository")]
    public interface ILegacyCheckRepository
    {
        MdlQBEntity GetCheckById(string Id);
        int QBCheckQuery(string strLastRun);
        /// <summary>
        /// Takes a BackgroundWorker and an index alongside the payload, the expense lines and the
        /// QuickBooks transaction id.
        /// </summary>
        System.Collections.Generic.List<MdlValueExternalLink> QBAddUpdateCheck(MdlCheckPayload check, System.Collections.Generic.List<MdlQBExpenseLines> expenseLines, string qbTxnId, BackgroundWorker bgWorker, int index);
        void GetDeletedChecks(string strLastRun);
    }
}
