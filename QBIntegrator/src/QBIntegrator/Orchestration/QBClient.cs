/*
 * Moves queued check and deposit requests from the Valravik transaction API into QuickBooks
 * Desktop and reports the results back to that API. FillChecks and GetDespositsFromApi read one
 * page of a queue and turn it into view rows, replacing accounts with those from
 * Settings.AccountLinks where a value code matches. PostDepositsToQB and PostChecksToQB first find
 * or create each QuickBooks vendor, customer and case job, which may involve prompting the user,
 * and only then build and post each transaction through the repositories. After posting, they
 * write value links back, delete the posted items from the queue, and mark the matching view rows
 * as posted. If any item failed, they then throw one exception that lists every failure. Whenever
 * a new name link is created, it is appended to every matching name in the caller's view list, so
 * later lookups in the same run can find the record through that link.
 */
using QBIntegrator.AccountingClient;
using log4net;
using QBIntegrator.Models;
using SelteTia;
using SelteTia.AccountingClient;
using SelteTia.Common;
using SelteTia.Models;
using SelteTia.Needles;
using SelteTia.Needles.Utility;
using SelteTia.QuickBooks;
using QBIntegrator.Needles.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QBIntegrator.Orchestration
{
    /// <summary>
    /// Holds only the injected dependencies and keeps no per-call state of its own. The static
    /// Settings supply the QuickBooks company name and the account links, and the static Log
    /// records progress.
    /// </summary>
    public class QBClient : IQBClient
    {
        /// <summary>
        /// Each dependency is set once in the constructor and never reassigned. The repositories
        /// read and write QuickBooks records, and the Valravik interfaces read and update the
        /// source queues and links.
        /// </summary>
        private readonly ICustomerRepository _customerRepository;
        private readonly IVendorRepository _vendorRepository;
        private readonly IDepositRepository _depositRepository;
        private readonly ICheckRepository _checkRepository;
        private readonly IAccountRepository _accountRepository;
        /// <summary>
        /// Used both to read the check and deposit queues and, after posting, to write value links,
        /// delete queue items and update request accounts.
        /// </summary>
        private readonly IValravikApiTransactions _valravikApiTransactions;
        /// <summary>
        /// Used only by AddNameLinkAndRemoveNameFromQueue to store a new name link and drop that
        /// name from the name queue.
        /// </summary>
        private readonly IValravikApiNameTransaction _valravikApiNameTransaction;
        private readonly AccountingClient.IJobRepository _jobRepository;
        private readonly ITimesAndValuesHelper _timesAndValuesHelper;
        /// <summary>
        /// Read only by IsValueTabSupported.
        /// </summary>
        private readonly IFirmPreferencesHelper _firmPreferencesHelper;

        /// <summary>
        /// Stores each dependency exactly as given.
        /// </summary>
        public QBClient(IDepositRepository depositRepository, ICheckRepository checkRepository, IValravikApiTransactions valravikApiTransactions,
            ICustomerRepository customerRepository, IVendorRepository vendorRepository, IAccountRepository accountRepository, IValravikApiNameTransaction valravikApiNameTransaction, AccountingClient.IJobRepository jobRepository
            ,ITimesAndValuesHelper timesAndValuesHelper, IFirmPreferencesHelper firmPreferencesHelper)
        {
            _depositRepository = depositRepository;
            _checkRepository = checkRepository;
            _valravikApiTransactions = valravikApiTransactions;
            _customerRepository = customerRepository;
            _vendorRepository = vendorRepository;
            _accountRepository = accountRepository;
            _valravikApiNameTransaction = valravikApiNameTransaction;
            _jobRepository = jobRepository;
            _timesAndValuesHelper = timesAndValuesHelper;
            _firmPreferencesHelper = firmPreferencesHelper;
        }

        /// <summary>
        /// The string arguments go into a queue filter, and sortOrder 1 means ascending while any
        /// other value means descending. The totalPages argument is overwritten by the out value
        /// from GetCheckQueue, so its passed value has no effect.
        /// </summary>
        public PageResponseModel<MdlCheckView> FillChecks(string companyId = "", string staffName = "", string caseNumber = "", string valueCode = "", string payee = "", string party = "", string amount = "", string memo = "", string sortBy = "", int sortOrder = 1, int pageIndex = 0, int totalPages = 10)
        {
            var modelToReturn = new PageResponseModel<MdlCheckView>();
            var filter = new MdlQueueFilter { CompanyId = companyId, StaffName = staffName, CaseNumber = caseNumber, ValueCode = valueCode, Payee = payee, Party = party, Amount = amount, Memo = memo, SortBy = sortBy, IsAscendingOrder = sortOrder == 1 };
            // The API returns only the page at pageIndex, and it reports the total page count
            // through totalPages.
            var queue = _valravikApiTransactions.GetCheckQueue(pageIndex, out totalPages, filter);
            // If the queue is null or empty, the new model is returned unchanged, and TotalPages
            // is not set from the API.
            if (queue == null || !queue.Any()) { return modelToReturn; }
            // Queue items that have no CheckRequest are dropped. Memo, CaseId, ValuePaymentId,
            // StaffCode and ValueCode fall back to empty strings when their source object is
            // missing. CheckPayload keeps the whole queue item so that posting can later read the
            // request from it.
            modelToReturn.Results = queue.Where(a => a.CheckRequest != null).Select(a => new MdlCheckView
            {
                Id = a.Id,
                CompanyId = a.CompanyId,
                CreditAccount = a.CheckRequest.CreditAccount,
                Payee = a.CheckRequest.Payee.FullName,
                DebitAccount = a.CheckRequest.DebitAccount,
                Amount = a.CheckRequest.Amount,
                Party = a.CheckRequest.Party.Name.FullName,
                CheckPayload = a,
                RequestDate = a.CheckRequest.RequestedDate,
                Memo = a.CheckRequest.ValueItem != null ? a.CheckRequest.ValueItem.Memo : "",
                CaseId = a.CheckRequest.ValueItem != null && a.CheckRequest.ValueItem.Case != null ? a.CheckRequest.ValueItem.Case.Id.ToString() : string.Empty,
                ValuePaymentId = a.CheckRequest.ValuePayment != null ? a.CheckRequest.ValuePayment.Id.ToString() : string.Empty,
                StaffCode = a.StaffPerson != null ? a.StaffPerson.StaffCode : string.Empty,
                CaseNumber = a.CheckRequest.CaseNumber.ToString(),
                ValueCode = (a.CheckRequest.ValueCode != null) ? a.CheckRequest.ValueCode.Title : string.Empty
            }).ToList();
            modelToReturn.TotalPages = totalPages;

            // Saved account links override the accounts from the API only when settings hold a
            // link list.
            if (Settings.AccountLinks != null)
            {
                AddCreditDebitAccountsToChecksFromSavedSettings(modelToReturn.Results);
            }
            return modelToReturn;
        }

        /// <summary>
        /// Collects the non-empty value codes, fetches the saved links for those codes, and then
        /// overwrites both accounts on each check whose value code has a link. For example, a check
        /// with value code V and a link {V, credit A, debit B} ends up with CreditAccount A and
        /// DebitAccount B. Checks without a matching link keep the accounts the API supplied.
        /// </summary>
        private static void AddCreditDebitAccountsToChecksFromSavedSettings(List<MdlCheckView> checks)
        {
            var checksValueCodes = checks.Where(a => a.ValueCode != null && a.ValueCode != string.Empty).Select(a => a.ValueCode).ToList();
            var creditDebitAccountsCodesForDepositsByValueCode = GetCreditDebitAccountCodesByValueCode(checksValueCodes);
            if (checks != null && checks.Any() && creditDebitAccountsCodesForDepositsByValueCode != null &&
                creditDebitAccountsCodesForDepositsByValueCode.Any())
            {
                foreach (MdlCheckView check in checks)
                {
                    // If Settings holds more than one link for the same value code, FirstOrDefault
                    // takes the first one in settings order.
                    var valueCodeCreditDebit = creditDebitAccountsCodesForDepositsByValueCode
                        .FirstOrDefault(a => a.ValueCode == check.ValueCode);
                    if (valueCodeCreditDebit != null)
                    {
                        check.DebitAccount = valueCodeCreditDebit.DebitAccount;
                        check.CreditAccount = valueCodeCreditDebit.CreditAccount;
                    }
                }
            } 
        }

        /// <summary>
        /// Mirrors FillChecks for the deposit queue. Here totalPages is likewise replaced by the
        /// API's count, and sortOrder 1 selects ascending order.
        /// </summary>
        public PageResponseModel<MdlDepositView> GetDespositsFromApi(string companyId = "", string staffName = "", string caseNumber = "", string valueCode = "", string payee = "", string party = "", string amount = "", string memo = "", string sortBy = "", int sortOrder = 1, int pageIndex = 0, int totalPages = 10)
        {
            var modelToReturn = new PageResponseModel<MdlDepositView>();
            var filter = new MdlQueueFilter
            {
                CompanyId = companyId,
                StaffName = staffName,
                CaseNumber = caseNumber,
                ValueCode = valueCode,
                Payee = payee,
                Party = party,
                Amount = amount,
                Memo = memo,
                SortBy = sortBy,
                IsAscendingOrder = sortOrder == 1
            };
            // Returns one page of deposit queue items, and reports the total page count through
            // the out parameter.
            var queue = _valravikApiTransactions.GetDepositQueue(pageIndex, out totalPages, filter);
            if (queue == null || !queue.Any()) { return modelToReturn; }

            // Unlike the check mapping, no item is filtered out here. CreditAccount is cut to 159
            // characters, the same limit GetQBAccount applies to account names. CaseId is empty
            // when there is no case or when its id is Guid.Empty.
            modelToReturn.Results = queue.Select(deposit => new MdlDepositView
            {
                DebitAccount = deposit.DepositRequest.DebitAccount,
                Payor = deposit.DepositRequest.Payor.FullName,
                Party = deposit.DepositRequest.Party.Name.FullName,
                Memo = (deposit.DepositRequest != null) ? deposit.DepositRequest.Memo : "",
                CreditAccount = Common.Truncate(deposit.DepositRequest.CreditAccount, 159),
                Amount = deposit.DepositRequest.Amount,
                CheckNo = deposit.DepositRequest.CheckNumber,
                CompanyId = deposit.CompanyId,
                Id = deposit.Id,
                DepositPayload = deposit,
                RequestDate = deposit.DepositRequest.RequestedDate,
                StaffCode = deposit.StaffPerson != null && (!string.IsNullOrEmpty(deposit.StaffPerson.StaffCode)) ? deposit.StaffPerson.StaffCode : string.Empty,
                CaseNumber = deposit.DepositRequest.CaseNumber,
                CaseId = (deposit.DepositRequest.ValueItem != null && deposit.DepositRequest.ValueItem.Case != null && deposit.DepositRequest.ValueItem.Case.Id != Guid.Empty) ? deposit.DepositRequest.ValueItem.Case.Id.ToString() : string.Empty,
                ValueCode = deposit.DepositRequest.ValueCode != null ? deposit.DepositRequest.ValueCode.Title : string.Empty
            }).ToList();
            modelToReturn.TotalPages = totalPages;

            if (Settings.AccountLinks != null)
            {
                AddCreditDebitAccountsToDepositsFromSavedSettings(modelToReturn.Results);
            }
            return modelToReturn;
        }

        /// <summary>
        /// Returns the firm preference RequireInvoicingApproval, or false when no preferences are
        /// returned.
        /// </summary>
        public bool IsValueTabSupported()
        {
            bool isValueTabSupported = false;
            Needles.FirmPreferencesPayload times = _firmPreferencesHelper.GetFirmPreferencesTime();
            if (times != null)
            {
                isValueTabSupported = times.RequireInvoicingApproval;
            }
            return isValueTabSupported;
        }

        /// <summary>
        /// Same value-code override as AddCreditDebitAccountsToChecksFromSavedSettings, applied to
        /// deposit rows: a matching link replaces both accounts, and rows without a match are left
        /// alone.
        /// </summary>
        private static void AddCreditDebitAccountsToDepositsFromSavedSettings(List<MdlDepositView> deposits)
        {
            var depositsValueCodes = deposits.Where(a => a.ValueCode != null && a.ValueCode != string.Empty).Select(a => a.ValueCode).ToList();
            var creditDebitAccountsCodesForDepositsByValueCode = GetCreditDebitAccountCodesByValueCode(depositsValueCodes);
            if (deposits != null && deposits.Any() && creditDebitAccountsCodesForDepositsByValueCode != null &&
                creditDebitAccountsCodesForDepositsByValueCode.Any())
            {
                foreach (MdlDepositView deposit in deposits)
                {
                    var valueCodeCreditDebit = creditDebitAccountsCodesForDepositsByValueCode
                        .FirstOrDefault(a => a.ValueCode == deposit.ValueCode);
                    if (valueCodeCreditDebit != null)
                    {
                        deposit.DebitAccount = valueCodeCreditDebit.DebitAccount;
                        deposit.CreditAccount = valueCodeCreditDebit.CreditAccount;
                    }
                }
            }
        }

        /// <summary>
        /// Walks Settings.AccountLinks and keeps each link whose ValueCode is in the given list, so
        /// a code repeated in the list does not repeat a link. Both callers run only when
        /// Settings.AccountLinks is non-null.
        /// </summary>
        private static List<ValueCodeCreditDebit> GetCreditDebitAccountCodesByValueCode(List<string> depositsValueCodes)
        {
            return Settings.AccountLinks.Where(a => depositsValueCodes.Contains(a.ValueCode))
                 .Select(a => new ValueCodeCreditDebit
                 {
                     ValueCode = a.ValueCode,
                     CreditAccount = a.CreditAccount,
                     DebitAccount = a.DebitAccount,

                 }).ToList();
        }

        /// <summary>
        /// One saved mapping from a value code to the credit and debit accounts that should replace
        /// a row's accounts.
        /// </summary>
        private sealed class ValueCodeCreditDebit
        {
            public string ValueCode { get; set; }

            public string CreditAccount { get; set; }

            public string DebitAccount { get; set; }
        }

        /// <summary>
        /// mdlDepositsToProcess holds the rows to post, and mdlDepositViews holds all displayed
        /// rows, which are updated in place. Vendors and customers are resolved for the whole batch
        /// before any deposit is posted, so prompts and new QuickBooks names can happen even for
        /// deposits that later fail. An exception thrown during that resolution escapes before
        /// anything is posted. Each deposit is then posted inside its own try, so one failure does
        /// not stop the others.
        /// </summary>
        public void PostDepositsToQB(List<MdlDepositView> mdlDepositsToProcess, List<MdlDepositView> mdlDepositViews)
        {
            var valueLinks = new List<MdlValueExternalLink>();
            var itemsToUpdate = new List<MdlItemsToUpdate>();
            var postedDeposits = new List<string>();
            var errorstring = new StringBuilder();

            // The result is keyed by payor id. Payors whose resolution yields no vendor are left
            // out, which later makes their deposits skip.
            var qbVendors = GetQbVendorsForDeposits(mdlDepositsToProcess, mdlDepositViews);

            // The result is keyed by "party id:case number", the same key
            // GetQbDepositfromDepositView uses for its lookup.
            var qbCustomers = GetQbCustomersForDeposits(mdlDepositsToProcess, mdlDepositViews);

            foreach (MdlDepositView depositFromView in mdlDepositsToProcess)
            {
                try
                {
                    var depositModel = depositFromView.DepositPayload;
                    // A row without a payload is skipped silently, and it is counted neither as
                    // posted nor as an error.
                    if (depositModel == null)
                    {
                        continue;
                    }
                    // Accounts edited on the view row are copied into the payload, because the
                    // payload is what gets turned into the QuickBooks deposit. A blank view value
                    // keeps the payload's own account.
                    if (!string.IsNullOrWhiteSpace(depositFromView.DebitAccount))
                    {
                        depositFromView.DepositPayload.DebitAccountCode = depositFromView.DebitAccount;
                    }
                    if (!string.IsNullOrWhiteSpace(depositFromView.CreditAccount))
                    {
                        depositFromView.DepositPayload.DepositRequest.CreditAccount = depositFromView.CreditAccount;
                    }
                    // A null result means the payor vendor or the customer was not resolved, for
                    // example after the user chose to do nothing. The deposit is then skipped
                    // without adding an error.
                    var qbDepositToPost = GetQbDepositfromDepositView(depositModel, qbVendors, qbCustomers);
                    if (qbDepositToPost == null) { continue; }
                    var depositPostResponse = _depositRepository.CreateDeposit(qbDepositToPost);
                    // Ties the request's value payment to the created QuickBooks deposit, so the
                    // link can be sent back after the loop.
                    var valueExternalLink = GetValueExternalLinkFromPostedDeposit(depositPostResponse, depositFromView.DepositPayload);
                    valueLinks.Add(valueExternalLink);
                    postedDeposits.Add(depositFromView.Id);

                    // Records the posted accounts against the deposit request id, stamped with the
                    // QuickBooks company name, for the UpdateCheckDeposit call after the loop.
                    itemsToUpdate.Add(new MdlItemsToUpdate
                    {
                        Amount = depositFromView.Amount,
                        CreditAccount = depositFromView.CreditAccount,
                        DebitAccount = depositFromView.DebitAccount,
                        CompanyId = Settings.QBCompanyName,
                        Id = depositFromView.DepositPayload.DepositRequest.Id
                    });                    
                }
                catch (Exception ex)
                {
                    // Each failure adds one line with case number, amount, party and message, and
                    // those lines form the exception thrown at the end.
                    errorstring.AppendLine(string.Format("CaseNo. : {0} || Amount: {1} || PartyName: {2} || ErrorMessage : {3}", depositFromView.CaseNumber, depositFromView.Amount, depositFromView.Party, ex.Message));
                }
            }
            // These three calls run even when nothing was posted, and they report only the
            // deposits that succeeded.
            _valravikApiTransactions.UpdateValueLink(new MdlPostNewValueLink { valueExternalLinks = valueLinks });
            _valravikApiTransactions.DeleteDepositQueue(postedDeposits);
            _valravikApiTransactions.UpdateCheckDeposit(new MdlUpdateCheckDeposit { ItemsToUpdate = itemsToUpdate }, true);
            // Posted rows are flagged and deselected in the caller's list, so a second run over
            // the selection leaves them out.
            mdlDepositViews.Where(a => postedDeposits.Contains(a.Id)).ToList().ForEach(a =>
            {
                a.IsPosted = true;
                a.IsSelected = false;
            });
            if (errorstring.Length > 0)
            {
                // The message starts with the number of deposits that did post, because those
                // deposits stay posted even though the call throws.
                throw new Exception($"Total Posted Deposits = {postedDeposits.Count} \n\n " + "Error Posting following Deposits \n " + $"{errorstring}");
            }
        }

        /// <summary>
        /// Builds one party-and-case pair per deposit and resolves each distinct pair once. A null
        /// result, for example from "do nothing", is not stored, so a later deposit with the same
        /// pair runs the lookup and prompt again.
        /// </summary>
        private Dictionary<string, QBCustomerJob> GetQbCustomersForDeposits(List<MdlDepositView> mdlDepositsToProcess, List<MdlDepositView> mdlDepositViews)
        {
            Dictionary<string, QBCustomerJob> returnData = new Dictionary<string, QBCustomerJob>();
            foreach (CaseParty caseParty in mdlDepositsToProcess.Select(a => new CaseParty { Party = a.DepositPayload.DepositRequest.Party, CaseNumber = a.DepositPayload.DepositRequest.CaseNumber }).ToList())
            {
                // Keyed by party id and case number, so a party on deposits for several cases gets
                // the job of each case.
                if (!returnData.Keys.Contains(caseParty.Party.Id + ":" + caseParty.CaseNumber))
                {
                    var customerToReturn = GetQBCustomer(caseParty.Party.Name, caseParty.CaseNumber);
                    if (customerToReturn != null)
                    {
                        // CustomerJob stays null when GetQBCustomer created no case job, which
                        // happens when the case number is blank.
                        var customerJob = new QBCustomerJob
                        {
                            Customer =
                                new QBIdentifier { ListID = customerToReturn.QbCustomer.ListID, FullName = customerToReturn.QbCustomer.FullName },
                            CustomerJob = customerToReturn.CustomerJob == null ? null :
                                new QBIdentifier { ListID = customerToReturn.CustomerJob.ListID, FullName = customerToReturn.CustomerJob.FullName }
                        };
                        returnData.Add(caseParty.Party.Id + ":" + caseParty.CaseNumber, customerJob);
                        if (customerToReturn.CustomerExtLink != null)
                        {
                            // Appends the new link to every deposit row whose party name matches.
                            // Name objects reached through those rows then carry the link, so a
                            // later lookup for another case of the same name finds it through
                            // GetCustomerByExtLinkId instead of prompting again.
                            UpdateNewCustomerLinkToAllExistingDeposits(customerToReturn.CustomerExtLink, mdlDepositViews);
                        }
                    }
                }
            }
            return returnData;
        }

        /// <summary>
        /// Matches rows on Party.Name.Id, which is the id CreateCustomerExtLink stores as NameId.
        /// It adds to an existing ExtLinks list or creates a new one.
        /// </summary>
        private void UpdateNewCustomerLinkToAllExistingDeposits(MdlNameExternalLink customerExtLink, List<MdlDepositView> mdlDepositViews)
        {
            mdlDepositViews.Where(a => a.DepositPayload.DepositRequest.Party.Name.Id == customerExtLink.NameId).ToList().ForEach(x =>
            {
                if (x.DepositPayload.DepositRequest.Party.Name.ExtLinks != null)
                {
                    x.DepositPayload.DepositRequest.Party.Name.ExtLinks.Add(customerExtLink);
                }
                else
                {
                    x.DepositPayload.DepositRequest.Party.Name.ExtLinks = new List<MdlNameExternalLink> { customerExtLink };
                }
            });
        }

        /// <summary>
        /// Resolves each distinct payor once, keyed by payor id. A vendor declined by the user is
        /// not stored, so the same payor is resolved again on its next deposit.
        /// </summary>
        private Dictionary<string, QBIdentifier> GetQbVendorsForDeposits(List<MdlDepositView> mdlDepositsToProcess, List<MdlDepositView> mdlDepositViews)
        {
            var returnData = new Dictionary<string, QBIdentifier>();
            foreach (MdlTransactionNames vendorName in mdlDepositsToProcess.Select(a => a.DepositPayload.DepositRequest.Payor).ToList())
            {
                if (!returnData.Keys.Contains(vendorName.Id))
                {
                    var (postedVendor, vendorExtLink) = GetQBVendor(vendorName);
                    if (postedVendor != null)
                    {
                        returnData.Add(vendorName.Id, new QBIdentifier { ListID = postedVendor.ListID, FullName = postedVendor.FullName });
                    }
                    if (vendorExtLink != null)
                    {
                        // Only a newly created link is propagated. When GetQBVendor found the
                        // vendor through an existing link, vendorExtLink is null.
                        UpdateNewVendorLinkToAllExistingDeposits(vendorExtLink, mdlDepositViews);
                    }
                }
            }
            return returnData;
        }

        /// <summary>
        /// Same propagation as for customers, but it matches the deposit's Payor, whose Id is the
        /// NameId set by AddVendorExternalLink.
        /// </summary>
        private void UpdateNewVendorLinkToAllExistingDeposits(MdlNameExternalLink vendorExtLink, List<MdlDepositView> mdlDepositViews)
        {
            mdlDepositViews.Where(a => a.DepositPayload.DepositRequest.Payor.Id == vendorExtLink.NameId).ToList().ForEach(x =>
            {
                if (x.DepositPayload.DepositRequest.Payor.ExtLinks != null)
                {
                    x.DepositPayload.DepositRequest.Payor.ExtLinks.Add(vendorExtLink);
                }
                else
                {
                    x.DepositPayload.DepositRequest.Payor.ExtLinks = new List<MdlNameExternalLink> { vendorExtLink };
                }
            });
        }

        /// <summary>
        /// For deposits, ExternalObjectId takes the deposit's ListID and TxnLineId takes its
        /// TransactionId. ValuePayment comes from the request's value payment, which must be
        /// present.
        /// </summary>
        private MdlValueExternalLink GetValueExternalLinkFromPostedDeposit(QBDeposit postedDeposit, MdlDepositPayload depositmodel)
        {
            return new MdlValueExternalLink
            {
                ExternalObjectId = postedDeposit.ListID,
                ExtProgramType = ExternalProgramType.QuickBooksDesktop,
                TxnLineId = postedDeposit.TransactionId,
                SyncStatus = SyncStatus.Active,
                LinkType = ValueLinkType.QBDeposit,
                ValuePayment = depositmodel.DepositRequest.ValuePayment.Id.ToString(),
                EditSequenceKey = postedDeposit.EditSequence,
                ExtProgramId = Settings.QBCompanyName
            };
        }

        /// <summary>
        /// Builds a deposit dated now for the request amount, using the check number as the
        /// reference. The debit account becomes the deposit-to account and the credit account
        /// becomes the line account. GetQBAccount throws for an unknown code, so a bad account ends
        /// up as an error line in PostDepositsToQB.
        /// </summary>
        private QBDeposit GetQbDepositfromDepositView(MdlDepositPayload depositmodel, Dictionary<string, QBIdentifier> qbVendors, Dictionary<string, QBCustomerJob> qbCustomers)
        {
            var qbDeposit = new QBDeposit
            {
                TransactionDate = DateTime.Now,
                Amount = depositmodel.DepositRequest.Amount,
                RefNumber = depositmodel.DepositRequest.CheckNumber
            };

            var debitAccount = GetQBAccount(depositmodel.DebitAccountCode);
            if (debitAccount != null)
            {
                qbDeposit.DepositToAccountRef = new QBIdentifier { FullName = debitAccount.FullName, ListID = debitAccount.ListID };
            }
            List<string> mofifiedMemoForDeposit = new List<string>();

            //for memo modification
            string ValueItemMemo = (depositmodel.DepositRequest != null) ? depositmodel.DepositRequest.Memo : "";
            if (!string.IsNullOrWhiteSpace(ValueItemMemo))
            {
                mofifiedMemoForDeposit.Add(ValueItemMemo);
            }
            // Only null is tested here. An empty case number is removed by the blank filter when
            // the parts are joined.
            if (depositmodel.DepositRequest.CaseNumber != null)
            {
                mofifiedMemoForDeposit.Add(depositmodel.DepositRequest.CaseNumber.ToString());
            }
            mofifiedMemoForDeposit.Add(depositmodel.DepositRequest.Party.Name.FullName);
            qbDeposit.Memo = Common.Truncate(string.Join("/", mofifiedMemoForDeposit.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray()), 4000);

            // A missing key yields a default KeyValuePair whose Value is null, and the check below
            // relies on that.
            var payorVendor = qbVendors.Where(a => a.Key == depositmodel.DepositRequest.Payor.Id).FirstOrDefault();
            var customerToReturn = qbCustomers.Where(a => a.Key == depositmodel.DepositRequest.Party.Id + ":" + depositmodel.DepositRequest.CaseNumber).FirstOrDefault();
            var customerJob = customerToReturn.Value;
            // The payor vendor only gates whether the deposit is built. What the deposit
            // references is the customer job, not the vendor.
            if (payorVendor.Value == null || customerJob == null)
            {
                return null;
            }
            if (customerJob != null)
            {
                // The deposit's customer reference is the case job under the customer, not the
                // customer itself.
                qbDeposit.CustomerEntityRef = new QBIdentifier
                {
                    ListID = customerJob.CustomerJob.ListID,
                    FullName = customerJob.CustomerJob.FullName
                };
            }

            // The request's credit account, possibly replaced in PostDepositsToQB from the view
            // row, becomes the line account.
            var creditAccount = GetQBAccount(depositmodel.DepositRequest.CreditAccount);
            if (creditAccount != null)
            {
                qbDeposit.LineAccountRef = new QBIdentifier { FullName = creditAccount.FullName, ListID = creditAccount.ListID };
            }
            return qbDeposit;
        }

        /// <summary>
        /// Checks whose payee is also the party are posted with the QuickBooks customer as payee,
        /// and all other checks are posted with a vendor as payee. Each PostChecks call throws if
        /// any check in its batch failed, so a failure in an earlier batch stops the later batches
        /// from being posted.
        /// </summary>
        public void PostChecksToQB(List<MdlCheckView> mdlChecksToProcess, bool combinePayee, List<MdlCheckView> mdlCheckViews)
        {
            //code to create check with the one to one mapping for the check View, we will check for the party payee. if they are same we will create the
            //vendor or customer entity with the name of the payee + Party..
            var checksWithSameCustmerAndPayee = mdlChecksToProcess.Where(x =>
                x.CheckPayload.CheckRequest.Payee.Id == x.CheckPayload.CheckRequest.Party.Name.Id).ToList();
            // This group is handled first, before the vendor-payee checks.
            if (checksWithSameCustmerAndPayee.Any())
            {
                ProcessChecksWithSameCustmerAndPayee(checksWithSameCustmerAndPayee, mdlCheckViews, combinePayee);
            }

            //We will remove the checksWithSameCustmerAndPayee from the list of all checks..
            var checksWithSameCustmerAndPayeeIds = checksWithSameCustmerAndPayee.Select(a => a.Id).ToList();
            // Removes the customer-payee checks by row id, leaving the checks that need a vendor
            // payee.
            var checksWithNormalPartyAndPayee = mdlChecksToProcess.Where(a => !checksWithSameCustmerAndPayeeIds.Contains(a.Id)).ToList();
            if (combinePayee)
            {
                // With combinePayee, every check to the same payee id on the same credit account
                // becomes one check with one expense line per request. Three requests of 100, 50
                // and 25 to one payee from one account produce a single check of 175.
                foreach (var sameAccount in checksWithNormalPartyAndPayee.GroupBy(a => a.CreditAccount))
                {
                    // Each credit-account group is its own PostChecks call, with one dictionary
                    // entry, and so one check, per payee id.
                    PostChecks(sameAccount.GroupBy(a => a.CheckPayload.CheckRequest.Payee.Id).ToDictionary(a => a.Key, a => a.ToList()), mdlCheckViews);
                }
            }
            else
            {
                // Without combinePayee, every request becomes its own check.
                CreateDictionaryFromChecksViewAndPostChecks(checksWithNormalPartyAndPayee, mdlCheckViews);

            }
        }

        private void ProcessChecksWithSameCustmerAndPayee(List<MdlCheckView> checksWithSameCustmerAndPayee, List<MdlCheckView> mdlCheckViews, bool combinePayee)
        {
            if (combinePayee)
            {
                // Same-party groups are keyed by party id, one post for each credit account.
                // GetQBCheckFromCheckView relies on key equal to party id to choose the customer
                // as payee.
                foreach (var sameAccount in checksWithSameCustmerAndPayee.GroupBy(a => a.CreditAccount))
                {
                    Dictionary<string, List<MdlCheckView>> cheksToPost = sameAccount.GroupBy(a => a.CheckPayload.CheckRequest.Party.Id).ToDictionary(a => a.Key, a => a.ToList());
                    PostChecks(cheksToPost, mdlCheckViews, true);
                }
            }
            else
            {
                // One check per request, keyed by party id, so that GetQBCheckFromCheckView takes
                // the customer branch.
                foreach (var checkFromView in checksWithSameCustmerAndPayee)
                {
                    Dictionary<string, List<MdlCheckView>> cheksToPost = new Dictionary<string, List<MdlCheckView>>();
                    cheksToPost.Add(checkFromView.CheckPayload.CheckRequest.Party.Id, new List<MdlCheckView> { checkFromView });
                    // Passing true makes PostChecks skip vendor resolution, since these checks pay
                    // a customer.
                    PostChecks(cheksToPost, mdlCheckViews, true);
                }
            }
        }

        /// <summary>
        /// Copies ValuePaymentId from the lines that were sent onto the lines QuickBooks returned,
        /// matching on Memo and Value. This lets GetValueExternalLinkFromPostedCheck find each
        /// returned line by value payment id. If two sent lines share a memo and amount, both
        /// returned lines get the first line's id. The in modifier only stops the list reference
        /// from being reassigned; the line objects are still changed.
        /// </summary>
        private void MapExpenseLines(List<QBExpenseLine> withTransactionid, in List<QBExpenseLine> fromQB)
        {
            foreach (QBExpenseLine expenseLineFromQB in fromQB)
            {
                var x = withTransactionid.Find(x => x.Memo == expenseLineFromQB.Memo && x.Value == expenseLineFromQB.Value);
                if (x != null)
                {
                    expenseLineFromQB.ValuePaymentId = x.ValuePaymentId; ;
                }
            }
        }

        /// <summary>
        /// Each dictionary entry becomes one check. The key is a vendor payee id, or a party id
        /// when samePartyPayee is set, and the value holds the requests combined into that check.
        /// Names are resolved for the whole batch first, then each check is posted in its own try.
        /// After the loop, value links and queue deletion cover only the checks that succeeded.
        /// </summary>
        private void PostChecks(Dictionary<string, List<MdlCheckView>> cheksToPost, List<MdlCheckView> mdlCheckViews, bool samePartyPayee = false)
        {
            var valueLinks = new List<MdlValueExternalLink>();
            var postedChecks = new List<string>();
            var errorstring = new StringBuilder();
            Log.Info("Check Export");
            // Get all the vendors needed to post checks
            var qbVendors = samePartyPayee ? new Dictionary<string, QBIdentifier> { } : GetVendorsFromQB(cheksToPost, mdlCheckViews);

            // Get all the customers needed to  post checks
            var qbCustomers = GetCustomersFromQB(cheksToPost, mdlCheckViews);
            foreach (var checkToPost in cheksToPost)
            {
                try
                {
                    var qbCheckToCreate = GetQBCheckFromCheckView(checkToPost, qbVendors, qbCustomers);
                    // Null means a vendor or customer was missing. The check is skipped without
                    // adding an error line, and its requests stay in the queue.
                    if (qbCheckToCreate == null)
                    {
                        continue;
                    }

                    var checkPostResponse = _checkRepository.CreateCheck(qbCheckToCreate);

                    var expenseLinesFromQB = checkPostResponse.ExpenseLines;
                    MapExpenseLines(qbCheckToCreate.ExpenseLines, in expenseLinesFromQB);

                    // The logged amount is the sum of the rows' view Amount values.
                    Log.Info($"Exported Check with Payee : {checkToPost.Key} and Amount : {checkToPost.Value.Sum(a => a.Amount)}");
                    
                    // Produces one value link for each request in the combined check.
                    var valueExternalLink = GetValueExternalLinkFromPostedCheck(checkPostResponse, checkToPost.Value.Select(a => a.CheckPayload).ToList());
                    valueLinks.AddRange(valueExternalLink);
                    postedChecks.AddRange(checkToPost.Value.Select(a => a.Id).ToList());
                }
                catch (Exception ex)
                {
                    // A combined check is reported by its first row's payee and by the total of
                    // all its rows.
                    errorstring.AppendLine($"Payee : {checkToPost.Value.First().Payee} || Amount: {checkToPost.Value.Sum(a => a.Amount)} || ErrorMessage : {ex.Message}");
                }
            }
            Log.Info("Add Update Value link to Valravik");
            // Runs even when nothing was posted. Unlike the deposit flow, no UpdateCheckDeposit
            // call follows.
            _valravikApiTransactions.UpdateValueLink(new MdlPostNewValueLink { valueExternalLinks = valueLinks });
            Log.Info($"Delete Check From Queue");
            _valravikApiTransactions.DeleteCheckQueue(postedChecks);
            // Flags and deselects posted rows in the caller's full list, so they are not selected
            // again.
            mdlCheckViews.Where(a => postedChecks.Contains(a.Id)).ToList().ForEach(a =>
            {
                a.IsPosted = true;
                a.IsSelected = false;
            });
            if (errorstring.Length > 0)
            {
                // The message starts with the count of posted checks, because those checks stay
                // posted even though the call throws.
                string error = $"Total Posted Checks = {postedChecks.Count} \n\n " + "Error Posting following Checks \n " + $"{errorstring}";
                Log.Info(error);
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Resolves each distinct payee once, keyed by payee id, and propagates any new link to all
        /// check rows. A declined vendor is not stored.
        /// </summary>
        private Dictionary<string, QBIdentifier> GetVendorsFromQB(Dictionary<string, List<MdlCheckView>> cheksToPost, List<MdlCheckView> mdlCheckViews)
        {
            var returnData = new Dictionary<string, QBIdentifier>();
            foreach (var vendorName in GetUniqueVendorsListFromChecks(cheksToPost))
            {
                if (!returnData.Keys.Contains(vendorName.Id))
                {
                    var (postedVendor, vendorExtLink) = GetQBVendor(vendorName);
                    if (postedVendor != null)
                    {
                        returnData.Add(vendorName.Id, new QBIdentifier { ListID = postedVendor.ListID, FullName = postedVendor.FullName });
                    }
                    if (vendorExtLink != null)
                    {
                        UpdateNewVendorLinkToAllExistingChecks(vendorExtLink, mdlCheckViews);
                    }
                }
            }
            return returnData;
        }

        /// <summary>
        /// Matches rows on the request's Payee id, which equals NameId as set by
        /// AddVendorExternalLink, and adds the link to the payee's ExtLinks list or creates one.
        /// </summary>
        private void UpdateNewVendorLinkToAllExistingChecks(MdlNameExternalLink vendorExtLink, List<MdlCheckView> mdlCheckViews)
        {
            mdlCheckViews.Where(a => a.CheckPayload.CheckRequest.Payee.Id == vendorExtLink.NameId).ToList().ForEach(a =>
            {
                if (a.CheckPayload.CheckRequest.Payee.ExtLinks != null)
                {
                    a.CheckPayload.CheckRequest.Payee.ExtLinks.Add(vendorExtLink);
                }
                else
                {
                    a.CheckPayload.CheckRequest.Payee.ExtLinks = new List<MdlNameExternalLink> { vendorExtLink };
                }
            });
        }

        /// <summary>
        /// Collects payees across all entries, keeping the first object seen for each id. Rows
        /// without a payload or request are ignored.
        /// </summary>
        private static List<MdlTransactionNames> GetUniqueVendorsListFromChecks(Dictionary<string, List<MdlCheckView>> cheksToPost)
        {
            var vendorList = new List<MdlTransactionNames>();
            foreach (var checkItem in cheksToPost)
            {
                checkItem.Value.Where(a => a.CheckPayload != null && a.CheckPayload.CheckRequest != null)
                    .Select(a => a.CheckPayload.CheckRequest.Payee).ToList().ForEach(a =>
                    {
                        if (!vendorList.Any(v => v.Id == a.Id))
                        {
                            vendorList.Add(a);
                        }
                    });
            }
            return vendorList;
        }

        /// <summary>
        /// Deduplicated by case and party, and keyed here by party id and case number, so a party
        /// on checks for several cases gets the job of each case.
        /// </summary>
        private Dictionary<string, QBCustomerJob> GetCustomersFromQB(Dictionary<string, List<MdlCheckView>> cheksToPost, List<MdlCheckView> mdlCheckViews)
        {
            var returnData = new Dictionary<string, QBCustomerJob>();
            foreach (var customerName in GetUniqueCustomersListFromChecks(cheksToPost))
            {
                // A pair that resolved to null is not stored, so another occurrence of the same
                // pair would prompt again.
                if (!returnData.ContainsKey(customerName.Party.Id + ":" + customerName.CaseNumber))
                {
                    var customerToReturn = GetQBCustomer(customerName.Party.Name, customerName.CaseNumber);
                    if (customerToReturn != null)
                    {
                        var customerJob = new QBCustomerJob
                        {
                            Customer = new QBIdentifier { ListID = customerToReturn.QbCustomer.ListID, FullName = customerToReturn.QbCustomer.FullName },
                            CustomerJob = customerToReturn.CustomerJob == null ? null : new QBIdentifier { ListID = customerToReturn.CustomerJob.ListID, FullName = customerToReturn.CustomerJob.FullName }
                        };
                        returnData.Add(customerName.Party.Id + ":" + customerName.CaseNumber, customerJob);
                        if (customerToReturn.CustomerExtLink != null)
                        {
                            // Lets later lookups of the same party name through these check rows
                            // use the new link instead of matching by name.
                            UpdateNewCustomerLinkToAllExistingChecks(customerToReturn.CustomerExtLink, mdlCheckViews);
                        }
                    }
                }
            }
            return returnData;
        }

        /// <summary>
        /// Matches rows on Party.Name.Id and adds the link to that name's ExtLinks list, creating
        /// the list when needed.
        /// </summary>
        private void UpdateNewCustomerLinkToAllExistingChecks(MdlNameExternalLink customerExtLink, List<MdlCheckView> mdlCheckViews)
        {
            mdlCheckViews.Where(a => a.CheckPayload.CheckRequest.Party.Name.Id == customerExtLink.NameId).ToList().ForEach(a =>
            {
                if (a.CheckPayload.CheckRequest.Party.Name.ExtLinks != null)
                {
                    a.CheckPayload.CheckRequest.Party.Name.ExtLinks.Add(customerExtLink);
                }
                else
                {
                    a.CheckPayload.CheckRequest.Party.Name.ExtLinks = new List<MdlNameExternalLink> { customerExtLink };
                }
            });
        }

        /// <summary>
        /// Keeps one pair per case number and party id. The pair uses the view's CaseNumber, which
        /// FillChecks copies from CheckRequest.CaseNumber, so it lines up with the request-based
        /// keys used in GetQBCheckFromCheckView.
        /// </summary>
        private static List<CaseParty> GetUniqueCustomersListFromChecks(Dictionary<string, List<MdlCheckView>> cheksToPost)
        {
            var caseList = new List<CaseParty>();
            foreach (var checkItem in cheksToPost)
            {
                foreach (var caseParty in checkItem.Value.Where(a => a.CheckPayload != null && a.CheckPayload.CheckRequest != null)
                    .Select(a => new CaseParty { CaseNumber = a.CaseNumber, Party = a.CheckPayload.CheckRequest.Party }).ToList())
                {
                    if (!caseList.Any(a => a.CaseNumber == caseParty.CaseNumber && a.Party.Id == caseParty.Party.Id))
                    {
                        caseList.Add(caseParty);
                    }
                }
            }
            return caseList;
        }

        /// <summary>
        /// For checks, ExternalObjectId takes the check's TransactionId, whereas deposits use
        /// ListID. TxnLineId comes from the expense line that MapExpenseLines tagged with the
        /// request's value payment id, and it is empty when no line matched. Every link from one
        /// check shares that check's EditSequence.
        /// </summary>
        private List<MdlValueExternalLink> GetValueExternalLinkFromPostedCheck(QBCheck postedCheck, List<MdlCheckPayload> mdlCheckPayloads)
        {
            var returnList = new List<MdlValueExternalLink>();
            foreach (var checkRequest in mdlCheckPayloads)
            {
                var valuePaymentIdString = checkRequest.CheckRequest.ValuePayment.Id.ToString();
                var expenseLineObject = postedCheck.ExpenseLines.Find(x => x.ValuePaymentId == valuePaymentIdString);
                returnList.Add(new MdlValueExternalLink
                {
                    ExternalObjectId = postedCheck.TransactionId,
                    ExtProgramType = ExternalProgramType.QuickBooksDesktop,
                    TxnLineId = expenseLineObject != null ? expenseLineObject.TransactionLineId : "",
                    SyncStatus = SyncStatus.Active,
                    LinkType = ValueLinkType.QBCheck,
                    ValuePayment = checkRequest.CheckRequest.ValuePayment.Id.ToString(),
                    EditSequenceKey = postedCheck.EditSequence,
                    ExtProgramId = Settings.QBCompanyName
                });
            }
            return returnList;
        }

        /// <summary>
        /// The first row's credit account is the bank account for the whole check, which holds
        /// because combined groups share a credit account. The payee is the customer when the key
        /// is the party id, and the vendor otherwise. A missing customer throws, while a missing
        /// vendor or case job returns null. The amount is the sum of the request amounts, and each
        /// request becomes one expense line.
        /// </summary>
        private QBCheck GetQBCheckFromCheckView(KeyValuePair<string, List<MdlCheckView>> checkToCreate, Dictionary<string, QBIdentifier> vendors, Dictionary<string, QBCustomerJob> customers)
        {
            var qBCheck = new QBCheck
            {
                TransactionDate = DateTime.Now
            };

            // Get QB account
            var account = GetQBAccount(checkToCreate.Value.First().CreditAccount);
            if (account != null)
            {
                qBCheck.AccountRef = new QBIdentifier { ListID = account.ListID, FullName = account.FullName };
            }

            #region Add QB Vendor or Customer

            // Keys built by ProcessChecksWithSameCustmerAndPayee are party ids, and keys from the
            // other paths are payee ids.
            if (checkToCreate.Key == checkToCreate.Value.First().CheckPayload.CheckRequest.Party.Id)
            {
                var customerToReturn = customers.FirstOrDefault(a =>
                    a.Key == checkToCreate.Value.First().CheckPayload.CheckRequest.Party.Id + ":" + checkToCreate.Value.First().CheckPayload.CheckRequest.CaseNumber);
                if (customerToReturn.Value == null)
                {
                    // Unlike a missing vendor, a missing customer here becomes an error line in
                    // PostChecks rather than a silent skip.
                    throw new Exception("Error Adding customer.");
                }
                qBCheck.PayeeEntityRef = new QBIdentifier
                {
                    ListID = customerToReturn.Value.Customer.ListID,
                    FullName = customerToReturn.Value.Customer.FullName
                };
            }
            else
            {
                var vendor = vendors.FirstOrDefault(a => a.Key == checkToCreate.Value.First().CheckPayload.CheckRequest.Payee.Id);
                if (vendor.Value == null) { return null; }
                qBCheck.PayeeEntityRef = new QBIdentifier { ListID = vendor.Value.ListID, FullName = vendor.Value.FullName };
            }

            #endregion Add QB Vendor or Customer

            // The total uses the request amounts from the payloads, not the view's Amount values.
            qBCheck.Amount = checkToCreate.Value.Sum(a => a.CheckPayload.CheckRequest.Amount);

            //for memo modification
            List<string> mofifiedMemo = new List<string>();
            // The check memo always starts with the first request's item memo. Case and party are
            // added only for a single-request check. For example, memo "Fee", case "123" and party
            // "P" give "Fee / 123 / P", while a combined check gets only "Fee".
            if (checkToCreate.Value.First().CheckPayload.CheckRequest.ValueItem != null)
            {
                mofifiedMemo.Add(checkToCreate.Value.First().CheckPayload.CheckRequest.ValueItem.Memo);
            }
            if (checkToCreate.Value.Count == 1)
            {
                if (checkToCreate.Value.First().CheckPayload.CheckRequest.CaseNumber != null)
                {
                    mofifiedMemo.Add(checkToCreate.Value.First().CheckPayload.CheckRequest.CaseNumber.ToString());
                }
                mofifiedMemo.Add(checkToCreate.Value.First().CheckPayload.CheckRequest.Party.Name.FullName);
            }
            qBCheck.Memo = Common.Truncate(string.Join(" / ", mofifiedMemo.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray()), 4000);

            // Get all the expenses to add
            var qbExpenseLines = new List<QBExpenseLine>();
            foreach (MdlCheckView checkRequest in checkToCreate.Value)
            {
                var qbExpenseLine = new QBExpenseLine();
                // This id is what MapExpenseLines copies onto the line QuickBooks returns.
                qbExpenseLine.ValuePaymentId = checkRequest.ValuePaymentId;

                //for memo modification
                List<string> mofifiedMemoForExpenseLines = new List<string>();
                mofifiedMemoForExpenseLines.Add(checkRequest.CheckPayload.CheckRequest.ValueItem.Memo);
                if (checkRequest.CheckPayload.CheckRequest.CaseNumber != null)
                {
                    mofifiedMemoForExpenseLines.Add(checkRequest.CheckPayload.CheckRequest.CaseNumber.ToString());
                }
                mofifiedMemoForExpenseLines.Add(checkRequest.CheckPayload.CheckRequest.Party.Name.FullName);
                string Memo = Common.Truncate(string.Join(" / ", mofifiedMemoForExpenseLines.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray()), 4000);
                qbExpenseLine.Memo = Memo;

                // The request's debit account is the expense account for its line. An unknown code
                // throws through GetQBAccount.
                var expenseAccount = GetQBAccount(checkRequest.DebitAccount);
                if (expenseAccount != null)
                {
                    qbExpenseLine.AccountRef = new QBIdentifier { ListID = expenseAccount.ListID, FullName = expenseAccount.FullName };
                }
                qbExpenseLine.Value = checkRequest.CheckPayload.CheckRequest.Amount;
                var customerToReturn = customers.FirstOrDefault(a => a.Key == checkRequest.CheckPayload.CheckRequest.Party.Id + ":" + checkRequest.CheckPayload.CheckRequest.CaseNumber);
                // One request without a resolved customer drops the whole check, even if the other
                // lines resolved.
                if (customerToReturn.Value == null)
                {
                    return null;
                }
                qbExpenseLine.CustomerRef = new QBIdentifier
                {
                    ListID = customerToReturn.Value.CustomerJob.ListID,
                    FullName = customerToReturn.Value.CustomerJob.FullName
                };
                qbExpenseLines.Add(qbExpenseLine);
            }
            qBCheck.ExpenseLines = qbExpenseLines;
            return qBCheck;
        }

        /// <summary>
        /// One single-entry dictionary per check, keyed by payee id, so each check is posted in its
        /// own PostChecks call.
        /// </summary>
        private void CreateDictionaryFromChecksViewAndPostChecks(List<MdlCheckView> mdlChecksToProcess, List<MdlCheckView> mdlCheckViews)
        {
            foreach (var checkView in mdlChecksToProcess)
            {
                Dictionary<string, List<MdlCheckView>> cheksToPost = new Dictionary<string, List<MdlCheckView>>();
                cheksToPost.Add(checkView.CheckPayload.CheckRequest.Payee.Id, new List<MdlCheckView> { checkView });
                PostChecks(cheksToPost, mdlCheckViews);
            }
        }

        #region Customer Vendor Methods..

        /// <summary>
        /// Tries an existing link first, then a name match that asks the user, then creates a new
        /// customer, and finally finds or creates the case job. A name match returns straight from
        /// the prompt, which also handles the job and may return null. Persons are matched by full
        /// name and others by last name, cut to 41 characters.
        /// </summary>
        private QBCustomerJobLink GetQBCustomer(MdlTransactionNames party, string caseNumber)
        {
            QBCustomerJobLink qbCustomerJobLink = new QBCustomerJobLink();

            Log.Info($"Get or Add Customer : {party.FullName}");
            //Get the ext link for customer id
            if (party.ExtLinks != null)
            {
                // Stays null when the party has no link for this company or the linked customer is
                // not found.
                qbCustomerJobLink.QbCustomer = GetCustomerByExtLinkId(party);
            }

            // Try to find a customer with the matching name
            if (qbCustomerJobLink.QbCustomer == null)
            {
                qbCustomerJobLink.QbCustomer = _customerRepository.GetCustomerByName(Common.Truncate(party.IsPerson ? party.FullName : party.LastName, 41)).FirstOrDefault();
                if (qbCustomerJobLink.QbCustomer != null)
                {
                    // The prompt result is returned as is, so the steps below do not run for a
                    // name match.
                    return PromptUserToLinkExistingOrCreateNewCustomer(qbCustomerJobLink.QbCustomer, party, caseNumber);
                }
            }

            // If no customer was found add a new one and create ext link
            if (qbCustomerJobLink.QbCustomer == null)
            {
                // AddNewCustomer throws rather than returning null when QuickBooks does not add
                // the customer.
                qbCustomerJobLink.QbCustomer = AddNewCustomer(party, caseNumber);
                if (qbCustomerJobLink.QbCustomer != null)
                {
                    // The link is saved to the backend at once, before any transaction is posted.
                    qbCustomerJobLink.CustomerExtLink = CreateCustomerExtLink(party, qbCustomerJobLink.QbCustomer);
                }
            }

            // look for case sub customer
            if (!string.IsNullOrWhiteSpace(caseNumber))
            {
                // With a blank case number there is no job, and CustomerJob stays null.
                qbCustomerJobLink.CustomerJob = FindCreateCustomerJob(caseNumber, qbCustomerJobLink.QbCustomer);
            }

            return qbCustomerJobLink;
        }

        /// <summary>
        /// Looks for the job by "parent full name:case number", for example customer C with case
        /// 123 gives "C:123". It returns the first match and creates the job only when none exists.
        /// </summary>
        private QBCustomer FindCreateCustomerJob(string caseNumber, QBCustomer qbCustomer)
        {
            var customerJobAs = $"{qbCustomer.FullName}:{caseNumber}";
            Log.Info($"Create or Find customer job : {customerJobAs}");
            // Try to find a customer with the matching name
            var customer = _customerRepository.GetCustomerByName(customerJobAs).FirstOrDefault();
            if (customer != null)
            {
                return customer;
            }
            customer = CreateCustomerJob(qbCustomer, caseNumber);
            return customer;
        }

        /// <summary>
        /// The user chooses between linking the matched customer, adding a new one, or doing
        /// nothing. "Do nothing" returns null.
        /// </summary>
        private QBCustomerJobLink PromptUserToLinkExistingOrCreateNewCustomer(QBCustomer qbCustomer, MdlTransactionNames party, string caseNumber)
        {
            QBCustomerJobLink qbCustomerJobLink = new QBCustomerJobLink();

            // Execution waits here for the user's choice.
            ButtonAction buttonAction = frmCustomerVendorPopup.ShowMessage($"Customer: {qbCustomer.FullName}");
            if (ButtonAction.DoNothing == buttonAction)
            {
                return null;
            }

            //Link existing customer to party
            if (ButtonAction.LinkExisting == buttonAction)
            {
                qbCustomerJobLink.QbCustomer = qbCustomer;
                qbCustomerJobLink.CustomerExtLink = CreateCustomerExtLink(party, qbCustomer);
            }

            if (ButtonAction.AddNew == buttonAction)
            {
                qbCustomerJobLink.QbCustomer = AddNewCustomer(party, caseNumber);
                if (qbCustomerJobLink.QbCustomer != null)
                {
                    qbCustomerJobLink.CustomerExtLink = CreateCustomerExtLink(party, qbCustomerJobLink.QbCustomer);
                }
            }

            if (!string.IsNullOrWhiteSpace(caseNumber))
            {
                // When the choice did not set a customer, the job is built under the matched
                // customer instead.
                qbCustomerJobLink.CustomerJob = FindCreateCustomerJob(caseNumber, qbCustomerJobLink.QbCustomer ?? qbCustomer);
            }

            return qbCustomerJobLink;
        }

        /// <summary>
        /// Uses the first customer-type link for the current QuickBooks company. It returns null
        /// when there is no such link or its object id is empty.
        /// </summary>
        private QBCustomer GetCustomerByExtLinkId(MdlTransactionNames party)
        {
            var customerLink = party.ExtLinks.Where(st => st.ExtProgramId == Settings.QBCompanyName && st.LinkType == QBLinkType.QBCustomer).FirstOrDefault();
            if (customerLink != null && !string.IsNullOrEmpty(customerLink.ExternalObjectId))
            {
                return _customerRepository.GetCustomerByNameId(customerLink.ExternalObjectId).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Adds the built customer and throws when the repository returns null, so callers either
        /// get a customer or an exception.
        /// </summary>
        private QBCustomer AddNewCustomer(MdlTransactionNames party, string caseNumber)
        {
            QBCustomer newCustomerToCreate = GetQBCustomerFromTransactionNames(party, caseNumber);
            var postedVendor = _customerRepository.AddCustomer(newCustomerToCreate);
            if (postedVendor == null)
            {
                throw new Exception("Error adding Customer");
            }
            return postedVendor;
        }

        /// <summary>
        /// The link records the party name id and the QuickBooks ListID for the current company. It
        /// is stored in the backend, and the name is removed from the name queue, before the link
        /// is returned.
        /// </summary>
        private MdlNameExternalLink CreateCustomerExtLink(MdlTransactionNames party, QBCustomer qbCustomer)
        {
            var customerLink = new MdlNameExternalLink
            {
                LinkType = QBLinkType.QBCustomer,
                EditSequenceKey = "",
                SyncOption = 1,
                NameId = party.Id,
                ExternalObjectId = qbCustomer.ListID,
                ExtProgramType = 1,
                ExtProgramId = Settings.QBCompanyName,
                SyncStatus = 0
            };

            AddNameLinkAndRemoveNameFromQueue(customerLink);
            return customerLink;
        }

        /// <summary>
        /// The same object is sent as the job: its FullName becomes the case number, and ParentRef
        /// names the former full name. Errors are logged, then rethrown.
        /// </summary>
        private QBCustomer CreateCustomerJob(QBCustomer qbCustomer, string caseNumber)
        {
            try
            {
                var parentFullName = qbCustomer.FullName;

                qbCustomer.FullName = caseNumber;
                qbCustomer.ParentRef = new QBIdentifier { FullName = parentFullName };
                var newCustomerJob = _customerRepository.AddCustomer(qbCustomer);
                return newCustomerJob;
            }
            catch (Exception ex)
            {
                Log.Error("Error Adding Customer Job", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Person parties use their full name and others their last name, made unique by
        /// GetUniqueName. First and last names are cut to 25 characters and the middle name to 5.
        /// The address is the default one, otherwise the first in the list.
        /// </summary>
        private QBCustomer GetQBCustomerFromTransactionNames(MdlTransactionNames party, string caseNumber)
        {
            string fullName = GetUniqueName(party.IsPerson ? party.FullName : party.LastName, party.ReferenceID, false);
            var customerToCreate = new QBCustomer
            {
                FullName = fullName,
                FirstName = Common.Truncate(party.FirstName, 25),
                MiddleName = Common.Truncate(party.MiddleName, 5),
                LastName = Common.Truncate(party.LastName, 25),
                IsActive = true
            };

            MdlAddress address = (party.DefaultAddress != null) ? party.DefaultAddress : null;
            if (address == null && party.Addresses != null && party.Addresses.Any())
            {
                address = party.Addresses.First();
            }
            // CompanyName uses the last-first form of the name, cut to 41 characters, and it
            // decides the address layout below.
            customerToCreate.CompanyName = Common.Truncate(party.LastFirstFullName, 41);

            if (party.Prefix != null && party.Prefix.ContainsKey("Title"))
            {
                customerToCreate.Salutation = Convert.ToString(party.Prefix["Title"]);
            }

            if (address != null)
            {
                customerToCreate.ShippingAddress = new QBAddress
                {
                    City = address.City,
                    State = address.State,
                    PostalCode = address.Zipcode,
                    Country = address.Country
                };
                // With no company name, the two street lines fill Addr1 and Addr2. Otherwise the
                // company name takes Addr1 and the street lines move down one place.
                if (string.IsNullOrEmpty(customerToCreate.CompanyName))
                {
                    customerToCreate.ShippingAddress.Addr1 = Common.Truncate(address.Address1, 41);
                    customerToCreate.ShippingAddress.Addr2 = Common.Truncate(address.Address2, 41);
                }
                else
                {
                    customerToCreate.ShippingAddress.Addr1 = customerToCreate.CompanyName;
                    customerToCreate.ShippingAddress.Addr2 = Common.Truncate(address.Address1, 41);
                    customerToCreate.ShippingAddress.Addr3 = Common.Truncate(address.Address2, 41);
                }
                // Billing and shipping share one address object.
                customerToCreate.BillingAddress = customerToCreate.ShippingAddress;
            }

            if (party.Phones != null)
            {
                customerToCreate.Phone = Common.GetFirstNumber(party.IsPerson, party.Phones);
                customerToCreate.AltPhone = Common.GetSecondNumber(party.IsPerson, party.Phones);
                customerToCreate.Fax = Common.GetFaxNumber(party.Phones);
            }
            // Email is an empty string when the party has no first email.
            customerToCreate.Email = party.FirstEmail == null ? "" : party.FirstEmail.Account;

            if (!string.IsNullOrWhiteSpace(caseNumber))
            {
                customerToCreate.CaseNumber = caseNumber;
            }

            return customerToCreate;
        }

        /// <summary>
        /// Returns the vendor and any newly created link. A vendor found through an existing link
        /// comes back with a null link, and "do nothing" returns two nulls. Any other prompt
        /// choice, or no name match at all, leads to adding a new vendor. Persons are matched by
        /// full name and others by last name, cut to 41 characters.
        /// </summary>
        private (ACVendor qbVendor, MdlNameExternalLink vendorExtLink) GetQBVendor(MdlTransactionNames vendor)
        {
            Log.Info($"Get or Add Vendor : {vendor.FullName}");

            ACVendor qbVendor = null;

            MdlNameExternalLink vendorExtLink = null;

            // Get the ext link for vendor id
            if (vendor.ExtLinks != null)
            {
                var vedorLink = vendor.ExtLinks.Where(st => st.ExtProgramId == Settings.QBCompanyName && st.LinkType == QBLinkType.QBVendor).FirstOrDefault();
                if (vedorLink != null && !string.IsNullOrEmpty(vedorLink.ExternalObjectId))
                {
                    qbVendor = _vendorRepository.GetVendorByListId(vedorLink.ExternalObjectId).FirstOrDefault();
                }
                if (qbVendor != null)
                {
                    // The party is already linked, so there is no new link to store or propagate.
                    return (qbVendor, vendorExtLink);
                }
            }

            // Try to find a vendor with the matching name
            if (qbVendor == null)
            {
                qbVendor = _vendorRepository.GetVendorByFullName(Common.Truncate(vendor.IsPerson ? vendor.FullName : vendor.LastName, 41)).FirstOrDefault();
            }

            // if we found a vendor try to link and sync to the database and transactions
            if (qbVendor != null)
            {
                ButtonAction buttonAction = frmCustomerVendorPopup.ShowMessage($"Vendor: {qbVendor.FullName}");
                if (ButtonAction.DoNothing == buttonAction)
                {
                    return new ValueTuple<ACVendor, MdlNameExternalLink>(null, null);
                }
                //Link existing vendor to party
                if (ButtonAction.LinkExisting == buttonAction)
                {
                    vendorExtLink = AddVendorExternalLink(vendor, qbVendor);
                    return (qbVendor, vendorExtLink);
                }
            }

            // Otherwise add a new vendor and create ext link
            qbVendor = AddNewVendor(vendor);
            if (qbVendor != null)
            {
                vendorExtLink = AddVendorExternalLink(vendor, qbVendor);
            }
            return (qbVendor, vendorExtLink);
        }

        /// <summary>
        /// Same as CreateCustomerExtLink but with the vendor link type. It is stored, and the name
        /// is dequeued, before returning.
        /// </summary>
        private MdlNameExternalLink AddVendorExternalLink(MdlTransactionNames vendor, ACVendor qbVendor)
        {
            var vendorLink = new MdlNameExternalLink
            {
                LinkType = QBLinkType.QBVendor,
                EditSequenceKey = "",
                SyncOption = 1,
                NameId = vendor.Id,
                ExternalObjectId = qbVendor.ListID,
                ExtProgramType = 1,
                ExtProgramId = Settings.QBCompanyName,
                SyncStatus = 0
            };
            AddNameLinkAndRemoveNameFromQueue(vendorLink);
            return vendorLink;
        }

        /// <summary>
        /// If the first add returns nothing, the name object's FullName gets " (ReferenceID)"
        /// appended, for example P becomes "P (42)", and the add is retried. Both the name and its
        /// source object are changed. Since GetQBVendorFromTransactionNames uses FullName only for
        /// persons, the retry changes the name only for them. A second failure throws.
        /// </summary>
        private ACVendor AddNewVendor(MdlTransactionNames vendor)
        {
            ACVendor vendorToReturn = _vendorRepository.AddVendor(GetQBVendorFromTransactionNames(vendor)).FirstOrDefault();
            if (vendorToReturn == null)
            {
                vendor.FullName += $" ({vendor.ReferenceID})";
                vendorToReturn = _vendorRepository.AddVendor(GetQBVendorFromTransactionNames(vendor)).FirstOrDefault();
            }
            if (vendorToReturn == null)
            {
                throw new Exception("Error Adding Vendor");
            }
            return vendorToReturn;
        }

        /// <summary>
        /// Stores the single link, then removes that name id from the name queue, so a name is
        /// dequeued as soon as it is linked.
        /// </summary>
        private void AddNameLinkAndRemoveNameFromQueue(MdlNameExternalLink objNameExternalLink)
        {
            _valravikApiNameTransaction.AddNameLink(new MdlPostNewNameLink { nameExternalLinks = new List<MdlNameExternalLink> { objNameExternalLink } });
            _valravikApiNameTransaction.DeleteNameQueue(new List<string> { objNameExternalLink.NameId });
        }

        /// <summary>
        /// Built like the customer record, with the same truncations. The differences are that FIN
        /// becomes the tax registration number, Addr1 is always the company name, and VendorAddress
        /// shares the shipping address object.
        /// </summary>
        private QBVendor GetQBVendorFromTransactionNames(MdlTransactionNames vendor)
        {
            string fullName = GetUniqueName(vendor.IsPerson ? vendor.FullName : vendor.LastName, vendor.ReferenceID, true);
            var vendorToCreate = new QBVendor
            {
                FullName = fullName,
                FirstName = Common.Truncate(vendor.FirstName, 25),
                MiddleName = Common.Truncate(vendor.MiddleName, 5),
                LastName = Common.Truncate(vendor.LastName, 25),
                IsActive = true,
                TaxRegistrationNumber = vendor.FIN
            };
            MdlAddress address = (vendor.DefaultAddress != null) ? vendor.DefaultAddress : null;
            if (address == null && vendor.Addresses != null && vendor.Addresses.Any())
            {
                address = vendor.Addresses.First();
            }

            vendorToCreate.CompanyName = Common.Truncate(vendor.LastFirstFullName, 41);

            if (vendor.Prefix != null && vendor.Prefix.ContainsKey("Title"))
            {
                vendorToCreate.Salutation = Convert.ToString(vendor.Prefix["Title"]);
            }

            if (address != null)
            {
                vendorToCreate.ShippingAddress = new QBAddress
                {
                    Addr1 = vendorToCreate.CompanyName,
                    Addr2 = Common.Truncate(address.Address1, 41),
                    Addr3 = Common.Truncate(address.Address2, 41),
                    City = address.City,
                    State = address.State,
                    PostalCode = address.Zipcode,
                    Country = address.Country,
                };
                vendorToCreate.VendorAddress = vendorToCreate.ShippingAddress;
            }

            if (vendor.Phones != null)
            {
                vendorToCreate.Phone = Common.GetFirstNumber(vendor.IsPerson, vendor.Phones);
                vendorToCreate.AltPhone = Common.GetSecondNumber(vendor.IsPerson, vendor.Phones);
                vendorToCreate.Fax = Common.GetFaxNumber(vendor.Phones);
            }
            vendorToCreate.Email = vendor.FirstEmail == null ? "" : vendor.FirstEmail.Account;
            return vendorToCreate;
        }

        /// <summary>
        /// Vendors and customers share one name check. The method tries displayName, then
        /// "displayName (id)", then "displayName (id) (id)", and returns the first one not taken,
        /// so P with id 42 gives "P (42)" when P exists. The second and third candidates are
        /// checked only against the records returned for displayName. If all three are taken, it
        /// throws.
        /// </summary>
        private string GetUniqueName(string displayName, int referenceID, bool isVendor)
        {
            var firstTryName = displayName;
            var secondTryName = $"{displayName} ({referenceID})";
            var thirdTryName = $"{displayName} ({referenceID}) ({referenceID})";
            var vendor = _vendorRepository.GetVendorByFullName(displayName);
            var customer = _customerRepository.GetCustomerByName(displayName);
            if (!FindResourceByDisplayName(firstTryName, vendor, customer))
            {
                return firstTryName;
            }
            else if (!FindResourceByDisplayName(secondTryName, vendor, customer))
            {
                return secondTryName;
            }
            else if (!FindResourceByDisplayName(thirdTryName, vendor, customer))
            {
                return thirdTryName;
            }
            else
            {
                string entity = (isVendor) ? "Vendor" : "Customer";
                throw new Exception($"There is a QuickBooks {entity} that already exists for id: {referenceID}.");
            }
        }

        /// <summary>
        /// The comparison ignores letter case by lowering both sides, and a null list counts as no
        /// match.
        /// </summary>
        private bool FindResourceByDisplayName(string fullName, List<ACVendor> vendors, List<QBCustomer> customers)
        {
            if (vendors != null && vendors.Any(x => x.FullName.ToLower() == fullName.ToLower()))
            {
                return true;
            }
            else if (customers != null && customers.Any(x => x.FullName.ToLower() == fullName.ToLower()))
            {
                return true;
            }
            return false;
        }

        #endregion Customer Vendor Methods..

        /// <summary>
        /// A blank code is looked up as an empty name. The name is cut to 159 characters, and an
        /// unknown account throws, so callers never receive null.
        /// </summary>
        private QBAccount GetQBAccount(string accountCode)
        {
            var qbAccountFullName = Common.Truncate(string.IsNullOrWhiteSpace(accountCode) ? "" : accountCode, 159);
            var account = _accountRepository.GetAccountByFullName(qbAccountFullName);
            if (account == null)
            {
                Log.Info($" Account Not Found in QB : {qbAccountFullName}");
                throw new Exception($"Account Code : {accountCode} does not exist in Quickbooks");
            }
            Log.Info($"Account Found : {account.FullName}");
            return account;
        }

        /// <summary>
        /// Passes straight through to the API. It does not touch QuickBooks or the view rows.
        /// </summary>
        public void UpdateAccountCodesForCheckRequests(List<string> checkRequestIds, string creditAccountCode, string debitAccountCode)
        {
            _valravikApiTransactions.UpdateCheckRequests(checkRequestIds, creditAccountCode, debitAccountCode);
        }

        /// <summary>
        /// Passes straight through to the API, the deposit counterpart of
        /// UpdateAccountCodesForCheckRequests.
        /// </summary>
        public void UpdateAccountCodesForDepositRequests(List<string> depositRequestIds, string creditAccountCode, string debitAccountCode)
        {
            _valravikApiTransactions.UpdateDepositRequests(depositRequestIds, creditAccountCode, debitAccountCode);
        }

        #region HelperClass
        /// <summary>
        /// Customer is the party's QuickBooks customer, used as a check payee. CustomerJob is the
        /// case job used on deposits and expense lines, and it is null when there was no case
        /// number.
        /// </summary>
        private sealed class QBCustomerJob
        {
            public QBIdentifier Customer { get; set; }
            public QBIdentifier CustomerJob { get; set; }
        }

        /// <summary>
        /// CustomerExtLink is set only when a new link was created during this lookup, which is the
        /// only case its callers propagate.
        /// </summary>
        private sealed class QBCustomerJobLink
        {
            public QBCustomer QbCustomer { get; set; }
            public QBCustomer CustomerJob { get; set; }
            public MdlNameExternalLink CustomerExtLink { get; set; }
        }

        /// <summary>
        /// A party paired with a case number, used to resolve each distinct party and case once.
        /// </summary>
        private class CaseParty
        {
            public string CaseNumber { get; set; }
            public MdlTransactionParty Party { get; set; }
        }



        #endregion
    }
}
