/*
 * Lists deposit requests page by page as view models and posts selected deposits to QuickBooks.
 * Listing fetches one page from the deposits helper, maps each request, then fills in payor, check
 * number and value code by hand. Posting first ensures that payors, parties and accounts are in
 * place, keeps only the deposits that pass validation, and adjusts those for accounts payable.
 * Each remaining deposit is built into a QuickBooks deposit, created through the repository,
 * linked back line by line, and then flagged as posted. Account code updates are handed straight
 * to the deposits helper.
 */
using QBIntegrator.ClientHelpers.QuickBooks;
using QBIntegrator.Extensions;
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.Deposits;
using QBIntegrator.Models.Valravik.TimesAndValues;
using QBIntegrator.Orchestration.Interfaces;
using static SelteTia.Common;
using SelteTia.Logging;
using SelteTia.Models.Quickbooks;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QBIntegrator.OrchestrationHelpers
{
    public class DepositOrchestrationHelper : BaseOrchestrationHelper, IDepositOrchestrationHelper
    {
        private readonly IDepositRepository _depositRepository;
        private readonly IDepositstHelper _depositstHelper;
        /// <summary>
        /// Also passed to the base class; kept here so GetDepositView can resolve value codes from
        /// the cached list.
        /// </summary>
        private readonly IApplicationCache _applicationCache;

        // Wire up dependency injection
        public DepositOrchestrationHelper(IDepositRepository depositRepository,
                                          IDepositstHelper depositstHelper,
                                          IApplicationCache applicationCache,
                                          ICustomerRepository customerRepository,
                                          IVendorRepository vendorRepository,
                                          IAccountRepository accountRepository,
                                          INameHelper nameHelper,
                                          IGlobalLogger globalLogger,
                                          ITimesAndValuesHelper timesAndValuesHelper) : base(applicationCache, customerRepository, vendorRepository, accountRepository, nameHelper, globalLogger, timesAndValuesHelper)
        {
            _depositRepository = depositRepository;
            _depositstHelper = depositstHelper;
            _applicationCache = applicationCache;
        }

        /// <summary>
        /// The continuation token from the helper is copied to the result unchanged, so the caller
        /// can send it back to fetch the next page.
        /// </summary>
        public ListContinuationTokenModel<DepositViewModel> GetDeposits(DepositFilter depositFilter, string continuationToken = null)
        {
            var results = _depositstHelper.GetDepositRequests(depositFilter, continuationToken);
            var depositViewModels = new ListContinuationTokenModel<DepositViewModel>()
            {
                Results = GetDepositView(results.Results),
                ContinuationToken = results.ContinuationToken
            };
            return depositViewModels;
        }

        /// <summary>
        /// Map DepositRequestVm List to Deposit List
        /// </summary>
        /// <param name="results"></param>
        /// <returns></returns>
        private List<DepositViewModel> GetDepositView(List<DepositRequestVm> results)
        {
            var depositList = new List<DepositViewModel>();
            foreach (var deposit in results)
            {
                // The generic mapping runs first; Payor, CheckNo and ValueCode are then set
                // explicitly below.
                var d = MapRequest<DepositRequestVm, DepositViewModel>(deposit);

                // A request without a payor yields a null Payor rather than an empty name model.
                d.Payor = deposit.Payor != null
                          ? new NameMinViewModel()
                          {
                              ValravikIdentity = new ValravikIdentity() { Id = deposit.Payor.Id },
                              FullName = deposit.Payor.FullName,
                              Address = deposit.Payor.Address,
                              FirstEmail = deposit.Payor.FirstEmail,
                              Phone = deposit.Payor.Phone
                          } : null;
                d.CheckNo = deposit.CheckNumber;

                // Looks the value code up by id in the cached list; with no match, d.ValueCode
                // keeps whatever the mapping gave it.
                var valuecode = _applicationCache.ValueCodes.FirstOrDefault(a => a.Id == deposit.ValueCodeId);

                if (valuecode != null)
                {
                    d.ValueCode = valuecode;
                }

                depositList.Add(d);
            }
            return depositList;
        }

        public void PostValravikDepositsToQuickBooks(List<DepositViewModel> mdlDepositsToProcess, bool isAutoSync = false)
        {
            // Payors, parties and accounts are ensured before validation and posting, because
            // building a deposit reads the party's QuickBooks ListID and the ListIDs of both
            // accounts.
            InsureVendors(mdlDepositsToProcess.Select(a => a.Payor).ToList(), isAutoSync);
            // Each party is paired with its deposit's case number.
            InsureCustomers(mdlDepositsToProcess.Select(a => new PartyWithCase()
            {
                Party = a.Party,
                CaseNumber = a.Case.CaseNumber
            }).ToList(), isAutoSync);
            InsureAccounts(mdlDepositsToProcess.Cast<CheckDepositViewModel>().ToList());

            // Modify for AccountsPayable; only the deposits that pass validation are posted.
            var validDeposits = ValidateChecksOrDeposits(mdlDepositsToProcess);
            // Only the validated list is changed and posted; deposits that fail validation are
            // left untouched and keep IsPosted false.
            ModifyForAccountsPayable(validDeposits);

            foreach (DepositViewModel deposit in validDeposits)
            {
                // Process Deposit Request here
                QBDeposit qbDeposit = GetQbDepositfromValravikDepositView(deposit);

                // The local deposit is replaced by the repository's result, since that result
                // carries the TransactionId and line TxnLineIDs needed for the links.
                qbDeposit = _depositRepository.CreateDeposit(qbDeposit);
                foreach (QBDepositLine qbDepositLine in qbDeposit.DepositLines)
                {
                    // One link is written per created line; ValuePaymentId must have a value here,
                    // and a missing ValueItemId becomes Guid.Empty.
                    ValuePaymentExtLinkVM valueExtLink = GetValueExtLinkModel(qbDeposit.TransactionId, qbDepositLine.TxnLineID, ExtLinkType.QBDeposit, deposit.ValuePaymentId.Value, deposit.ValueItemId.HasValue ? deposit.ValueItemId.Value : System.Guid.Empty);
                    AddValuePaymentLink(valueExtLink);
                }
                // The flags are set on the caller's own objects, so the caller can see which
                // deposits were posted.
                deposit.IsPosted = true;
                deposit.IsSelected = false;
            }
        }

        /// <summary>
        /// Maps Valravik Deposit View model to Quickbooks Deposit
        /// </summary>
        /// <param name="deposit"></param>
        /// <returns></returns>
        private QBDeposit GetQbDepositfromValravikDepositView(DepositViewModel deposit)
        {
            QBDeposit qbDeposit = new QBDeposit()
            {
                TransactionDate = DateTime.Now,
                Amount = deposit.Amount,
                RefNumber = deposit.CheckNo
            };
            qbDeposit.DepositToAccountRef = new QBIdentifier() { FullName = deposit.DebitAccount.FullName, ListID = deposit.DebitAccount.ListID };

            // The memo is assembled in order from the deposit memo, the case number and the party
            // name, joined with " / " by AddPart.
            var caseName = GetCaseNumberForMemo(deposit.Case);
            qbDeposit.Memo = qbDeposit.Memo.AddPart(" / ", deposit.Memo);
            qbDeposit.Memo = qbDeposit.Memo.AddPart(" / ", caseName);
            qbDeposit.Memo = qbDeposit.Memo.AddPart(" / ", deposit?.Party?.FullName ?? "");

            // The customer on the deposit is the party, identified by its QuickBooks ListID.
            qbDeposit.CustomerEntityRef = new QBIdentifier()
            {
                ListID = deposit.Party.QBIdentity.ListID,
                FullName = deposit.Party.FullName
            };

            // The debit account receives the deposit, and the credit account becomes the line
            // account.
            qbDeposit.LineAccountRef = new QBIdentifier() { FullName = deposit.CreditAccount.FullName, ListID = deposit.CreditAccount.ListID };
            return qbDeposit;
        }

        /// <summary>
        /// Builds the record that ties a QuickBooks transaction line to a value payment, marked
        /// active for QuickBooks Desktop under the configured company name.
        /// </summary>
        private ValuePaymentExtLinkVM GetValueExtLinkModel(string transactionId, string transactionLineId, ExtLinkType linkType, System.Guid valuePaymentId, System.Guid valueItemId)
        {
            return new ValuePaymentExtLinkVM()
            {
                ExtLinkId = transactionId,
                ExtProgramType = ExtLinkProgramType.QuickBooksDesktop,
                TxnLineId = transactionLineId,
                SyncStatus = ExtLinkSyncStatus.Active,
                LinkType = linkType,
                ValuePaymentId = valuePaymentId,
                CompanyId = Settings.QBCompanyName,
                ValueItemId = valueItemId
            };
        }

        /// <summary>
        /// The request ids and both account codes are passed to the helper unchanged.
        /// </summary>
        public void UpdateAccountCodesForDepositRequests(List<string> depositRequestIds, string creditAccountCode, string debitAccountCode)
        {
            _depositstHelper.UpdateDepositRequests(depositRequestIds, creditAccountCode, debitAccountCode);
        }
    }
}
