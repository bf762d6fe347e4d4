/*
 * Moves checks between Valravik and QuickBooks in both directions. GetChecks reads pages of check
 * requests from the check helper and turns each into a view model with a minimal payee and a
 * cached value code. Posting first makes sure vendors, customers and accounts exist through the
 * base helper, then validates and groups the checks. It creates one QuickBooks check per group and
 * links each created expense line back to its value payment. Syncing back reads the last sync
 * date, zeroes value payments for deleted checks, copies amounts and check numbers from changed
 * checks, deletes the collected DTF value items and then stores the new date.
 */
using QBIntegrator.Extensions;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Orchestration.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Interop.QBFC15;
using QBIntegrator.ClientHelpers.QuickBooks;
using QBIntegrator.Configuration;
using QBIntegrator.Exceptions;
using QBIntegrator.Models.Valravik.Checks;
using QBIntegrator.Models.Valravik.TimesAndValues;
using static SelteTia.Common;
using SelteTia.Logging;
using SelteTia.Models;
using SelteTia.Models.Quickbooks;

namespace QBIntegrator.OrchestrationHelpers
{
    /// <summary>
    /// Only the dependencies this class calls itself are kept in fields. The customer, vendor,
    /// account, name and times-and-values dependencies go only to the base helper, which uses them
    /// for the Insure steps and the mapping helpers.
    /// </summary>
    public class CheckOrchestrationHelper : BaseOrchestrationHelper, ICheckOrchestrationHelper
    {
        private readonly ICheckRepository _checkRepository;
        private readonly ICheckHelper _checkHelper;
        private readonly IApplicationCache _applicationCache;
        private readonly IGlobalLogger _globalLogger;
        private readonly IValuePaymentHelper _valuePaymentHelper;
        private readonly ITransactionRepository _transactionRepository;
        /// <summary>
        /// Holds the stored last check sync date, which SyncChecksFromQBToValravik reads at the
        /// start and writes back at the end.
        /// </summary>
        private readonly IJsonFileSettings _appSettings;

        public CheckOrchestrationHelper(
            ICheckRepository checkRepository,
            ICheckHelper checkHelper,
            IApplicationCache applicationCache,
            IValuePaymentHelper valuePaymentHelper,
            ICustomerRepository customerRepository,
            IVendorRepository vendorRepository,
            IAccountRepository accountRepository,
            INameHelper nameHelper,
            IGlobalLogger globalLogger,
            ITimesAndValuesHelper timesAndValuesHelper,
            ITransactionRepository transactionRepository,
            IJsonFileSettings appSettings)
            : base(applicationCache, customerRepository, vendorRepository, accountRepository, nameHelper, globalLogger,
                timesAndValuesHelper)
        {
            _checkHelper = checkHelper;
            _applicationCache = applicationCache;
            _checkRepository = checkRepository;
            _globalLogger = globalLogger;
            _valuePaymentHelper = valuePaymentHelper;
            _transactionRepository = transactionRepository;
            _appSettings = appSettings;
        }

        /// <summary>
        /// The continuation token returned by the check helper is passed back unchanged, so the
        /// caller can hand it in again to get the next page.
        /// </summary>
        public ListContinuationTokenModel<CheckViewModel> GetChecks(CheckFilter checkFilter,
            string continuationToken = null)
        {
            var results = _checkHelper.GetCheckRequests(checkFilter, continuationToken);

            return new ListContinuationTokenModel<CheckViewModel>
            {
                Results = GetCheckView(results.Results),
                ContinuationToken = results.ContinuationToken
            };
        }

        /// <summary>
        /// Builds view models one by one in the same order as the requests, so the page order from
        /// the check helper is kept.
        /// </summary>
        private List<CheckViewModel> GetCheckView(List<CheckRequestVm> results)
        {
            var list = new List<CheckViewModel>();

            foreach (var check in results)
            {
                // MapRequest comes from the base class; the payee and value code it produces are
                // then overwritten or filled in below.
                var model = MapRequest<CheckRequestVm, CheckViewModel>(check);

                // The payee is rebuilt as a minimal name with only the Valravik id, so it has no QB
                // identity until the vendor is ensured during posting.
                model.Payee = check.Payee != null
                    ? new NameMinViewModel
                    {
                        ValravikIdentity = new ValravikIdentity {Id = check.Payee.Id},
                        FullName = check.Payee.FullName,
                        Address = check.Payee.Address,
                        FirstEmail = check.Payee.FirstEmail,
                        Phone = check.Payee.Phone
                    }
                    : null;

                // The value code is looked up by id in the application cache. If no cached code
                // matches, the model keeps whatever ValueCode the mapping gave it.
                var codes = _applicationCache.ValueCodes.FirstOrDefault(a => a.Id == check.ValueCodeId);
                if (codes != null)
                {
                    model.ValueCode = codes;
                }

                list.Add(model);
            }

            return list;
        }

