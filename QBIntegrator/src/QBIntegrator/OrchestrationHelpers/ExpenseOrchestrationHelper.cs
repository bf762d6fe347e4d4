/*
 * Reads QuickBooks bill expense lines page by page, has the Valravik API validate them, and turns
 * the lines it returns into grid view models. It can also post one chosen line back into Valravik
 * as a value item with a payment and an external link. GetQBExpenseLinesByFilter drives the read
 * path. For each page it rewrites every line's customer reference to the parent customer, builds
 * one ExpenseModel from all the bills, sends it for validation, and joins the response back to the
 * bills by line id. ProcessCaseExpenseLineToValravik is the write path, and its three calls run in
 * a fixed order because the payment and the link both need the new value item's id.
 */
using QBIntegrator.Extensions;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.CaseExpenses;
using QBIntegrator.Models.Valravik.TimesAndValues;
using QBIntegrator.Models.Quickbooks;
using QBIntegrator.Orchestration.Interfaces;
using static SelteTia.Common;
using SelteTia.Logging;
using SelteTia.Models.Quickbooks;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QBIntegrator.OrchestrationHelpers
{
    public class ExpenseOrchestrationHelper : BaseOrchestrationHelper, IExpenseOrchestrationHelper
    {
        private readonly IGlobalLogger _globalLogger;
        /// <summary>
        /// Source of QuickBooks bills, read one page per call and resumed through a continuation
        /// token.
        /// </summary>
        private readonly IQBBillRepository _qBBillRepository;
        private readonly ITimesAndValuesHelper _timesAndValuesHelper;
        /// <summary>
        /// Receives the built ExpenseModel for validation. Only the lines it returns can reach the
        /// grid.
        /// </summary>
        private readonly ICaseExpensesHelper _caseExpensesHelper;
       
        public ExpenseOrchestrationHelper(ITimesAndValuesHelper timesAndValuesHelper, IQBBillRepository qBBillRepository, IGlobalLogger globalLogger,
            IApplicationCache applicationCache, ICustomerRepository customerRepository, IVendorRepository vendorRepository,
           ICaseExpensesHelper caseExpensesHelper, IAccountRepository accountRepository, INameHelper nameHelper)
            : base(applicationCache, customerRepository, vendorRepository, accountRepository, nameHelper, globalLogger, timesAndValuesHelper)
        {
            _timesAndValuesHelper = timesAndValuesHelper;
            _qBBillRepository = qBBillRepository;
            _globalLogger = globalLogger;
            _caseExpensesHelper = caseExpensesHelper;
        }

        /// <summary>
        /// Creates one Valravik value item from an expense row shown on the grid, records a debit
        /// payment against it, and links the item back to the QuickBooks line. rowData's Provider,
        /// Party, BillTo and Case must be non-null, because their ids are read directly.
        /// </summary>
        public void ProcessCaseExpenseLineToValravik(ExpenseViewModel rowData, Guid valueCodeId)
        {
            var data = new TimeAndValueCreateVM()
            {
                ValueCodeId = valueCodeId,
                ProviderId = rowData.Provider.ValravikIdentity.Id,
                Memo = rowData.Memo,
                TotalAmount = Convert.ToDecimal(rowData.Amount),
                StartServiceDate = rowData.Date,
                StopServiceDate = rowData.Date.AddDays(1),
                Reference = rowData.Reference,
                PartyId = rowData.Party.ValravikIdentity.Id,
                BillToId = rowData.BillTo.ValravikIdentity.Id,
                CaseId = rowData.Case.Id
            };
           
            var valueId = _timesAndValuesHelper.CreateNewValueItem(data);

            // A null result means no value item exists to attach to, so neither the payment nor
            // the link is written.
            if(valueId == null)
            {
                return;
            }

            // The payment repeats the line's amount as a debit. The bill's check number becomes
            // the payment reference, while the bill's RefNo went on the value item. Whether a DTF
            // is generated depends on the value code passed in.
            PaymentPatchRequest paymentRequest = new PaymentPatchRequest()
            {
                Amount = Convert.ToDecimal(rowData.Amount),
                CreditDebit = QBIntegrator.Models.Enums.CreditDebit.Debit,
                TransactionType = QBIntegrator.Models.Enums.ValueTransactionType.Payment,
                PaidBy = GetPaidById("Us"),
                PaidTo = GetPaidToId("Provider"),
                GenerateDtf = CanGenerateDTF(valueCodeId),
                Reference = rowData.CheckNo,
                DatePaid = rowData.Date
            };
            _timesAndValuesHelper.CreateNewValuePayment(valueId.ValueId.Value, paymentRequest);

            // Ties the new value item to the QuickBooks expense line id under the configured
            // company name, marked active.
            var valueLinkData = new ValueItemExtLinkVM
            {
                ValueItemId = valueId.ValueId.Value,
                ExternalProgramId = Settings.QBCompanyName,
                ExtLinkId = rowData.ExpenseLineId,
                ExtProgramType = QBIntegrator.Models.Enums.ExtLinkProgramType.QuickBooksDesktop,
                SyncStatus = QBIntegrator.Models.Enums.ExtLinkSyncStatus.Active
            };

            _timesAndValuesHelper.AddNewValueLink(valueLinkData);
        }
         
        /// <summary>
        /// Returns validated expense lines for the grid, together with the token of the last page
        /// read, which the caller passes back to continue. The 50 limit is checked only between
        /// pages, so one page can overshoot it. For example, 30 lines plus a page yielding 40 gives
        /// 70 before the loop ends. The memo, amount, check and customer filters run after the
        /// loop, so the list can also come back with fewer than 50 while pages remain.
        /// </summary>
        public ListContinuationTokenModel<ExpenseViewModel> GetQBExpenseLinesByFilter(CaseExpenseFilters caseExpenseFilters, string continuationToken = "")
        {
            ListContinuationTokenModel<ExpenseViewModel> result = new ListContinuationTokenModel<ExpenseViewModel>();
            List<ExpenseViewModel> caseExpenses = new List<ExpenseViewModel>();

            while (caseExpenses.Count < 50)
            {
                ListContinuationTokenModel<QBBill> qbBills = _qBBillRepository.GetQBBillsByFilter(caseExpenseFilters.Vendors, caseExpenseFilters.RefNo, caseExpenseFilters.TxnDate, continuationToken);

                // The loop ends on a null page, or on an empty page with no token. An empty page
                // that still carries a token falls through, and the loop moves on to the next
                // page.
                if(qbBills?.Results == null || (qbBills.Results.Count == 0 && string.IsNullOrWhiteSpace(qbBills.ContinuationToken)))
                {
                    break;
                }

                _globalLogger.Info($"Found {qbBills.Results.Count} Qb Bills");

                // Must run before the model is built. It rewrites each line's CustomerRef in
                // place, and GetValravikModelFromQBBills reads those rewritten values.
                AddCustomersToCaseExpenseFilters(qbBills.Results);

                // The rewrite above has to finish before this call, because the BillModels read
                // the rewritten ListID and JobName.
                ExpenseModel ValravikJSON = GetExpenseModelsFromQBBills(qbBills.Results);

                _globalLogger.Info($"sending Expense Models to Valravik API for validation");
                List<ExpenseResponeModel> validatedExpenseLines = ValidateAndGetCaseExpensesFromBills(ValravikJSON);
                _globalLogger.Info($"API returned {validatedExpenseLines.Count} expense lines after validation");

                // Lines the API dropped during validation have no response entry, so they never
                // reach the grid.
                List<ExpenseViewModel> expenses = GetExpenseViewModelFromExpenseResponse(validatedExpenseLines, qbBills.Results);

                if(expenses.Count != 0)
                {
                    caseExpenses.AddRange(expenses);
                }

                // Keeping the latest token lets the caller resume after the last page read, even
                // when the loop stopped because of the count.
                continuationToken = qbBills.ContinuationToken;

                if(string.IsNullOrWhiteSpace(continuationToken))
                {
                    break;
                }
            }
            // Sorts Expense Data
            _globalLogger.Info("Apply Sorting on Expense Lines");
            // These filters and the sort apply only to the lines gathered in this call, not across
            // earlier or later pages.
            caseExpenses = AddInMemoryFiltersToExpenses(caseExpenseFilters, caseExpenses);
            IEnumerable<ExpenseViewModel> sortedCaseExpenses =
                caseExpenses.AsQueryable().GetSortedAndOrderedExpenseLines(caseExpenseFilters.SortBy, caseExpenseFilters.SortOrder);
            result.Results = sortedCaseExpenses.ToList();
            result.ContinuationToken = continuationToken;
            _globalLogger.Info("Return Expense View Models");
            return result;
        }

        /// <summary>
        /// Each filter applies only when its value is non-blank, and each one narrows the list left
        /// by the previous one. Text filters match a substring, ignoring case, so a Memo of "fee"
        /// keeps "Filing Fee". Amount must parse as a double and then matches exactly. An amount
        /// that does not parse is ignored rather than removing every line. Customer is matched
        /// against the party's full name and CustomerJob against the case number.
        /// </summary>
        private static List<ExpenseViewModel> AddInMemoryFiltersToExpenses(CaseExpenseFilters caseExpenseFilters, List<ExpenseViewModel> caseExpenses)
        {
            if (!string.IsNullOrWhiteSpace(caseExpenseFilters.Memo))
            {
                caseExpenses = caseExpenses.Where(a => a.Memo != null && a.Memo.IndexOf(caseExpenseFilters.Memo, StringComparison.InvariantCultureIgnoreCase) >= 0).ToList();
            }

            if (!string.IsNullOrWhiteSpace(caseExpenseFilters.Amount) && double.TryParse(caseExpenseFilters.Amount, out var expenseAmount))
            {
                caseExpenses = caseExpenses.Where(a => a.Amount == expenseAmount).ToList();
            }

            if (!string.IsNullOrWhiteSpace(caseExpenseFilters.CheckNo))
            {
                caseExpenses = caseExpenses.Where(a => a.CheckNo != null &&
                    a.CheckNo.IndexOf(caseExpenseFilters.CheckNo, StringComparison.InvariantCultureIgnoreCase) >= 0).ToList();
            }

            if (!string.IsNullOrWhiteSpace(caseExpenseFilters.Customer))
            {
                caseExpenses = caseExpenses.Where(a => a.Party != null && a.Party.FullName != null
                                 && a.Party.FullName.IndexOf(caseExpenseFilters.Customer, StringComparison.InvariantCultureIgnoreCase) >= 0).ToList(); ;
            }

            if (!string.IsNullOrWhiteSpace(caseExpenseFilters.CustomerJob))
            {
                caseExpenses = caseExpenses.Where(a => a.Case != null && a.Case.CaseNumber != null
                                 && a.Case.CaseNumber.IndexOf(caseExpenseFilters.CustomerJob, StringComparison.InvariantCultureIgnoreCase) >= 0).ToList(); ;
            }

            return caseExpenses;
        }

        /// <summary>
        /// Rewrites expense lines' customer references in place, using customers fetched by ListID.
        /// If the customer has a parent, the parent's ListID and FullName replace the line's
        /// values, while JobName always takes the fetched customer's JobTitle. A line pointing at
        /// job J under parent P therefore ends up with P's ListID and name and J's JobTitle. Lines
        /// whose id is not among the fetched customers keep their original values.
        /// </summary>
        private void AddCustomersToCaseExpenseFilters(List<QBBill> qbBills)
        {
            _globalLogger.Info("inside AddCustomersToCaseExpenseFilters method - select unique customer ids");
            // Distinct, so each customer across the page is requested once, even when many lines
            // share it.
            List<string> validCustomerIds = qbBills
                .Where(a => a.Expenses != null)
                .SelectMany(a => a.Expenses
                .Where(z => z.CustomerRef != null)
                .Select(x => x.CustomerRef.ListID))
                .Distinct().ToList();

            if (validCustomerIds.Count == 0)
            {
                return;
            }

            _globalLogger.Info($"QB Bills - Get Customer by List Ids");
            List<QBCustomer> cutomers = GetCustomersByCustomerListIds(validCustomerIds);

            // If no customers come back, every line keeps its original reference.
            if (cutomers == null || cutomers.Count == 0)
            {
                return;
            }

            _globalLogger.Info($"QB Bills - Found {cutomers.Count} Customers");

            foreach (var bill in qbBills)
            {
                foreach (var expense in bill.Expenses)
                {
                    if (expense.CustomerRef != null && !string.IsNullOrWhiteSpace(expense.CustomerRef.ListID))
                    {
                        // Matches on the line's original ListID. Since this is compared before
                        // that ListID is overwritten, a rewritten line is looked up only once.
                        var customer = cutomers.FirstOrDefault(a => a.ListID == expense.CustomerRef.ListID);

                        if (customer != null)
                        {
                            expense.CustomerRef.ListID = customer.ParentRef == null ? customer.ListID : customer.ParentRef.ListID;
                            expense.CustomerRef.FullName = customer.ParentRef == null ? customer.FullName : customer.ParentRef.FullName;
                            expense.CustomerRef.JobName = customer.JobTitle;
                            _globalLogger.Info("Expense Line - Customer found - " + expense.CustomerRef.FullName + " - " + expense.CustomerRef.JobName + " ");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins each validated response line to its QuickBooks bill and expense line, matching
        /// TxnLineId against the expense line's ListID. Response lines with no matching bill or
        /// line are skipped. Amount and memo come from the QuickBooks line, and date, check number
        /// and reference come from the bill. Case, provider, party and bill-to come from the
        /// response, and each is left null when the response omits it.
        /// </summary>
        private List<ExpenseViewModel> GetExpenseViewModelFromExpenseResponse(List<ExpenseResponeModel> validatedExpenseLines, List<QBBill> qbBills)
        {
            List<ExpenseViewModel> expenses = new List<ExpenseViewModel>();
            _globalLogger.Info($"Creating Expense View Models from QBBills and Valravik API Response To display it on Grid");
            foreach (var expenseLine in validatedExpenseLines)
            {
                QBBill wholeBill = qbBills.FirstOrDefault(a => a.Expenses.Exists(x => x.ListID == expenseLine.TxnLineId));

                if (wholeBill != null)
                {
                    QBBillExpenseLine selectedExpenseLineFromQB = wholeBill.Expenses.FirstOrDefault(z => z.ListID == expenseLine.TxnLineId);

                    if (selectedExpenseLineFromQB != null)
                    {
                        ExpenseViewModel expense = new ExpenseViewModel()
                        {
                            ExpenseLineId = expenseLine.TxnLineId,
                            Amount = selectedExpenseLineFromQB.Amount,
                            Case = expenseLine.Case == null ? null : new CaseMinViewModel()
                            {
                                Id = expenseLine.Case.Id,
                                CaseNumber = expenseLine.Case.CaseNumber.ToString(),
                                AlternateCaseNumber1 = expenseLine.Case.AlternateCaseNumber1,
                                AlternateCaseNumber2 = expenseLine.Case.AlternateCaseNumber2,
                            },
                            Provider = expenseLine.Provider == null ? null : new NameMinViewModel()
                            {
                                ValravikIdentity = new ValravikIdentity()
                                {
                                    Id = expenseLine.Provider.Id
                                },
                                FullName = expenseLine.Provider.FullName
                            },
                            Party = expenseLine.Party == null ? null : new PartyNameViewModel()
                            {
                                ValravikIdentity = new ValravikIdentity()
                                {
                                    Id = expenseLine.Party.Id
                                },
                                FullName = expenseLine.Party.FullName
                            },
                            Date = wholeBill.Date,
                            Memo = selectedExpenseLineFromQB.Memo,
                            CheckNo = wholeBill.CheckNo,
                            Reference = wholeBill.RefNo,
                            BillTo = expenseLine.BillTo == null ? null : new NameMinViewModel()
                            {
                                ValravikIdentity = new ValravikIdentity()
                                {
                                    Id = expenseLine.BillTo.Id
                                },
                                FullName = expenseLine.BillTo.FullName
                            }
                        };

                        expenses.Add(expense);
                    }
                }
            }
            return expenses;
        }
        
        /// <summary>
        /// Puts every bill's lines into a single ExpenseModel for the configured company, so each
        /// page of bills needs only one validation call. Bills with no expense lines add nothing.
        /// </summary>
        private ExpenseModel GetExpenseModelsFromQBBills(List<QBBill> qbBills)
        {
            ExpenseModel finalModel = new ExpenseModel()
            {
                CompanyId = Settings.QBCompanyName,
                Bills = new List<BillModel>()
            };

            foreach (var bill in qbBills)
            {
                if (bill.Expenses.Count == 0)
                {
                    continue;
                }
                string vendor = bill.VendorRef != null ? bill.VendorRef.FullName : string.Empty;
                _globalLogger.Info($"Bill - {bill.ListID}, Vendor : {vendor}, Amount : {bill.AmountDue}");
                _globalLogger.Info($"Bill has {bill.Expenses.Count} expense lines");
                finalModel.Bills.AddRange(GetValravikModelFromQBBills(bill));
            }

            return finalModel;
        }

        /// <summary>
        /// Maps each expense line to one BillModel keyed by the line's ListID. The vendor's ListID
        /// becomes ProviderExtId. The customer reference, by now rewritten to the parent, supplies
        /// BillToExtId, and its JobName supplies CaseNumber. A missing vendor or customer reference
        /// yields empty strings rather than nulls.
        /// </summary>
        private List<BillModel> GetValravikModelFromQBBills(QBBill qbBill)
        {
            List<BillModel> ValravikBills = new List<BillModel>();

            foreach (var expenseLine in qbBill.Expenses)
            {
                BillModel ValravikBill = new BillModel
                {
                    TxnLineId = expenseLine.ListID,
                    ProviderExtId = qbBill.VendorRef != null ? qbBill.VendorRef.ListID : string.Empty,
                    BillToExtId = expenseLine.CustomerRef != null ? expenseLine.CustomerRef.ListID : string.Empty,
                };
                ValravikBill.CaseNumber = expenseLine.CustomerRef != null ? expenseLine.CustomerRef.JobName : string.Empty;
                string qbBillCustomerFullName = expenseLine.CustomerRef != null ? expenseLine.CustomerRef.FullName : string.Empty;
                string qbBillCaseName = expenseLine.CustomerRef != null ? expenseLine.CustomerRef.JobName : string.Empty;
                string message = $"Expense Line - {expenseLine.ListID}, Amount : {expenseLine.Amount}, Memo : {expenseLine.Memo}, Customer : {qbBillCustomerFullName}, Job = {qbBillCaseName}";
                _globalLogger.Info($"Expense Line Details - " + message);
                ValravikBills.Add(ValravikBill);
            }

            return ValravikBills;
        }

        /// <summary>
        /// Delegates unchanged to the case-expenses helper. The returned list's count is logged by
        /// the caller, which expects a non-null result.
        /// </summary>
        private List<ExpenseResponeModel> ValidateAndGetCaseExpensesFromBills(ExpenseModel billToValidate)
        {
            return _caseExpensesHelper.GetCaseExpensesFromBills(billToValidate);
        }
    }
}
