/*
 * Pulls check changes from QuickBooks into the value payments linked to them.
 * SyncChecksFromQBToValravik takes its window start from the stored last sync time. It first
 * handles checks deleted in that window, then checks modified since its start, and finally stores
 * the new start time. Both passes find payments through external links keyed by QuickBooks
 * transaction ids, update each payment, and then delete the linked value items in one batch.
 */
using QBIntegrator.Configuration;
using QBIntegrator.Needles.Interfaces;
using QBIntegrator.Needles.Models;
using SelteTia.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelteTia.Buisness
{
    public class CheckHelper : ICheckHelper
    {
        private readonly IJsonFileSettings _appSettings;
        private readonly ICheckRepository _qbCheckRepository;
        private readonly IValuePaymentHelper _valuePaymentHelper;
        private readonly ITransactionRepository _transactionRepository;

        public CheckHelper(ICheckRepository qbCheckRepository, IJsonFileSettings appSettings, IValuePaymentHelper valuePaymentHelper, ITransactionRepository transactionRepository)
        {
            _qbCheckRepository = qbCheckRepository;
            _appSettings = appSettings;
            _valuePaymentHelper = valuePaymentHelper;
            _transactionRepository = transactionRepository;
        }

        /// <summary>
        /// A stored value of DateTime.MinValue counts as never synced. For example, a first run at
        /// noon looks back to noon seven days earlier.
        /// </summary>
        public void SyncChecksFromQBToValravik()
        {
            var lastCheckDate = _appSettings.GetLastCheckSync();
            // No DateTime is below MinValue, so this test is true only when the value equals
            // MinValue.
            if (lastCheckDate <= DateTime.MinValue)
            {
                lastCheckDate = DateTime.Now.AddDays(-7);
            }

            var syncStart = DateTime.Now;
            // Get Deleted Checks
            SyncDeletedChecks(lastCheckDate, syncStart);
            // Get checks from QB
            SyncChecks(lastCheckDate);

            // The new sync time is taken before both passes have run, so a change made during the
            // run falls inside the next window. Failures inside the passes are only logged and do
            // not stop this step.
            lastCheckDate = syncStart;
            _appSettings.SetLastCheckSync(lastCheckDate);
            if (Common.Settings != null)
            {
                Common.Settings.LastCheckSync = lastCheckDate;
            }
        }

        /// <summary>
        /// Reads the checks modified since lastCheckDate, then loads their links and their payments
        /// with one call each.
        /// </summary>
        private void SyncChecks(DateTime lastCheckDate)
        {
            var checks = _qbCheckRepository.FindChecks("", lastCheckDate);

            if (checks != null && checks.Any())
            {
                // Links are fetched by each check's TransactionId but matched below by each
                // expense line's TxnLineId; an expense line with no matching link is skipped.
                var txnIds = checks.Select(x => x.TransactionId).ToList();
                var valuePaymentExtLinks = _valuePaymentHelper.GetValuePaymentExtLinks(txnIds);
                var valuePaymentIds = valuePaymentExtLinks.Select(x => x.ValuePaymentId).ToList();
                var valuePayments = _valuePaymentHelper.GetValuePaymentsByIds(valuePaymentIds);

                var valuesToDelete = new List<Guid>();
                // Each check runs inside its own try. An exception is logged and the loop moves to
                // the next check; lines already saved for that check stay saved, and value item
                // ids queued before the exception are still deleted at the end.
                foreach (var check in checks)
                {
                    try
                    {
                        foreach (var expenseLine in check.ExpenseLines)
                        {
                            {
                                var valuePaymentLink = valuePaymentExtLinks.Find(x => x.TxnLineId == expenseLine.TransactionLineId);
                                if (valuePaymentLink != null)
                                {
                                    var valuePayment = valuePayments.Find(x => x.Id == valuePaymentLink.ValuePaymentId);
                                    valuePayment.Amount = (decimal)expenseLine.Value;
                                    valuePayment.Reference = check.RefNumber;

                                    // A zero amount marks a voided line. Reference was just set to
                                    // the check's RefNumber, so "1042" becomes "1042 VOID" and a
                                    // null becomes "VOID". The payer and payee are cleared, and
                                    // the linked value item is queued for deletion.
                                    if (expenseLine.Value == 0)
                                    {
                                        var reference = valuePayment.Reference == null ? "VOID" : valuePayment.Reference + " VOID";

                                        valuePayment.PaidTo = null;
                                        valuePayment.PaidBy = null;
                                        valuePayment.Reference = reference;

                                        if (valuePayment.DtfValueItemId.HasValue)
                                        {
                                            valuesToDelete.Add(valuePayment.DtfValueItemId.Value);
                                        }
                                    }

                                    _valuePaymentHelper.UpdateValuePayment(valuePayment);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.Log.Error(ex.Message, ex);
                    }
                }

                // Deletion waits until every check has been handled, so all the items go in one
                // call.
                DeleteDtfValueItems(valuesToDelete);
            }
        }

        /// <summary>
        /// Handles only deletions of type check that fall between from and to; a null result leaves
        /// nothing to do.
        /// </summary>
        private void SyncDeletedChecks(DateTime from, DateTime to)
        {
            var deletedTxns = _transactionRepository.GetQBDeletedTxns(from, to);
            if (deletedTxns == null)
            {
                return;
            }

            foreach (var item in deletedTxns.Where(x => x.TxnType == Interop.QBFC15.ENTxnDelType.tdtCheck).ToList())
            {
                try
                {
                    // Each deleted check gets its own try, so one failure is logged and the
                    // remaining checks still run.
                    DeleteCheck(item.TxnId);
                }
                catch (Exception ex)
                {
                    Common.Log.Error(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Receives the deleted transaction's TxnId and zeroes every linked payment. For example,
        /// the reference "1042" becomes "1042 DELETED" and a null becomes "DELETED".
        /// </summary>
        private void DeleteCheck(string checkNumber)
        {
            var valuePaymentExtLinks = _valuePaymentHelper.GetValuePaymentExtLinks(new List<string> { checkNumber });
            var valuePaymentIds = valuePaymentExtLinks.Select(x => x.ValuePaymentId).ToList();
            var valuePayments = _valuePaymentHelper.GetValuePaymentsByIds(valuePaymentIds);

            var valuesToDelete = new List<Guid>();
            // This loop has no try of its own. An exception stops it, leaves the earlier payments
            // updated, skips the batch delete below and is logged by SyncDeletedChecks.
            foreach (var valuePaymentLink in valuePaymentExtLinks)
            {
                var valuePayment = valuePayments.Find(x => x.Id == valuePaymentLink.ValuePaymentId);
                var reference = valuePayment.Reference == null ? "DELETED" : valuePayment.Reference + " DELETED";

                valuePayment.Amount = 0;
                valuePayment.PaidTo = null;
                valuePayment.PaidBy = null;
                valuePayment.Reference = reference;

                if (valuePayment.DtfValueItemId.HasValue)
                {
                    valuesToDelete.Add((Guid)valuePayment.DtfValueItemId);
                }

                _valuePaymentHelper.UpdateValuePayment(valuePayment);
            }

            DeleteDtfValueItems(valuesToDelete);
        }

        private void DeleteDtfValueItems(List<Guid> dtfValuesToDelete)
        {
            // Returns early on an empty list, so no delete call is sent when nothing was voided or
            // deleted.
            if (!dtfValuesToDelete.Any())
            {
                return;
            }

            _valuePaymentHelper.DeleteValueItems(dtfValuesToDelete);
        }
    }
}