        public void PostValravikChecksToQuickBooks(List<CheckViewModel> checks, bool isAutoSync = false)
        {
            // Ensure that Vendors and Customers exist
            InsureVendors(checks.Select(a => a.Payee).ToList(), isAutoSync);
            // Every check must carry a Case, because its case number is read here while the
            // customer list is built.
            InsureCustomers(checks.Select(a => new PartyWithCase
            {
                Party = a.Party,
                CaseNumber = a.Case.CaseNumber
            }).ToList(),
                isAutoSync);

            // Ensure that Accounts exist
            InsureAccounts(checks.Cast<CheckDepositViewModel>().ToList());

            // Get valid checks. Also need to get rid of potential duplicates.
            // Group them by the Payee Valravik Id.
            var checkList = ValidateChecksOrDeposits(checks);
            // Runs on the validated list before grouping, so any payee or account changes it makes
            // decide which group each check falls into.
            ModifyForAccountsPayable(checkList);

            var checksToMerge = new List<KeyValuePair<NameMinViewModel, List<CheckViewModel>>>();
            // Checks paid to someone other than their party are grouped by payee, and checks paid
            // to the party itself are grouped by party. For example, check A (payee P, party X)
            // goes to payee group P, and check B (payee X, party X) goes to party group X.
            var chekcsGroupedByPayee = checkList.Where(x => x.Payee.ValravikIdentity.Id != x.Party.NameId)
                .GroupBy(x => x.Payee)
                .ToDictionary(x => x.Key, x => x.ToList());

            // The party key is cast to NameMinViewModel so both dictionaries have the same key
            // type and can be merged into one list.
            var checksGroupedByParty = checkList.Where(x => x.Payee.ValravikIdentity.Id == x.Party.NameId)
                .GroupBy(x => x.Party)
                .ToDictionary(x => (NameMinViewModel) x.Key, x => x.ToList());

            // When payees are combined, a payee group and a party group with the same Valravik Id
            // and credit account become one check. Without this setting, the same name can get two
            // separate checks.
            if (Settings.QBTransactionCombinePayee)
            {
                MergeGroupedChecks(chekcsGroupedByPayee, checksToMerge);
                MergeGroupedChecks(checksGroupedByParty, checksToMerge);
            }
            else
            {
                // Without combining, each group stays its own entry, even when a payee group and a
                // party group share a Valravik id.
                checksToMerge.AddRange(chekcsGroupedByPayee);
                checksToMerge.AddRange(checksGroupedByParty);
            }

            // Each entry becomes exactly one QuickBooks check, built from its list of view models.
            foreach (var check in checksToMerge)
            {
                ProcessCheck(check);
            }
        }

        public void SyncChecksFromQBToValravik()
        {
            // If no sync date has been stored, a value at or below DateTime.MinValue, the sync
            // looks back seven days from now.
            var lastCheckDate = _appSettings.GetLastCheckSync();
            if (lastCheckDate <= DateTime.MinValue)
            {
                lastCheckDate = DateTime.Now.AddDays(-7);
            }

            var now = DateTime.Now;

            // First sync deleted checks before fetching the checks.
            SyncDeletedChecks(lastCheckDate, now);
            
            // Changed checks are read using only the lower bound, while deleted checks were read
            // for the window from lastCheckDate to now.
            SyncChecks(lastCheckDate);
            
            // The new sync time is read before both passes start, and it is stored only if
            // neither pass throws. If either pass throws, the old date stays and the same window
            // is read again on the next run.
            _appSettings.SetLastCheckSync(now);

            // The in-memory Settings copy is updated as well, so later reads in this process see
            // the new date without reloading the file.
            if (Settings != null)
            {
                Settings.LastCheckSync = now;
            }

            _globalLogger.Info($"Last Check Sync Date set to {now}");
        }

