using Interop.QBFC15;
using SelteTia.AccountingClient;
using SelteTia.Models;
using SelteTia.QuickBooks.Connection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelteTia.QuickBooks
{
    public class QBTransactionRepository : QBRepositoryBase, ITransactionRepository
    {
        private IQuickBooksConnection _QBConnection;

        public QBTransactionRepository(IQuickBooksConnection qbConnection)
        {
            _QBConnection = qbConnection;
        }
        /// <summary>
        /// Method is used to return deleted transactions in QuickBooks in the specified timeframe, or if
        /// no timeframe is specified it returns all the deleted transactions that have happened since the company
        /// was added to QuickBooks
        /// 1) https://developer-static.intuit.com/qbSDK-current/Common/newOSR/TxnDeletedQuery.html
        /// 2) https://developer-static.intuit.com/qbSDK-current/Common/newOSR/TxnDeletedRetList.html
        /// </summary>
        /// <param name="FromDate">beginning of time window to look for deleted transactions</param>
        /// <param name="ToDate">end of time window to look for deleted transactions</param>
        /// <returns></returns>
        public List<QBDeletedTxn> GetQBDeletedTxns(DateTime? FromDate = null, DateTime? ToDate = null)
        {
            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest requestMsgSet = session.CreateMsgSetRequest();
            //Ask what deleted transactions are on file
            ITxnDeletedQuery TxnDeletedRq = requestMsgSet.AppendTxnDeletedQueryRq();

            if (FromDate != null)
            {
                // The false argument keeps the date without a time-zone adjustment.
                TxnDeletedRq.DeletedDateRangeFilter.FromDeletedDate.SetValue((DateTime)FromDate, false);
            }

            if (ToDate != null)
            {
                TxnDeletedRq.DeletedDateRangeFilter.ToDeletedDate.SetValue((DateTime)ToDate, false);
            }

            TxnDeletedRq.TxnDelTypeList.Add(ENTxnDelType.tdtCheck);

            IMsgSetResponse responseMsgSet = session.DoRequests(requestMsgSet);
            return WalkTxnDeletedQueryRs(responseMsgSet);
        }
        /// <summary>
        /// Traverses the response of the TxnDeletedQueryRq
        /// 1) https://developer-static.intuit.com/qbSDK-current/Common/newOSR/TxnDeletedQuery.html
        /// </summary>
        /// <param name="responseMsgSet">The response of the TxnDeletedQueryRq</param>
        /// <returns>List<TxnDeletedRet></returns>
        private List<QBDeletedTxn> WalkTxnDeletedQueryRs(IMsgSetResponse responseMsgSet)
        {
            List<QBDeletedTxn> toCustomers = new List<QBDeletedTxn>();
            if (responseMsgSet == null) return toCustomers;

            IResponseList responseList = responseMsgSet.ResponseList;
            if (responseList == null) return toCustomers;

            for (int i = 0; i < responseList.Count; i++)
            {
                IResponse response = responseList.GetAt(i);
                // Only the TxnDeletedQueryRs response is used; if more than one arrives, the last
                // replaces earlier results.
                if (response.StatusCode >= 0 && response.Detail != null && response.Type.GetValue() == (short)ENResponseType.rtTxnDeletedQueryRs)
                {
                    ITxnDeletedRetList TxnDeletedRet = (ITxnDeletedRetList)response.Detail;
                    if (TxnDeletedRet != null)
                    {
                        toCustomers = WalkTxnDeletedRetList(TxnDeletedRet);
                    }
                }
            }

            return toCustomers;
        }
        /// <summary>
        /// Traverses the TxnDeletedRet
        /// 1) https://developer-static.intuit.com/qbSDK-current/Common/newOSR/TxnDeletedRet.html
        /// </summary>
        /// <param name="TxnDeletedRetList">The object that holds the deleted transactions returned from
        /// the TxnDeletedQueryRq</param>
        /// <returns>List<TxnDeletedRet></returns>
        private List<QBDeletedTxn> WalkTxnDeletedRetList(ITxnDeletedRetList TxnDeletedRetList)
        {
            List<QBDeletedTxn> toCustomers = new List<QBDeletedTxn>();
            for (int i = 0; i < TxnDeletedRetList.Count; i++)
            {
                ITxnDeletedRet TxnDeletedRet = TxnDeletedRetList.GetAt(i);
                if (TxnDeletedRet != null)
                {
                    toCustomers.Add(WalkTxnDeletedRet(TxnDeletedRet));
                }
            }

            return toCustomers;
        }
        /// <summary>
        /// Traverses the TxnDeletedRet
        /// 1) https://developer-static.intuit.com/qbSDK-current/Common/newOSR/TxnDeletedRet.html
        /// </summary>
        /// <param name="TxnDeletedRet">Holds a deleted transaction that has occurred in QuickBooks</param>
        /// <returns>TxnDeletedRet</returns>
        private QBDeletedTxn WalkTxnDeletedRet(ITxnDeletedRet TxnDeletedRet)
        {
            QBDeletedTxn toCustomers = new QBDeletedTxn();

            if (TxnDeletedRet.TxnDelType != null)
            {
                toCustomers.TxnType = TxnDeletedRet.TxnDelType.GetValue();
            }

            toCustomers.TxnId = TxnDeletedRet.TxnID?.GetValue();

            if (TxnDeletedRet.TimeCreated != null)
            {
                toCustomers.TimeCreated = TxnDeletedRet.TimeCreated.GetValue();
            }

            // This checks TimeCreated, so a missing TimeDeleted with a present TimeCreated throws
            // here.
            if (TxnDeletedRet.TimeCreated != null)
            {
                toCustomers.TimeDeleted = TxnDeletedRet.TimeDeleted.GetValue();
            }

            if (TxnDeletedRet.RefNumber != null)
            {
                toCustomers.RefNumber = TxnDeletedRet.RefNumber.GetValue();
            }

            return toCustomers;
        }
    }
}
