/*
 * Builds a reviewable list of QuickBooks settlement deposit lines that are not yet linked to
 * Valravik, and posts a chosen line to Valravik as a value item, a payment and a link back to the
 * line. GetQBSettlementDepositsByFilter pages the deposit repository and handles each page in
 * turn. It strips lines already linked to values or payments, rewrites each line's customer
 * reference, looks up cases for numeric job names and loads the linked names. It then maps the
 * results to view models and finally filters and sorts them in memory. The QBDeposit objects are
 * changed in place as they pass through these steps, so the order of the steps matters.
 */
using Newtonsoft.Json;
using QBIntegrator.Extensions;
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.Case;
using QBIntegrator.Models.Valravik.Names;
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
    public class SettlementOrchestrationHelper : BaseOrchestrationHelper, ISettlementOrchestrationHelper
    {
        private readonly IGlobalLogger _globalLogger;
        private readonly IDepositRepository _depositRepository;
        private readonly ITimesAndValuesHelper _timesAndValuesHelper;
        private readonly IDirectoryHelper _directoryHelper;
        private readonly INameHelper _nameHelper;

        /// <summary>
        /// Most dependencies are also passed to the base class; this class keeps its own references
        /// only for the ones its own methods call.
        /// </summary>
        public SettlementOrchestrationHelper(ITimesAndValuesHelper timesAndValuesHelper, IDepositRepository depositRepository, IGlobalLogger globalLogger, IApplicationCache applicationCache, ICustomerRepository customerRepository, IVendorRepository vendorRepository, IDirectoryHelper directoryHelper, INameHelper nameHelper, IAccountRepository accountRepository)
            : base(applicationCache, customerRepository, vendorRepository, accountRepository, nameHelper, globalLogger, timesAndValuesHelper)
        {
            _timesAndValuesHelper = timesAndValuesHelper;
            _depositRepository = depositRepository;
            _globalLogger = globalLogger;
            _directoryHelper = directoryHelper;
            _nameHelper = nameHelper;
        }

        /// <summary>
        /// Pages until at least 50 mapped rows have been gathered or the source runs out. Each page
        /// is added whole, so pages of 30 and 40 rows give 70. Memo, amount and customer filters
        /// run after the loop, so fewer than 50 rows can come back even when more pages exist. The
        /// returned token is the one after the last page read, letting the caller resume from
        /// there.
        /// </summary>
        public ListContinuationTokenModel<SettlementDepositsViewModel> GetQBSettlementDepositsByFilter(SettlementDepositsFilters settlementFilters, string continuationToken)
        {
            _globalLogger.Info($"Settlement Deposits Filters :{JsonConvert.SerializeObject(settlementFilters)}");
            var resp = new ListContinuationTokenModel<SettlementDepositsViewModel>();
            List<SettlementDepositsViewModel> settlementDeposits = new List<SettlementDepositsViewModel>();

            // The count is checked before the in-memory filters, so it counts mapped rows, not
            // rows that pass the filters.
            while (settlementDeposits.Count < 50)
            {
                var deposits = _depositRepository.GetDepositsByFilters(settlementFilters.Vendors, settlementFilters.CustomerJobs, settlementFilters.TxnDate, continuationToken);
                // A null page, or an empty page with no token, ends the search; an empty page that
                // still carries a token keeps the loop going.
                if (deposits?.Results == null || (deposits.Results.Count == 0 && string.IsNullOrWhiteSpace(deposits.ContinuationToken)))
                {
                    break;
                }
                // The token is saved before the page is processed, so the token returned points
                // past every page already consumed.
                continuationToken = deposits.ContinuationToken;
                _globalLogger.Info($"Found {deposits.Results.Count} Qb Deposits");
                // Linked lines must be removed before customers are rewritten, because removal
                // matches on the original line and transaction ids.
                RemoveAlreadyLinkedDepositLines(deposits.Results);
                // This rewrites CustomerRef.JobName to the customer's job title, so it must run
                // before job names are read below.
                AddCustomersToDepositLines(deposits.Results);

                List<string> jobNames = deposits.Results.Where(a => a != null && a.DepositLines != null).SelectMany(a => { return a.DepositLines.Where(z => z.CustomerRef != null).Select(x => { return x.CustomerRef.JobName; }); }).Distinct().ToList();
                _globalLogger.Info("Get Case Party Details for Settlement Deposits");
                // Only job names that parse as integers are sent as case numbers: "1042" is kept
                // and "Smith" is dropped.
                var caseNumbers = jobNames.Where(s => int.TryParse(s, out _)).ToList();
                var casePartyDetails = _directoryHelper.GetCaseDetailsByCaseNumbers(caseNumbers);

                _globalLogger.Info("Get Linked name for Settlement Deposits");
                // The full set of linked names is fetched again for every page of deposits.
                List<NameExtLinkVm> linkedNames = GetLinkedNamesFromAPI();

                _globalLogger.Info("Aggregate Results (Deposits, Case Party Details, and Linked Names) for Settlement Deposits");
                var mappedSettlementDeposits = AggregateSettlementDepositsResults(deposits.Results, casePartyDetails, linkedNames);
                if (mappedSettlementDeposits.Count != 0)
                {
                    settlementDeposits.AddRange(mappedSettlementDeposits);
                }

                // An empty token means the last page has been read.
                if (string.IsNullOrWhiteSpace(continuationToken))
                {
                    break;
                }
            }

            settlementDeposits = ApplyInMemoryFilters(settlementFilters, settlementDeposits);

            _globalLogger.Info("Apply Sorting on settlement deposits Lines");
            var orderedList = settlementDeposits.AsQueryable().GetSortedAndOrderedDepositLines(settlementFilters.SortBy, settlementFilters.SortOrder);
            resp.Results = orderedList.ToList();
            resp.ContinuationToken = continuationToken;
            _globalLogger.Info("Return settlement View Models");
            return resp;
        }

        /// <summary>
        /// Each filter applies only when it is set: a non-blank Memo keeps rows whose memo contains
        /// it, ignoring case, and rows with a null memo are dropped. A non-zero Amount keeps exact
        /// matches only, so zero means "any amount". A non-blank Customer matches part of the
        /// party's full name, ignoring case.
        /// </summary>
        private static List<SettlementDepositsViewModel> ApplyInMemoryFilters(SettlementDepositsFilters settlementFilters, List<SettlementDepositsViewModel> settlementDeposits)
        {
            if (!string.IsNullOrWhiteSpace(settlementFilters.Memo))
            {
                settlementDeposits = settlementDeposits.Where(a => a.Memo != null && a.Memo.IndexOf(settlementFilters.Memo, StringComparison.InvariantCultureIgnoreCase) >= 0).ToList();
            }

            if (settlementFilters.Amount != 0)
            {
                settlementDeposits = settlementDeposits.Where(a => a.Amount == settlementFilters.Amount).ToList();
            }

            if (!string.IsNullOrWhiteSpace(settlementFilters.Customer))
            {
                settlementDeposits = settlementDeposits.Where(a => a.Party != null && a.Party.FullName != null && a.Party.FullName.IndexOf(settlementFilters.Customer, StringComparison.InvariantCultureIgnoreCase) >= 0).ToList();
            }

            return settlementDeposits;
        }


        /// <summary>
        /// Runs two passes. The first drops single lines whose line id already has a value link.
        /// The second drops whole deposits whose transaction id is tied to a payment link.
        /// </summary>
        private void RemoveAlreadyLinkedDepositLines(List<QBDeposit> depositLines)
        {
            // Every deposit here must have a non-null DepositLines list.
            var depositLineIds = depositLines.SelectMany(d => d.DepositLines.Select(dl => dl.TxnLineID)).ToList();
            var linkedDepositIds = GetLinkedDepositIds(depositLineIds);

            if (linkedDepositIds.Count > 0)
            {
                _globalLogger.Info($"Found {linkedDepositIds.Count} already linked Deposits");
                RemoveLinkedDepositLines(depositLines, linkedDepositIds);
            }

            RemoveAlreadyLinkedDepositLinesWithPayments(depositLines);
        }

        private static void RemoveLinkedDepositLines(List<QBDeposit> depositLines, HashSet<string> linkedDepositIds)
        {
            foreach (var deposit in depositLines)
            {
                // RemoveAll edits each deposit's own list, so the caller's deposits lose these
                // lines.
                deposit.DepositLines.RemoveAll(dl => linkedDepositIds.Contains(dl.TxnLineID));
            }
        }
        private HashSet<string> GetLinkedDepositIds(List<string> depositLineIds)
        {
            var linkedDeposits = GetLinkedDepositLines(depositLineIds);

            // A line is treated as linked when its TxnLineID equals the ExtLinkId of any returned
            // value link; no links gives an empty set, which removes nothing.
            return linkedDeposits != null && linkedDeposits.Count > 0
                ? new HashSet<string>(linkedDeposits.Select(ld => ld.ExtLinkId))
                : new HashSet<string>();
        }

        private void RemoveAlreadyLinkedDepositLinesWithPayments(List<QBDeposit> depositLines)
        {
            // The query uses deposit transaction ids, not line ids, so matches are whole deposits.
            var depositLineIds = depositLines.Select(d => d.TransactionId).ToList();
            _globalLogger.Info("Checking if deposits are linked with payments");
            var linkedPayments = GetLinkedPaymentsByDepositLineIds(depositLineIds);

            if (linkedPayments == null || linkedPayments.Count == 0)
            {
                return;
            }

            _globalLogger.Info($"Found {linkedPayments.Count} deposits linked with payments");
            // Both ExtLinkId and TxnLineId of every payment link go into one set, skipping null or
            // empty ids. A deposit is dropped if its TransactionId equals either one.
            var depositLinesWithPaymentIds = new HashSet<string>((from lp in linkedPayments select lp.ExtLinkId).Concat(from lp in linkedPayments select lp.TxnLineId).Where(id => !string.IsNullOrEmpty(id)));

            _globalLogger.Info("Removing already linked settlement deposits Linked With Value Payment");
            // Removes entire deposits from the page list, with every line they hold.
            depositLines.RemoveAll(d => depositLinesWithPaymentIds.Contains(d.TransactionId));
        }

        /// <summary>
        /// Reads every page of names linked to the configured QuickBooks company. It starts with an
        /// empty token and stops when the next token is blank, which also happens when a response
        /// is null.
        /// </summary>
        private List<NameExtLinkVm> GetLinkedNamesFromAPI()
        {
            // get all the linked names
            var linkedNames = new List<NameExtLinkVm>();
            var continuationToken = string.Empty;
            do
            {
                var nameExtLink = _nameHelper.GetLinkedNamesByQBCompany(Settings.QBCompanyName, continuationToken);
                if (nameExtLink != null && nameExtLink.Results != null)
                {
                    linkedNames.AddRange(nameExtLink.Results);
                }

                continuationToken = nameExtLink?.ContinuationToken;

            } while (!string.IsNullOrWhiteSpace(continuationToken));
            return linkedNames;
        }

        /// <summary>
        /// Without any case details or any linked names no line can be mapped, so an empty list is
        /// returned at once.
        /// </summary>
        private static List<SettlementDepositsViewModel> AggregateSettlementDepositsResults(List<QBDeposit> qbDeposits,
            List<CasePartyResponseModel> casePartyDetails, List<NameExtLinkVm> linkedNames)
        {
            var settlementDepositsViewModel = new List<SettlementDepositsViewModel>();
            if (casePartyDetails == null || casePartyDetails.Count == 0 || linkedNames == null || linkedNames.Count == 0)
            {
                return settlementDepositsViewModel;
            }

            foreach (var deposit in qbDeposits)
            {
                if (deposit.DepositLines == null || deposit.DepositLines.Count == 0)
                {
                    continue;
                }

                var mappedSettlementDeposits = MapSettlementDeposits(casePartyDetails, linkedNames, deposit);
                if (mappedSettlementDeposits != null && mappedSettlementDeposits.Count != 0 )
                {
                    settlementDepositsViewModel.AddRange(mappedSettlementDeposits);
                }
            }
            return settlementDepositsViewModel;
        }

        /// <summary>
        /// A line becomes a row only when it has a CustomerRef, a case with a party whose number
        /// equals the job name, and a linked name whose ExtLinkId equals the line's customer
        /// ListID. Any other line is skipped silently. Date keeps its default when the deposit has
        /// no transaction date.
        /// </summary>
        private static List<SettlementDepositsViewModel> MapSettlementDeposits(List<CasePartyResponseModel> casePartyDetails, List<NameExtLinkVm> linkedNames, QBDeposit deposit)
        {
            var settlementDepositsViewModel = new List<SettlementDepositsViewModel>();
            foreach (var depositLine in deposit.DepositLines)
            {
                if (depositLine.CustomerRef == null)
                {
                    continue;
                }

                var settlementDeposit = new SettlementDepositsViewModel
                {
                    SettlementLineId = depositLine.TxnLineID,
                    Amount = depositLine.Amount,
                    Memo = depositLine.Memo
                };

                if (deposit.TransactionDate.HasValue)
                {
                    settlementDeposit.Date = deposit.TransactionDate.Value;
                }
                // The case number is compared as text with the job name, for example case number
                // 1042 against job name "1042"; the first match wins.
                var casePartyDetail = casePartyDetails.FirstOrDefault(a => a.Case != null && a.Case.CaseNumber.ToString() == depositLine.CustomerRef.JobName);
                if (casePartyDetail?.Case != null && casePartyDetail.Party != null)
                {
                    settlementDeposit.Case = new CaseMinViewModel
                    {
                        Id = casePartyDetail.Case.Id,
                        CaseNumber = casePartyDetail.Case.CaseNumber.ToString(),
                        AlternateCaseNumber1 = casePartyDetail.Case.AlternateCaseNumber1,
                        AlternateCaseNumber2 = casePartyDetail.Case.AlternateCaseNumber2
                    };
                    settlementDeposit.Party = new PartyNameViewModel
                    {
                        ValravikIdentity = new ValravikIdentity { Id = casePartyDetail.Party.Id },
                        FullName = casePartyDetail.Party.FullName
                    };
                    // The ListID here may be the parent customer's, since
                    // AddCustomersToDepositLines rewrites it to the parent when there is one.
                    var linkedName = linkedNames.FirstOrDefault(a => a.ExtLinkId == depositLine.CustomerRef.ListID);
                    if (linkedName != null)
                    {
                        settlementDeposit.Provider = new NameMinViewModel
                        {
                            ValravikIdentity = new ValravikIdentity { Id = linkedName.Name.Id },
                            FullName = linkedName.Name.FullName
                        };
                        // BillTo is optional; a case with no bill-to still yields a row with
                        // BillTo null.
                        settlementDeposit.BillTo = casePartyDetail.BillTo != null ? new NameMinViewModel { ValravikIdentity = new ValravikIdentity { Id = casePartyDetail.BillTo.Id }, FullName = casePartyDetail.BillTo.FullName } : null;
                        settlementDeposit.PaymentMethod = depositLine.PaymentMethodRef;
                        settlementDepositsViewModel.Add(settlementDeposit);
                    }
                }
            }
            return settlementDepositsViewModel;
        }

        /// <summary>
        /// Replaces each line's customer reference with data from the looked-up customer record.
        /// When the customer has a parent, ListID and FullName become the parent's, so a
        /// sub-customer under parent P ends up carrying P's ListID. JobName always becomes the
        /// matched customer's job title.
        /// </summary>
        private void AddCustomersToDepositLines(List<QBDeposit> qbDeposits)
        {
            var customerListIds = qbDeposits.Where(a => a.DepositLines != null).SelectMany(a => { return a.DepositLines.Where(z => z.CustomerRef != null).Select(x => { return x.CustomerRef.ListID; }); }).Distinct().ToList();
            // Stops before the lookup when no line has a customer reference.
            if (customerListIds.Count == 0)
                return;
            _globalLogger.Info("QB Deposits - Customer List Ids : " + string.Join(", ", customerListIds));

            var customers = GetCustomersByCustomerListIds(customerListIds);
            // Leaves every line unchanged when the lookup finds nothing.
            if (customers == null || customers.Count == 0)
                return;

            _globalLogger.Info($"QB Deposits - found : {customers.Count} customers");

            foreach (var deposit in qbDeposits)
            {
                if (deposit.DepositLines == null || deposit.DepositLines.Count == 0)
                    continue;

                foreach (var depositLine in deposit.DepositLines)
                {
                    if (depositLine.CustomerRef == null || string.IsNullOrWhiteSpace(depositLine.CustomerRef.ListID))
                    {
                        continue;
                    }

                    // The first customer whose ListID matches is used; lines whose customer is not
                    // found keep their reference as it was.
                    var customer = customers.FirstOrDefault(a => a.ListID == depositLine.CustomerRef.ListID);

                    if (customer != null)
                    {
                        depositLine.CustomerRef.ListID = customer.ParentRef == null ? customer.ListID : customer.ParentRef.ListID;
                        depositLine.CustomerRef.FullName = customer.ParentRef == null ? customer.FullName : customer.ParentRef.FullName;
                        depositLine.CustomerRef.JobName = customer.JobTitle;
                        _globalLogger.Info($"Deposit Line - " +
                        $"Customer found - {depositLine.CustomerRef.FullName} - {depositLine.CustomerRef.JobName} ");
                    }
                }
            }
        }

        /// <summary>
        /// Posts one settlement row to Valravik in three calls that depend on each other: create
        /// the value item, record a payment on it, then link it back to the QuickBooks line. The
        /// row must have a provider, a party and a case. BillTo may be null.
        /// </summary>
        public void ProcessSettlementDepositLineToValravik(SettlementDepositsViewModel rowData, Guid valueCodeId)
        {
            var timeAndValueRequest = new TimeAndValueCreateVM()
            {
                ValueCodeId = valueCodeId,
                ProviderId = rowData.Provider.ValravikIdentity.Id,
                Memo = rowData.Memo,
                TotalAmount = Convert.ToDecimal(rowData.Amount),
                StartServiceDate = rowData.Date,
                StopServiceDate = rowData.Date.AddDays(1),
                Reference = string.Empty,
                PartyId = rowData.Party.ValravikIdentity.Id,
                BillToId = rowData.BillTo?.ValravikIdentity?.Id,
                CaseId = rowData.Case.Id
            };
            var valueResponse = _timesAndValuesHelper.CreateNewValueItem(timeAndValueRequest);
            // If the value item is not created, no payment or link is attempted.
            if (valueResponse == null)
                return;

            // The payment is recorded as a debit of the full amount, paid by "Client" to "Us".
            // Whether DTF generation is requested depends on the value code.
            var paymentRequest = new PaymentPatchRequest
            {
                Amount = Convert.ToDecimal(rowData.Amount),
                CreditDebit = CreditDebit.Debit,
                TransactionType = ValueTransactionType.Payment,
                PaidBy = GetPaidById("Client"),
                PaidTo = GetPaidToId("Us"),
                GenerateDtf = CanGenerateDTF(valueCodeId),
                Reference = string.Empty,
                DatePaid = rowData.Date
            };
            // A blank method name maps to Other; any other name goes through the mapping below.
            if (!string.IsNullOrWhiteSpace(rowData.PaymentMethod))
            {
                paymentRequest.PaymentMethod = GetClosestValueMethod(rowData.PaymentMethod);
            }
            else
            {
                paymentRequest.PaymentMethod = ValuePaymentMethod.Other;
            }
            // ValueId must have a value here; reading Value on an empty nullable throws.
            _timesAndValuesHelper.CreateNewValuePayment(valueResponse.ValueId.Value, paymentRequest);

            // This link's ExtLinkId is the QuickBooks line id, which is what GetLinkedDepositLines
            // matches on later, so a posted line drops out of later settlement lists.
            var valueLinkRequest = new ValueItemExtLinkVM
            {
                ValueItemId = valueResponse.ValueId.Value,
                ExternalProgramId = Settings.QBCompanyName,
                ExtLinkId = rowData.SettlementLineId,
                ExtProgramType = ExtLinkProgramType.QuickBooksDesktop,
                SyncStatus = ExtLinkSyncStatus.Active
            };

            _timesAndValuesHelper.AddNewValueLink(valueLinkRequest);
        }
        /// <summary>
        /// Lowercases the name and matches it against spaced and unspaced spellings, for example
        /// "Credit Card" becomes "credit card" and maps to CreditCard. A null or unknown name falls
        /// through to Other.
        /// </summary>
        private static ValuePaymentMethod GetClosestValueMethod(string method)
        {
            return method?.ToLowerInvariant() switch
            {
                "check" => ValuePaymentMethod.Check,
                "creditcard" or "credit card" => ValuePaymentMethod.CreditCard,
                "americanexpress" or "american express" or "amex" => ValuePaymentMethod.AmericanExpress,
                "discover" => ValuePaymentMethod.Discover,
                "mastercard" or "master card" => ValuePaymentMethod.MasterCard,
                "visa" => ValuePaymentMethod.Visa,
                "cash" => ValuePaymentMethod.Cash,
                "ach" => ValuePaymentMethod.ACH,
                "zelle" => ValuePaymentMethod.Zelle,
                "paypal" => ValuePaymentMethod.PayPal,
                "venmo" => ValuePaymentMethod.Venmo,
                "giftcard" or "gift card" => ValuePaymentMethod.GiftCard,
                "echeck" or "e-check" => ValuePaymentMethod.ECheck,
                "emastercard" or "e-mastercard" => ValuePaymentMethod.EMasterCard,
                "physicalmastercard" or "physical mastercard" => ValuePaymentMethod.PhysicalMasterCard,
                "eprepaiddebitcard" or "e-prepaid debit card" => ValuePaymentMethod.EPrepaidDebitCard,
                "physical debit card" or "physicaldebitcard" => ValuePaymentMethod.PhysicalDebitCard,
                _ => ValuePaymentMethod.Other
            };
        }

        /// <summary>
        /// Gathers value links for the given line ids across pages; the empty Guid list passes no
        /// value ids. A null response or an empty page ends the loop early and returns what has
        /// been gathered so far. A non-null response must carry a non-null Results list.
        /// </summary>
        private List<ValueItemExtLinkVM> GetLinkedDepositLines(List<string> depositLineIds)
        {
            var linkedDepositVms = new List<ValueItemExtLinkVM>();
            var continuationToken = string.Empty;

            do
            {
                var linkedValueLinksResponse = _timesAndValuesHelper.GetLinkedValueLinks(depositLineIds, new List<Guid>(), continuationToken);

                if (linkedValueLinksResponse == null || linkedValueLinksResponse.Results.Count == 0)
                {
                    return linkedDepositVms;
                }

                linkedDepositVms.AddRange(linkedValueLinksResponse.Results);
                continuationToken = linkedValueLinksResponse.ContinuationToken;
            }
            while (!string.IsNullOrWhiteSpace(continuationToken));
            return linkedDepositVms;
        }

        /// <summary>
        /// Gathers payment links for the given ids across pages, stopping on a null response, an
        /// empty page or a blank token.
        /// </summary>
        private List<ValuePaymentExtLinkVM> GetLinkedPaymentsByDepositLineIds(List<string> otherDepositLineIds)
        {
            _globalLogger.Info($"GetLinkedPaymentsByDepositLineIds: {string.Join(",", otherDepositLineIds)}");
            var linkedPayments = new List<ValuePaymentExtLinkVM>();
            var continuationToken = string.Empty;
            do
            {
                var linkedPaymentsResponse = _timesAndValuesHelper.GetLinkedValuePaymentLinks(otherDepositLineIds, continuationToken);

                if (linkedPaymentsResponse == null || linkedPaymentsResponse.Results.Count == 0)
                {
                    return linkedPayments;
                }

                _globalLogger.Info($"found {linkedPaymentsResponse.Results.Count} linked payments");
                linkedPayments.AddRange(linkedPaymentsResponse.Results);
                continuationToken = linkedPaymentsResponse.ContinuationToken;
            }
            while (!string.IsNullOrWhiteSpace(continuationToken));
            return linkedPayments;
        }
    }
}