        /// <summary>
        /// Reads QuickBooks checks changed since the given date, finds each expense line's value
        /// payment through its external link, and writes the QuickBooks amount and check number
        /// back to it.
        /// </summary>
        private void SyncChecks(DateTime lastCheckDate)
        {
            _globalLogger.Info($"Syncing Checks from QuickBooks modified after {lastCheckDate}");
            // Get the updated checks
            var checks = _checkRepository.FindChecks("", lastCheckDate);

            // With no changed checks, the method returns before any DTF value items are deleted.
            if (checks == null || checks.Any() == false)
            {
                return;
            }

            _globalLogger.Info($"Found {checks.Count} checks modified after {lastCheckDate}");

            // Get the Value Payment Ext Links that can be used to find the Value Payments in Valravik
            var checkReferences = checks.Select(x => x.TransactionId).ToList();
            _globalLogger.Info($"Getting Value Payment Ext Links for {checkReferences.Count} checks updated in QuickBooks");
            // Each external link ties a QuickBooks expense line (TxnLineId) to a Valravik value
            // payment. The links are fetched in one call for all check transaction ids.
            var valuePaymentExtLinks = _valuePaymentHelper.GetValuePaymentExtLinks(checkReferences);
            _globalLogger.Info($"Found {valuePaymentExtLinks.Count} Value Payment Ext Links for updated checks");

            // Get the Value Payments in Valravik that need to be updated for the check numbers
            var valuePaymentIds = valuePaymentExtLinks.Select(x => x.ValuePaymentId).ToList();
            _globalLogger.Info($"Getting Value Payments for {valuePaymentIds.Count} checks updated in QuickBooks");
            var valuePayments = _valuePaymentHelper.GetValuePaymentsByIds(valuePaymentIds);
            _globalLogger.Info($"Found {valuePayments.Count} Value Payments for updated checks");

            var dtfValuesToDelete = new List<Guid>();
            // Errors are caught per check, so one failing check is logged and the rest still sync.
            // Lines of that check that were updated before the failure stay updated, because each
            // line is saved on its own.
            foreach (var check in checks)
            {
                try
                {
                    foreach (var expenseLine in check.ExpenseLines)
                    {
                        // Find the corresponding Value Payment to Update
                        var valuePaymentLink = valuePaymentExtLinks.Find(x => x.TxnLineId == expenseLine.TransactionLineId);
                        // An expense line with no link throws; the catch below logs it and skips
                        // the remaining lines of that check only.
                        if (valuePaymentLink == null)
                        {
                            throw new NotFoundException("Value Payment not found for Check " + check.RefNumber +
                                                        " and Line " + expenseLine.TransactionLineId);
                        }

                        var valuePayment = valuePayments.Find(x => x.Id == valuePaymentLink.ValuePaymentId);

                        // The QuickBooks line value replaces the Valravik amount, and the
                        // QuickBooks check number becomes the reference.
                        valuePayment.Amount = (decimal) expenseLine.Value;
                        valuePayment.Reference = check.RefNumber;

                        // A zero line marks a void. Since Reference was just set to the check
                        // number, "1024" becomes "1024 VOID", and the payee and payer are cleared.
                        if (expenseLine.Value == 0)
                        {
                            // if amount is 0, it has been voided in Quickbooks.
                            var reference = valuePayment.Reference == null ? "VOID" : valuePayment.Reference + " VOID";
                            valuePayment.PaidTo = null;
                            valuePayment.PaidBy = null;
                            valuePayment.Reference = reference;
                            if (valuePayment.DtfValueItemId != null)
                            {
                                // The DTF value item id is collected, and all collected ids are
                                // deleted in one call after every check has been processed.
                                dtfValuesToDelete.Add((Guid) valuePayment.DtfValueItemId);
                            }
                        }

                        _globalLogger.Info($"Syncing Check number to Valravik with value Payment {valuePayment.Id} " +
                                           $"for Check {check.RefNumber} with new amount {expenseLine.Value} " +
                                           $"and reference {valuePayment.Reference}");
                        _valuePaymentHelper.UpdateValuePayment(valuePayment);
                        _globalLogger.Info($"Updated Value Payment {valuePayment.Id}");
                    }
                }
                catch (Exception e)
                {
                     _globalLogger.Error("Error updating Value Payment for Check " + check.RefNumber + ": " + e.Message,
                        e);
                }
            }

            // Runs even when some checks failed, so items collected from the successful lines are
            // still deleted.
            DeleteDtfValueItems(dtfValuesToDelete);
        }

