/*
 * Reads paid bills from QuickBooks one page at a time and turns them into QBBill models.
 * GetQBBillsByFilter opens a session, builds a single bill query whose filters
 * AddFiltersToBillRequest sets, sends it, and hands the response to WalkBillQueryRs, which reads
 * each returned bill through WalkBillRet. Paging runs through the returned ContinuationToken:
 * passing it back as iteratorId continues the same QuickBooks iterator, and an empty token means
 * no further page. Bills reporting IsPaid false and expense lines with a non-billable status are
 * dropped along the way.
 */
using Interop.QBFC15;
using QBIntegrator.ClientHelpers.QuickBooks.Connection;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Quickbooks;
using SelteTia.Logging;
using System;
using System.Collections.Generic;

namespace QBIntegrator.ClientHelpers.QuickBooks
{
    public class QBBillRepository : QBRepositoryBase, IQBBillRepository
    {
        private readonly IQuickBooksConnection _QBConnection;
        private readonly IGlobalLogger _globalLogger;

        public QBBillRepository(IQuickBooksConnection qbConnection, IGlobalLogger globalLogger) : base(globalLogger)
        {
            _QBConnection = qbConnection;
            _globalLogger = globalLogger;
        }

        /// <summary>
        /// Get quickbooks bills based on different filter specifications
        /// </summary>
        /// <param name="vendors"></param>
        /// <param name="refNo"></param>
        /// <param name="billDate"></param>
        /// <param name="iteratorId"></param>
        /// <returns></returns>
        public ListContinuationTokenModel<QBBill> GetQBBillsByFilter(List<string>? vendors = null, string refNo = "", DateTime? billDate = null, string iteratorId = "")
        {
            _globalLogger.Info("Opening session to Query Bills", null);
            var manager = _QBConnection.GetSession();

            var requestMsgSet = manager.CreateMsgSetRequest();


            IBillQuery billRequest = requestMsgSet.AppendBillQueryRq();

            _globalLogger.Info("Adding filters to the Bill Query", null);
            // All filters are set before DoRequests and the query is sent once per call, so one
            // call returns at most one page of bills.
            AddFiltersToBillRequest(billRequest, vendors, refNo, billDate, iteratorId);

            var responseMsgSet = manager.DoRequests(requestMsgSet);

            var lstResults = WalkBillQueryRs(responseMsgSet);

            return lstResults;
        }

        /// <summary>
        /// Add filters to the Bill Query request
        /// </summary>
        /// <param name="BillQueryRq"></param>
        /// <param name="vendors"></param>
        /// <param name="refNo"></param>
        /// <param name="billDate"></param>
        /// <param name="iteratorId"></param>
        private static void AddFiltersToBillRequest(IBillQuery BillQueryRq, List<string>? vendors = null, string refNo = "", DateTime? billDate = null, string iteratorId = "")
        {
            BillQueryRq.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);
            // A call with no iteratorId starts a new iterator; a non-blank iteratorId, taken from
            // an earlier ContinuationToken, switches the query to continue that iterator instead.
            BillQueryRq.iterator.SetValue(ENiterator.itStart);
            if (!string.IsNullOrWhiteSpace(iteratorId))
            {
                BillQueryRq.iteratorID.SetValue(iteratorId);
                BillQueryRq.iterator.SetValue(ENiterator.itContinue);
            }
            // Each page holds at most 50 bills; further matches are reached through the
            // continuation token.
            BillQueryRq.ORBillQuery.BillFilter.MaxReturned.SetValue(50);
            // The date range covers the whole day of billDate whatever its time: a value at 15:30
            // gives a range from 00:00 of that day to 23:59 of the same day, since Date drops the
            // time and one day minus one minute is added.
            if (billDate != null)
            {
                BillQueryRq.ORBillQuery.BillFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(((DateTime)billDate).Date);
                BillQueryRq.ORBillQuery.BillFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(((DateTime)billDate).Date.AddDays(1).AddMinutes(-1));
            }
            // Vendors are matched by ListID, not by name, and a bill from any of the listed
            // vendors matches.
            if (vendors != null && vendors.Count > 0)
            {
                vendors.ForEach(vendor => BillQueryRq.ORBillQuery.BillFilter.EntityFilter.OREntityFilter.ListIDList.Add(vendor));
            }
            // The reference number matches when it contains refNo, so a short value can return
            // several bills.
            if (!string.IsNullOrWhiteSpace(refNo))
            {
                BillQueryRq.ORBillQuery.BillFilter.ORRefNumberFilter.RefNumberFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
                BillQueryRq.ORBillQuery.BillFilter.ORRefNumberFilter.RefNumberFilter.RefNumber.SetValue(refNo);
            }

