/*
 * Reads, adds and modifies QuickBooks deposits through QBFC message sets and turns the returned
 * records into QBDeposit objects with their lines. Every public method gets a session from the
 * injected connection, sends one request and passes the response set to WalkDepositQueryRs. That
 * method checks status codes and dispatches on response type to ProcessDeposits, either once per
 * add or modify result or through WalkDepositQueryRet for query lists. The filter query is paged:
 * the caller sends back the returned continuation token to fetch the next page. The add and modify
 * builders map a QBDeposit onto a request with exactly one deposit line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interop.QBFC15;
using QBIntegrator.ClientHelpers.QuickBooks.Connection;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Models.Valravik;
using SelteTia.Logging;
using SelteTia.Models.Quickbooks;
namespace QBIntegrator.ClientHelpers.QuickBooks
{
    public class QBDepositRepository : QBRepositoryBase, IDepositRepository
    {
        private IQuickBooksConnection _QBConnection;
        /// <summary>
        /// Records failed status codes in WalkDepositQueryRs just before they are rethrown as
        /// exceptions.
        /// </summary>
        private readonly IGlobalLogger _globalLogger;

        /// <summary>
        /// The same logger goes to the base constructor and is also kept here for
        /// WalkDepositQueryRs.
        /// </summary>
        public QBDepositRepository(IQuickBooksConnection qbConnection, IGlobalLogger globalLogger) : base(globalLogger)
        {
            _QBConnection = qbConnection;
            _globalLogger = globalLogger;
        }

        /// <summary>
        /// Pages of up to 50 deposits with their lines; providers and customer jobs are entity
        /// ListIDs sent in one entity filter, and TxnDate covers that whole day. The returned
        /// token is empty when no deposits remain.
        /// </summary>
        public ListContinuationTokenModel<QBDeposit> GetDepositsByFilters(List<string> providers = null, List<string> customerJobs = null, DateTime? TxnDate = null, string continuationToken = "")
        {
            var session = _QBConnection.GetSession();
            var msgSet = session.CreateMsgSetRequest();
            var depositQuery = msgSet.AppendDepositQueryRq();

            // A call without a token starts a new iterator. When the caller passes a token from an
            // earlier page, the iterator is switched to continue that run instead.
            depositQuery.iterator.SetValue(ENiterator.itStart);
            if (!string.IsNullOrWhiteSpace(continuationToken))
            {
                depositQuery.iteratorID.SetValue(continuationToken);
                depositQuery.iterator.SetValue(ENiterator.itContinue);
            }
            depositQuery.ORDepositQuery.DepositFilter.MaxReturned.SetValue(50);
            if (TxnDate != null)
            {
                // The range runs from midnight to one minute before the next midnight, so a
                // TxnDate at 14:30 gives 00:00 to 23:59 of that same day.
                depositQuery.ORDepositQuery.DepositFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(TxnDate.Value.Date);
                depositQuery.ORDepositQuery.DepositFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(TxnDate.Value.Date.AddDays(1).AddMinutes(-1));
            }
            // Null lists count as empty, and providers come before customer jobs in the combined
            // ListID list.
            foreach (var listId in (providers ?? new List<string>()).Concat(customerJobs ?? new List<string>()))
            {
                depositQuery.ORDepositQuery.DepositFilter.EntityFilter.OREntityFilter.ListIDList.Add(listId);
            }
            // Line items are requested so that ProcessDeposits can fill DepositLines for each
            // page.
            depositQuery.IncludeLineItems.SetValue(true);

            var responseMsgSet = session.DoRequests(msgSet);
            var page = new ListContinuationTokenModel<QBDeposit>();
            page.Results = WalkDepositQueryRs(responseMsgSet);
            // The iterator details are read from the first response, the only request appended to
            // this set.
            var response = responseMsgSet?.ResponseList?.Count > 0 ? responseMsgSet.ResponseList.GetAt(0) : null;
            // Worked case: a page of 50 with 20 remaining keeps the iterator ID as the token. The
            // next page, with 0 remaining, returns an empty token even though it still carries its
            // results.
            page.ContinuationToken = response != null && !string.IsNullOrWhiteSpace(response.iteratorID) && response.iteratorRemainingCount != 0 ? response.iteratorID : string.Empty;
            return page;
        }

        public List<QBDeposit> GetDepositById(string depositId)
        {
            var session = _QBConnection.GetSession();
            var msgSet = session.CreateMsgSetRequest();

            var depositQuery = msgSet.AppendDepositQueryRq();

            // This matches the deposit by its own TxnID.
            depositQuery.ORDepositQuery.TxnIDList.Add(depositId);
            // No iterator or date filter is used here; a TxnID that matches nothing gives an empty
            // list, not an exception.
            var responseMsgSet = session.DoRequests(msgSet);
            return WalkDepositQueryRs(responseMsgSet);
        }

        /// <summary>
        /// Returns the deposit as QuickBooks stored it, including the TxnID and EditSequence that
        /// BuildDepositModRq needs for later updates. A failing status reaches the caller as an
        /// exception.
        /// </summary>
        public QBDeposit CreateDeposit(QBDeposit depositRequest)
        {
            var session = _QBConnection.GetSession();
            var request = BuildDepositAddRq(depositRequest);
            var responseMsgSet = session.DoRequests(request);

            return WalkDepositQueryRs(responseMsgSet)?.FirstOrDefault();
        }

        /// <summary>
        /// depositRequest must carry the TxnID and the current EditSequence from a recent read,
        /// since the modify request sends both to identify the record.
        /// </summary>
        public QBDeposit UpdateDeposit(QBDeposit depositRequest)
        {
            var session = _QBConnection.GetSession();
            var request = BuildDepositModRq(depositRequest);
            var responseMsgSet = session.DoRequests(request);

            return WalkDepositQueryRs(responseMsgSet)?.FirstOrDefault();
        }

        /// <summary>
        /// Process response from the QuickBooks Deposit Request
        /// </summary>
        /// <param name="responseMsgSet"></param>
        /// <returns></returns>
        private List<QBDeposit> WalkDepositQueryRs(IMsgSetResponse responseMsgSet)
        {
            // Unlike the customer walk, a missing response set or list gives an empty list here,
            // never null.
            var result = new List<QBDeposit>();

            if (responseMsgSet == null) return result;
            var responseList = responseMsgSet.ResponseList;
            if (responseList == null) return result;

            for (int i = 0; i < responseList.Count; i++)
            {
                var response = responseList.GetAt(i);
                // Status 1 (nothing matched) gives an empty result; a higher status is logged and
                // then thrown, so a failed add or modify reaches the caller as "code : message".
                if (response.StatusCode == 0 && response.Detail != null)
                {
                    var responseType = (ENResponseType)response.Type.GetValue();
                    IDepositRet depositRet;

                    switch (responseType)
                    {
                        case ENResponseType.rtDepositAddRs:
                        case ENResponseType.rtDepositModRs:
                            depositRet = (IDepositRet)response.Detail;
                            if (depositRet == null)
                            {
                                // continue inside the switch skips to the next response in the
                                // outer loop.
                                continue;
                            }
                            result.Add(ProcessDeposits(depositRet));
                            break;
                        case ENResponseType.rtDepositQueryRs:
                            var depositRetList = (IDepositRetList)response.Detail;
                            // The query list replaces result rather than appending to it, so
                            // result holds only the deposits from this response.
                            result = WalkDepositQueryRet(depositRetList);
                            break;
                        default:
                            throw new Exception(
                                "Unexpected response type when processing Deposit responses from QuickBooks");
                    }
                }
                else if (response.StatusCode == 1)
                {
                    continue;
                }
                else if (response.StatusCode > 0)
                {
                    _globalLogger.Error($"Status Code :{ response.StatusCode}, Response Message : { response.StatusMessage}");
                    throw new Exception($"{ response.StatusCode} : { response.StatusMessage}");
                }
                else
                {
                    // Reached for a zero status without detail, or for a negative status.
                    throw new Exception("Unexpected error while processing Deposit");
                }
            }

            return result;
        }

        /// <summary>
        /// Walk DepositRetList returned from QuickBooks and process resulting Deposits
        /// </summary>
        /// <param name="DepositRet"></param>
        /// <returns></returns>
        private List<QBDeposit> WalkDepositQueryRet(IDepositRetList DepositRet)
        {
            var result = new List<QBDeposit>();

            // A null list yields an empty result; each record is otherwise converted in the order
            // QuickBooks returned it.
            if (DepositRet == null) return result;

            for (int i = 0; i < DepositRet.Count; i++)
            {
                var depositRes = ProcessDeposits(DepositRet.GetAt(i));
                if (depositRes != null)
                {
                    result.Add(depositRes);
                }
            }

            return result;
        }

        /// <summary>
        /// Copies each header field only when QuickBooks returned it, leaving the QBDeposit default
        /// otherwise. It then builds one QBDepositLine per returned line.
        /// </summary>
        private QBDeposit ProcessDeposits(IDepositRet DepositRet)
        {
            var res = new QBDeposit();

            if (DepositRet.TxnID != null)
            {
                res.TransactionId = DepositRet.TxnID.GetValue();
            }

            if (DepositRet.TimeCreated != null)
            {
                res.TimeCreated = DepositRet.TimeCreated.GetValue();
            }

            if (DepositRet.TimeModified != null)
            {
                res.TimeModified = DepositRet.TimeModified.GetValue();
            }

            if (DepositRet.TxnDate != null)
            {
                res.TransactionDate = DepositRet.TxnDate.GetValue();
            }

            if (DepositRet.EditSequence != null)
            {
                res.EditSequence = DepositRet.EditSequence.GetValue();
            }

            if (DepositRet.DepositToAccountRef.ListID != null)
            {
                res.DepositToAccountRef = GetIdentifier(DepositRet.DepositToAccountRef);
            }

            if (DepositRet.Memo != null)
            {
                res.Memo = DepositRet.Memo.GetValue();
            }

            if (DepositRet.DepositTotal != null)
            {
                // Amount holds the deposit total across all lines, not the value of any single
                // line.
                res.Amount = Convert.ToDouble(DepositRet.DepositTotal.GetValue());
            }

            // DepositLines is always a list, empty when no lines came back, so callers can iterate
            // it without a null check.
            res.DepositLines = new List<QBDepositLine>();
            for (int i = 0; DepositRet.DepositLineRetList != null && i < DepositRet.DepositLineRetList.Count; i++)
            {
                var lineRet = DepositRet.DepositLineRetList.GetAt(i);
                // A missing line amount becomes 0 and other missing line fields become null. The
                // line's entity reference is stored as CustomerRef, and the payment method keeps
                // only its full name.
                res.DepositLines.Add(new QBDepositLine
                {
                    TxnLineID = lineRet.TxnLineID?.GetValue(),
                    Amount = lineRet.Amount != null ? lineRet.Amount.GetValue() : 0,
                    Memo = lineRet.Memo?.GetValue(),
                    AccountRef = lineRet.AccountRef != null ? GetIdentifier(lineRet.AccountRef) : null,
                    CustomerRef = lineRet.EntityRef != null ? GetIdentifier(lineRet.EntityRef) : null,
                    PaymentMethodRef = lineRet.PaymentMethodRef?.FullName?.GetValue()
                });
            }

            return res;
        }

        /// <summary>
        /// Builds an add request with one deposit line from the flat QBDeposit fields.
        /// TransactionDate, DepositToAccountRef, LineAccountRef and CustomerEntityRef must all be
        /// set, because each is dereferenced without a check.
        /// </summary>
        private IMsgSetRequest BuildDepositAddRq(QBDeposit depositRequest)
        {
            var session = _QBConnection.GetSession();
            var requestMsgSet = session.CreateMsgSetRequest();

            var depositAdd = requestMsgSet.AppendDepositAddRq();

            #region Header level fields in an DepositAdd Request
            //Set Header level field value 

            depositAdd.TxnDate.SetValue(depositRequest.TransactionDate.Value);
            // The header account is sent both by full name and by ListID.
            depositAdd.DepositToAccountRef.FullName.SetValue(depositRequest.DepositToAccountRef.FullName);
            depositAdd.DepositToAccountRef.ListID.SetValue(depositRequest.DepositToAccountRef.ListID);
            depositAdd.Memo.SetValue(depositRequest.Memo);
            #endregion

            #region Line elements Add in an Deposit
            //Set field value for DepositLineAdd "ORDepositLineAdd.DepositInfo"
            IDepositLineAdd depositLineAdd = depositAdd.DepositLineAddList.Append();
            depositLineAdd.ORDepositLineAdd.DepositInfo.AccountRef.FullName.SetValue(depositRequest.LineAccountRef.FullName);
            depositLineAdd.ORDepositLineAdd.DepositInfo.AccountRef.ListID.SetValue(depositRequest.LineAccountRef.ListID);
            // The header memo is repeated on the single line.
            depositLineAdd.ORDepositLineAdd.DepositInfo.Memo.SetValue(depositRequest.Memo);
            // Every line added here is recorded as a check payment, with RefNumber as its check
            // number.
            depositLineAdd.ORDepositLineAdd.DepositInfo.PaymentMethodRef.FullName.SetValue("Check");
            depositLineAdd.ORDepositLineAdd.DepositInfo.CheckNumber.SetValue(depositRequest.RefNumber);
            depositLineAdd.ORDepositLineAdd.DepositInfo.Amount.SetValue(depositRequest.Amount);
            // The line's entity comes from CustomerEntityRef, which ProcessDeposits reads back as
            // the line's CustomerRef.
            depositLineAdd.ORDepositLineAdd.DepositInfo.EntityRef.ListID.SetValue(depositRequest.CustomerEntityRef.ListID);
            depositLineAdd.ORDepositLineAdd.DepositInfo.EntityRef.FullName.SetValue(depositRequest.CustomerEntityRef.FullName);
            #endregion
            return requestMsgSet;
        }

        /// <summary>
        /// TxnID and EditSequence identify the deposit and the version being changed. The appended
        /// line carries the account, memo, check number and amount; unlike the add request, it sets
        /// no entity or payment method.
        /// </summary>
        private IMsgSetRequest BuildDepositModRq(QBDeposit depositRequest)
        {
            var session = _QBConnection.GetSession();
            var requestMsgSet = session.CreateMsgSetRequest();
            var depositMod = requestMsgSet.AppendDepositModRq();

            #region Header level fields in an Deposit
            //Set Header level field value 
            depositMod.TxnID.SetValue(depositRequest.TransactionId);
            depositMod.EditSequence.SetValue(depositRequest.EditSequence);
            depositMod.TxnDate.SetValue(depositRequest.TransactionDate.Value);
            depositMod.DepositToAccountRef.ListID.SetValue(depositRequest.DepositToAccountRef.ListID);
            depositMod.DepositToAccountRef.FullName.SetValue(depositRequest.DepositToAccountRef.FullName);
            depositMod.Memo.SetValue(depositRequest.Memo);
            #endregion

            #region Line elements Mod in an Deposit
            //Set field value for DepositLineMod 
            IDepositLineMod depositLineMod = depositMod.DepositLineModList.Append();
            depositLineMod.ORDepositLineMod.DepositInfoMod.AccountRef.ListID.SetValue(depositRequest.LineAccountRef.ListID);
            depositLineMod.ORDepositLineMod.DepositInfoMod.AccountRef.FullName.SetValue(depositRequest.LineAccountRef.FullName);
            depositLineMod.ORDepositLineMod.DepositInfoMod.Memo.SetValue(depositRequest.Memo);
            depositLineMod.ORDepositLineMod.DepositInfoMod.CheckNumber.SetValue(depositRequest.RefNumber);
            depositLineMod.ORDepositLineMod.DepositInfoMod.Amount.SetValue(depositRequest.Amount);
            #endregion
            return requestMsgSet;
        }
    }
}