        /// <summary>
        /// Marks the value payments of checks deleted in QuickBooks during the window: each amount
        /// is zeroed, payee and payer are cleared, and DELETED is appended to the reference.
        /// </summary>
        private void SyncDeletedChecks(DateTime from, DateTime to)
        {
            _globalLogger.Info($"Syncing Deleted Checks from {from} to {to}");
            // Get deleted transactions QuickBooks
            var deletedTransactions = _transactionRepository.GetQBDeletedTxns(from, to);
            // With no deleted transactions in the window, nothing is fetched from Valravik and no
            // DTF items are deleted.
            if (deletedTransactions == null || deletedTransactions.Count == 0)
            {
                return;
            }
            
            _globalLogger.Info($"Found {deletedTransactions.Count} deleted transactions between {from} and {to}");

            // filter for deleted checks only.
            var checks = deletedTransactions
                .Where(x => x.TxnType == ENTxnDelType.tdtCheck)
                .ToList();

            // Get Value Payment Ext Links to find the Value Payments in Valravik
            var checkReferences = checks.Select(x => x.TxnId).ToList();
            _globalLogger.Info("Getting Value Payment Ext Links for deleted checks");
            // Only deleted transactions of type check are used to look up links. Value payments
            // are then fetched in one call by the linked ids.
            var valuePaymentExtLinks = _valuePaymentHelper.GetValuePaymentExtLinks(checkReferences);
            _globalLogger.Info($"Found {valuePaymentExtLinks.Count} Value Payment Ext Links for deleted checks");

            // Get the Value Payments in Valravik that need to be updated for the check numbers
            var valuePaymentIds = valuePaymentExtLinks.Select(x => x.ValuePaymentId).ToList();
            _globalLogger.Info("Getting Value Payments for deleted checks");
            var valuePayments = _valuePaymentHelper.GetValuePaymentsByIds(valuePaymentIds);
            _globalLogger.Info($"Found {valuePayments.Count} Value Payments for deleted checks");

            var dtfValuesToDelete = new List<Guid>();
            // The loop runs over links rather than checks, so a deleted check with several linked
            // expense lines updates each of their value payments.
            foreach (var check in valuePaymentExtLinks)
            {
                try
                {
                    var valuePayment = valuePayments.Find(x => x.Id == check.ValuePaymentId);

                    // Check has been deleted, so we are going to set the value payment to 0
                    var reference = valuePayment.Reference == null ? "DELETED" : valuePayment.Reference + " DELETED";
                    // For example, a payment with reference "1024" ends up with amount 0 and
                    // reference "1024 DELETED", or just "DELETED" when it had no reference.
                    valuePayment.Amount = 0;
                    valuePayment.PaidTo = null;
                    valuePayment.PaidBy = null;
                    valuePayment.Reference = reference;
                    _globalLogger.Info($"Syncing Deleted Check to Valravik with value Payment {valuePayment.Id} " +
                                       $"and value Ext Link Id {check.ExtLinkId} with new reference {reference}");
                    _valuePaymentHelper.UpdateValuePayment(valuePayment);
                    _globalLogger.Info($"Updated Value Payment {valuePayment.Id} for deleted check {check.ExtLinkId}");
                    if (valuePayment.DtfValueItemId != null)
                    {
                        // An empty Guid is skipped, so only real item ids are sent for deletion.
                        if (valuePayment.DtfValueItemId != Guid.Empty)
                        {
                            // Return it for deletion after processing is complete
                            dtfValuesToDelete.Add((Guid) valuePayment.DtfValueItemId);
                        }
                    }

                }
                catch (Exception e)
                {
                    // A failure on one link is logged, and the remaining links are still
                    // processed.
                    _globalLogger.Error(e.Message, e);
                }
            }

            DeleteDtfValueItems(dtfValuesToDelete);
        }

        /// <summary>
        /// Logs before checking for work, then skips the helper call when the list is empty.
        /// </summary>
        private void DeleteDtfValueItems(List<Guid> dtfValuesToDelete)
        {
            _globalLogger.Info($"Deleting DTF Value Items for deleted checks");
            if (dtfValuesToDelete.Any() == false)
            {
                return;
            }

            _valuePaymentHelper.DeleteValueItems(dtfValuesToDelete);
            _globalLogger.Info($"Deleted {dtfValuesToDelete.Count} DTF Value Items for deleted checks");
        }

        #region SupportingMethods
        /// <summary>
        /// Entries are matched on ValravikIdentity.Id, not on the key object, so different view-model
        /// instances for the same name still merge, and on the credit account, so a check is drawn
        /// on one account. AddRange changes the list held by the first matching entry, which is
        /// also the list held in the source dictionary.
        /// </summary>
        private static void MergeGroupedChecks(
            Dictionary<NameMinViewModel, List<CheckViewModel>> groupedChecks,
            List<KeyValuePair<NameMinViewModel, List<CheckViewModel>>> targetCheckList)
        {
            // For example, if the target already holds payee P drawn on account 1000 with [A], and
            // the party group for P on account 1000 holds [B], the result is one entry [A, B]. If
            // B were drawn on account 2000, it would become a second entry. First() is safe here
            // because GroupBy never produces an empty group.
            foreach (var check in groupedChecks)
            {
                var checkToMerge = targetCheckList.FirstOrDefault(a => a.Key.ValravikIdentity.Id == check.Key.ValravikIdentity.Id
                    && a.Value.First().CreditAccount.FullName == check.Value.First().CreditAccount.FullName);
                // A default KeyValuePair has a null key and value, so it means no existing entry
                // matched.
                if (!checkToMerge.Equals(default(KeyValuePair<NameMinViewModel, List<CheckViewModel>>)))
                {
                    checkToMerge.Value.AddRange(check.Value);
                }
                else
                {
                    targetCheckList.Add(check);
                }
            }
        }