            // Only paid bills are queried; WalkBillRet also rejects any bill that reports IsPaid
            // false.
            BillQueryRq.ORBillQuery.BillFilter.PaidStatus.SetValue(ENPaidStatus.psPaidOnly);
            // Line items and linked transactions are what WalkBillRet reads for the expense lines
            // and the check number.
            BillQueryRq.IncludeLineItems.SetValue(true);
            BillQueryRq.IncludeLinkedTxns.SetValue(true);
        }

        /// <summary>
        /// Walk through the Quickbooks Response to Bill Query
        /// </summary>
        /// <param name="responseMsgSet"></param>
        /// <returns></returns>
        public ListContinuationTokenModel<QBBill> WalkBillQueryRs(IMsgSetResponse responseMsgSet)
        {
            _globalLogger.Info("Reading Bill Results", null);
            // A null response or a null response list gives an empty result rather than an error.
            var lstResultsModels = new ListContinuationTokenModel<QBBill>();
            if (responseMsgSet == null)
            {
                return lstResultsModels;
            }
            IResponseList responseList = responseMsgSet.ResponseList;
            if (responseList == null)
            {
                return lstResultsModels;
            }
            for (int i = 0; i < responseList.Count; i++)
            {
                var thisResponse = responseList.GetAt(i);
                _globalLogger.Info($"Bill Response status Code : {thisResponse.StatusCode}", null);

                // A response that fails or carries no detail goes to HandleErrorResponse and is
                // skipped, and the loop goes on to the next response.
                if (thisResponse.StatusCode != SelteTia.Common.StatusCodeOK || thisResponse.Detail == null)
                {
                    HandleErrorResponse(thisResponse, "Bill", thisResponse.StatusMessage);
                    continue;
                }
                // Responses of any other type are ignored.
                if (thisResponse.Type.GetValue() == (int)ENResponseType.rtBillRetList)
                {
                    // The token is the iterator ID only while bills remain; when the remaining
                    // count is zero or no ID came back it is set to empty, which marks this as the
                    // last page.
                    lstResultsModels.ContinuationToken = !string.IsNullOrWhiteSpace(thisResponse.iteratorID) && thisResponse.iteratorRemainingCount != 0 ? thisResponse.iteratorID : string.Empty;
                    IBillRetList billRetList = (IBillRetList)thisResponse.Detail;
                    for (int y = 0; y < billRetList.Count; y++)
                    {
                        var thisBillRet = billRetList.GetAt(y);
                        var billJsonModel = WalkBillRet(thisBillRet);
                        // WalkBillRet returns null for bills it rejects, such as unpaid ones, so
                        // these are left out; a page can therefore hold fewer than 50 bills even
                        // when more remain.
                        if (billJsonModel == null)
                        {
                            _globalLogger.Info("WalkBillRet returns null object, skipping the null object", null);
                            continue;
                        }
                        lstResultsModels.Results.Add(billJsonModel);
                    }
                }
            }
            return lstResultsModels;
        }

