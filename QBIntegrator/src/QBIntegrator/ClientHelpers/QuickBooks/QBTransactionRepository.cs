/*
 * Reads from QuickBooks, through the QBFC request and response objects, the check transactions
 * deleted within an optional deletion-date window, and turns them into QBDeletedTxn models.
 * GetQBDeletedTxns opens a session from the injected connection, appends one TxnDeletedQuery to a
 * message set and runs it. The reply then passes through three walkers: from the response list, to
 * the returned list, to each deleted record. Non-OK responses go to the base class's
 * HandleErrorResponse instead of producing results.
 */
using Interop.QBFC15;
using SelteTia.Logging;
using SelteTia.Models.Quickbooks;
using QBIntegrator.ClientHelpers.QuickBooks.Connection;
using System;
using System.Collections.Generic;
using QBIntegrator.Models.Interfaces.Repositories;

namespace QBIntegrator.ClientHelpers.QuickBooks
{

    public class QBTransactionRepository : QBRepositoryBase, ITransactionRepository
    {
        /// <summary>
        /// Supplies the session for each query; set once in the constructor.
        /// </summary>
        private IQuickBooksConnection _QBConnection;
        
        public QBTransactionRepository(IQuickBooksConnection qbConnection, IGlobalLogger globalLogger) : base(globalLogger)
        {
            _QBConnection = qbConnection;
        }

        #region Queries

        /// <summary>
        /// Either bound may be omitted; with neither set, no deleted-date range filter is sent with
        /// the query.
        /// </summary>
        public List<QBDeletedTxn> GetQBDeletedTxns(DateTime? FromDate = null, DateTime? ToDate = null)
        {
            IQuickBooksSessionManager sessionManager = _QBConnection.GetSession();
            IMsgSetRequest requestSet = sessionManager.CreateMsgSetRequest();
            ITxnDeletedQuery txnDeletedQuery = requestSet.AppendTxnDeletedQueryRq();
            if (FromDate.HasValue)
            {
                txnDeletedQuery.DeletedDateRangeFilter.FromDeletedDate.SetValue((DateTime)FromDate, false);
            }
            if (ToDate.HasValue)
            {
                txnDeletedQuery.DeletedDateRangeFilter.ToDeletedDate.SetValue((DateTime)ToDate, false);
            }
            // Only check deletions are requested; other deleted transaction types are not returned
            // unless more ENTxnDelType values are added here.
            txnDeletedQuery.TxnDelTypeList.Add(ENTxnDelType.tdtCheck);
            IMsgSetResponse responseMsgSet = sessionManager.DoRequests(requestSet);
            return WalkTxnDeletedQueryRs(responseMsgSet);
        }

        private List<QBDeletedTxn> WalkTxnDeletedQueryRs(IMsgSetResponse responseMsgSet)
        {
            List<QBDeletedTxn> TransactionsDeleted = new List<QBDeletedTxn>();
            // A null response set or response list yields an empty list rather than null, so
            // callers can iterate the result without a null check.
            if (responseMsgSet == null) return TransactionsDeleted;
            IResponseList responseList = responseMsgSet.ResponseList;
            if (responseList == null) return TransactionsDeleted;
            for (int i = 0; i < responseList.Count; i++)
            {
                IResponse response = responseList.GetAt(i);
                // A response with an OK status but a null Detail falls into the else branch and is
                // reported as an error too.
                if (response.StatusCode == SelteTia.Common.StatusCodeOK && response.Detail != null)
                {
                    if (response.Detail != null && response.Type.GetValue() == (short)ENResponseType.rtTxnDeletedQueryRs)
                    {
                        // Each matching response replaces the list rather than adding to it, so
                        // with several TxnDeletedQueryRs replies only the last would be returned;
                        // one query is appended above, so one reply is expected.
                        ITxnDeletedRetList TxnDeletedRetList = (ITxnDeletedRetList)response.Detail;
                        if (TxnDeletedRetList != null)
                            TransactionsDeleted = WalkTxnDeletedRetList(TxnDeletedRetList);
                    }
                }
                else
                {
                    HandleErrorResponse(response, "Transaction", response.StatusMessage);
                }

            }

            return TransactionsDeleted;
        }

        private List<QBDeletedTxn> WalkTxnDeletedRetList(ITxnDeletedRetList TxnDeletedRetList)
        {
            List<QBDeletedTxn> TransactionsDeleted = new List<QBDeletedTxn>();
            for (int i = 0; i < TxnDeletedRetList.Count; i++)
            {
                ITxnDeletedRet TxnDeletedRet = TxnDeletedRetList.GetAt(i);
                if (TxnDeletedRet != null)
                {
                    TransactionsDeleted.Add(WalkTxnDeletedRet(TxnDeletedRet));
                }
            }
            return TransactionsDeleted;
        }

        private QBDeletedTxn WalkTxnDeletedRet(ITxnDeletedRet TxnDeletedRet)
        {
            QBDeletedTxn TransactionDeleted = new QBDeletedTxn();
            if (TxnDeletedRet.TxnDelType != null)
                TransactionDeleted.TxnType = TxnDeletedRet.TxnDelType.GetValue();
            // TxnID uses a null-conditional read, so a record without it gets a null TxnId, while
            // other absent fields keep the model's defaults.
            TransactionDeleted.TxnId = TxnDeletedRet.TxnID?.GetValue();
            if (TxnDeletedRet.TimeCreated != null)
                TransactionDeleted.TimeCreated = TxnDeletedRet.TimeCreated.GetValue();
            if (TxnDeletedRet.TimeDeleted != null)
                TransactionDeleted.TimeDeleted = TxnDeletedRet.TimeDeleted.GetValue();
            if (TxnDeletedRet.RefNumber != null)
                TransactionDeleted.RefNumber = TxnDeletedRet.RefNumber.GetValue();
            return TransactionDeleted;
        }

        #endregion
    }
}