        /// <summary>
        /// Creates the QuickBooks check for one group, then maps the created check's expense lines
        /// to value payment links. Each link is stored, and the matching view model is marked
        /// posted with its selection cleared.
        /// </summary>
        private void ProcessCheck(KeyValuePair<NameMinViewModel, List<CheckViewModel>> check)
        {
            var checkToCreate = GetQBCheckFromCheckViewModel(check);
            var checkCreated = _checkRepository.CreateCheck(checkToCreate);

            var valuePaymentLinks = MapExpenseLinesToValuePaymentExternalLinks(checkCreated, check.Value);

            foreach (var link in valuePaymentLinks)
            {
                AddValuePaymentLink(link);
                var checkModel = check.Value.FirstOrDefault(x => x.ValuePaymentId == link.ValuePaymentId);
                checkModel.IsPosted = true;
                checkModel.IsSelected = false;
            }
        }
        
        /// <summary>
        /// The first check in the group supplies the credit account, the header memo and the party
        /// name. The payee reference comes from the group key's QuickBooks identity, which the
        /// Insure steps are expected to have filled.
        /// </summary>
        private QBCheck GetQBCheckFromCheckViewModel(KeyValuePair<NameMinViewModel, List<CheckViewModel>> checkToCreate)
        {
            var header = checkToCreate.Value.FirstOrDefault();

            var check = new QBCheck
            {
                TransactionDate = DateTime.Now,
                Memo = ""
            };

            check.AccountRef = new QBIdentifier
            {
                ListID = header.CreditAccount.ListID,
                FullName = header.CreditAccount.FullName,
            };
            check.PayeeEntityRef = new QBIdentifier
            {
                ListID = checkToCreate.Key.QBIdentity.ListID,
                FullName = checkToCreate.Key.FullName
            };
            // The check total is the sum of its lines, so amounts of 100 and 250.50 give a check
            // of 350.50.
            check.Amount = checkToCreate.Value.Sum(a => a.Amount);

            string headerCaseNumberForMemo = GetCaseNumberForMemo(header.Case);
            check.Memo = check.Memo.AddPart(" / ", header.Memo);
            // The case number goes into the header memo only when the group holds a single check.
            // With several checks, each line carries its own case number instead.
            check.Memo = check.Memo.AddPart(" / ", checkToCreate.Value.Count == 1 ? headerCaseNumberForMemo : "");
            check.Memo = check.Memo.AddPart(" / ", header.Party.FullName);

            var lines = new List<QBExpenseLine>();

            foreach (var value in checkToCreate.Value)
            {
                // The line carries its value payment id as text, or null when the view model has
                // none.
                var line = new QBExpenseLine
                {
                    Memo = "",
                    ValuePaymentId = value.ValuePaymentId?.ToString()
                };

                string lineCaseNumberForMemo = GetCaseNumberForMemo(value.Case);
                line.Memo = line.Memo.AddPart(" / ", value.Memo);
                line.Memo = line.Memo.AddPart(" / ", lineCaseNumberForMemo);
                line.Memo = line.Memo.AddPart(" / ", value.Party.FullName);

                line.AccountRef = new QBIdentifier
                {
                    ListID = value.DebitAccount.ListID,
                    FullName = value.DebitAccount.FullName
                };
                line.Value = value.Amount;
                // Each line is billed to its own party's customer, so one combined check can
                // charge several customers.
                line.CustomerRef = new QBIdentifier
                {
                    ListID = value.Party.QBIdentity.ListID,
                    FullName = value.Party.FullName
                };
                lines.Add(line);
            }

            check.ExpenseLines = lines;

            return check;
        }
        #endregion

        /// <summary>
        /// Passes the request ids and both account codes straight to the check helper.
        /// </summary>
        public void UpdateAccountCodesForCheckRequests(
            List<string> checkRequestIds,
            string creditAccountCode,
            string debitAccountCode)
        {
            _checkHelper.UpdateCheckRequests(checkRequestIds, creditAccountCode, debitAccountCode);
        }
    }
}