        /// <summary>
        /// Walk through a bill return and extract bill
        /// </summary>
        /// <param name="BillRet"></param>
        /// <returns></returns>
        public QBBill WalkBillRet(IBillRet BillRet)
        {
            // The vendor reference and expense list are created up front so they exist even when
            // the response has none of those fields.
            var bill = new QBBill()
            {
                VendorRef = new QBIdentifier(),
                Expenses = new List<QBBillExpenseLine>()
            };

            // Null is returned for a missing BillRet or TxnID, and WalkBillQueryRs skips such
            // bills.
            if (BillRet == null)
            {
                _globalLogger.Info("Received null BillRet object", null);
                return null;
            }
            if (BillRet.TxnID == null)
            {
                _globalLogger.Info("Received null TxnID in BillRet object", null);
                return null;
            }
            // ListID holds the bill's transaction ID.
            bill.ListID = BillRet.TxnID.GetValue();
            _globalLogger.Info("Processing Bill with TxnID : " + bill.ListID, null);

            // A bill that reports IsPaid false is rejected; when IsPaid is missing the bill is
            // kept and IsPaid keeps its default.
            if (BillRet.IsPaid?.GetValue() is bool isPaid)
            {
                if (!isPaid)
                {
                    return null;
                }
                bill.IsPaid = isPaid;
            }

            // Each optional field is copied only when present, so absent fields keep the model's
            // defaults.
            if (BillRet.VendorRef != null)
            {
                if (BillRet.VendorRef.ListID != null)
                {
                    bill.VendorRef.ListID = BillRet.VendorRef.ListID.GetValue();
                }
                if (BillRet.VendorRef.FullName != null)
                {
                    bill.VendorRef.FullName = BillRet.VendorRef.FullName.GetValue();
                }
            }
            if (BillRet.TxnDate != null)
            {
                bill.Date = BillRet.TxnDate.GetValue();
            }
            if (BillRet.DueDate != null)
            {
                bill.BillDue = BillRet.DueDate.GetValue();
            }
            if (BillRet.AmountDue != null)
            {
                bill.AmountDue = BillRet.AmountDue.GetValue();
            }
            if (BillRet.RefNumber != null)
            {
                bill.RefNo = BillRet.RefNumber.GetValue();
            }
            if (BillRet.Memo != null)
            {
                bill.Memo = BillRet.Memo.GetValue();
            }

            // CheckNo takes the reference number of the first linked transaction that has one;
            // later linked transactions are not looked at.
            if (BillRet.LinkedTxnList != null)
            {
                for (int i = 0; i < BillRet.LinkedTxnList.Count; i++)
                {
                    var linkedTxn = BillRet.LinkedTxnList.GetAt(i);
                    if (linkedTxn.RefNumber != null)
                    {
                        bill.CheckNo = linkedTxn.RefNumber.GetValue();
                        break;
                    }
                }
            }

            if (BillRet.ExpenseLineRetList != null)
            {
                for (int i = 0; i < BillRet.ExpenseLineRetList.Count; i++)
                {
                    IExpenseLineRet expenseRet = BillRet.ExpenseLineRetList.GetAt(i);
                    if (expenseRet != null)
                    {
                        var expense = new QBBillExpenseLine();
                        if (expenseRet.TxnLineID != null)
                        {
                            expense.ListID = expenseRet.TxnLineID.GetValue();
                        }
                        _globalLogger.Info($"Processing Bill Expense Line {i} with TxnID : {expense.ListID}", null);
                        // A line whose billable status is anything but billable is left out; a
                        // line with no status is kept with Billable at its default.
                        if (expenseRet.BillableStatus != null)
                        {
                            if (expenseRet.BillableStatus.GetValue() != ENBillableStatus.bsBillable)
                            {
                                continue;
                            }
                            expense.Billable = true;
                        }
                        if (expenseRet.AccountRef != null)
                        {
                            expense.AccountRef = new QBIdentifier();
                            if (expenseRet.AccountRef.ListID != null)
                            {
                                expense.AccountRef.ListID = expenseRet.AccountRef.ListID.GetValue();
                            }
                            if (expenseRet.AccountRef.FullName != null)
                            {
                                expense.AccountRef.FullName = expenseRet.AccountRef.FullName.GetValue();
                            }
                        }
                        if (expenseRet.Amount != null)
                        {
                            expense.Amount = expenseRet.Amount.GetValue();
                        }
                        if (expenseRet.Memo != null)
                        {
                            expense.Memo = expenseRet.Memo.GetValue();
                        }
                        // A missing customer ListID or FullName becomes an empty string rather
                        // than null.
                        if (expenseRet.CustomerRef != null)
                        {
                            expense.CustomerRef = new QBIdentifier();
                            expense.CustomerRef.ListID = expenseRet.CustomerRef.ListID != null ? expenseRet.CustomerRef.ListID.GetValue() : string.Empty;
                            expense.CustomerRef.FullName = expenseRet.CustomerRef.FullName != null ? expenseRet.CustomerRef.FullName.GetValue() : string.Empty;
                            _globalLogger.Info("Expense Line - Customer Job Id : " + expense.CustomerRef.ListID + " and Customer Name : " + expense.CustomerRef.FullName, null);
                        }

                        bill.Expenses.Add(expense);
                    }
                }
            }

            return bill;
        }
    }
}
