/*
 * Creates, queries and modifies QuickBooks check transactions with their expense lines, converting
 * between QBFC requests and replies and the QBCheck and QBExpenseLine models. CreateCheck and
 * UpdateCheck build a one-request message set through CreateCheckAddRequest or
 * CreateCheckModifyRequest, send it on a session taken from the injected connection, and return
 * the first check mapped from the reply. FindChecks builds a filtered query that includes line
 * items. All replies go through ProcessCheckResponse, which maps checks with ProcessCheck and its
 * expense line helpers and throws on status codes above 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Interop.QBFC15;
using SelteTia.QuickBooks.Connection;
using SelteTia.Models;
using SelteTia.QuickBooks.Enums;
using Common.Constants;

namespace SelteTia.QuickBooks
{
    public class QBCheckRepository : QBRepositoryBase, AccountingClient.ICheckRepository
    {
        /// <summary>
        /// Source of sessions; each public method and each request builder asks it for a session on
        /// its own.
        /// </summary>
        private readonly IQuickBooksConnection _QBConnection;
        
        public QBCheckRepository(IQuickBooksConnection qbConnection)
        {
            _QBConnection = qbConnection;
        }

        /// <summary>
        /// Returns null when the reply carries no check. The add request always marks the check to
        /// be printed, whatever PrintCheck holds.
        /// </summary>
        public QBCheck CreateCheck(QBCheck checkRequest)
        {
            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest qbRequest = CreateCheckAddRequest(checkRequest);

            IMsgSetResponse qbResponse = session.DoRequests(qbRequest);

            return ProcessCheckResponse(qbResponse).FirstOrDefault();
        }

        /// <summary>
        /// Both filters are optional and combine: a non-blank listID adds that ListID to the entity
        /// filter, and modifiedDate sets only a lower bound on the modified date, with no upper
        /// bound.
        /// </summary>
        public List<QBCheck> FindChecks(string listID = "", DateTime? modifiedDate = null)
        {
            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest qbRequest = session.CreateMsgSetRequest();

            ICheckQuery checkQuery = qbRequest.AppendCheckQueryRq();
            checkQuery.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);
            // Line items are requested so each returned check comes with its ExpenseLineRetList,
            // which ProcessCheck maps into ExpenseLines.
            checkQuery.IncludeLineItems.SetValue(true);

            if(!string.IsNullOrWhiteSpace(listID))
            {
                checkQuery.ORTxnQuery.TxnFilter.EntityFilter.OREntityFilter.ListIDList.Add(listID);
            }
            if(modifiedDate.HasValue)
            {
                checkQuery.ORTxnQuery.TxnFilter.ORDateRangeFilter.ModifiedDateRangeFilter.FromModifiedDate.SetValue(modifiedDate.Value, false);
            }
            IMsgSetResponse qbResponse = session.DoRequests(qbRequest);
            return ProcessCheckResponse(qbResponse);
        }

        /// <summary>
        /// A blank EditSequence throws while the request is built, so nothing is sent; otherwise
        /// returns the modified check as read back, or null if the reply has none.
        /// </summary>
        public QBCheck UpdateCheck(QBCheck checkToUpdate)
        {
            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest qbRequest = CreateCheckModifyRequest(checkToUpdate);

            IMsgSetResponse qbResponse = session.DoRequests(qbRequest);

            return ProcessCheckResponse(qbResponse).FirstOrDefault();
        }
        #region Helper Methods

        /// <summary>
        /// Builds a message set holding one add request on a session obtained here. SetIQBBaseRef
        /// receives one callback that writes a ListID and one that writes a FullName into the
        /// matching request reference.
        /// </summary>
        private IMsgSetRequest CreateCheckAddRequest(QBCheck checkRequest)
        {
            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest qbRequest = session.CreateMsgSetRequest();
            ICheckAdd CheckAddRq = qbRequest.AppendCheckAddRq();

            //Set field value for TxnDate
            if (checkRequest.TransactionDate.HasValue)
            {
                CheckAddRq.TxnDate.SetValue(checkRequest.TransactionDate.Value);
            }

            //Set field value for AccountRef 
            checkRequest.AccountRef.SetIQBBaseRef((listId) =>
            {
                CheckAddRq.AccountRef.ListID.SetValue(listId);
            }, (fullName) =>
            {
                CheckAddRq.AccountRef.FullName.SetValue(fullName);
            });

            //Set field value for PayeeEntityRef 
            checkRequest.PayeeEntityRef.SetIQBBaseRef((listId) =>
            {
                CheckAddRq.PayeeEntityRef.ListID.SetValue(listId);
            }, (fullName) =>
            {
                CheckAddRq.PayeeEntityRef.FullName.SetValue(fullName);
            });
            //Set field value for Memo
            CheckAddRq.Memo.SetValue(checkRequest.Memo);

            // New checks are always flagged to be printed; only the modify path takes the flag
            // from PrintCheck.
            CheckAddRq.IsToBePrinted.SetValue(true);

            // Each line needs an AccountRef object; the CustomerRef is optional.
            foreach (var expenseLine in checkRequest.ExpenseLines)
            {
                // ExpenseLines must be non-null; each entry appends one expense line in list order
                // with its memo, account, amount and customer.
                IExpenseLineAdd expenseLineAdd = CheckAddRq.ExpenseLineAddList.Append();
                expenseLineAdd.Memo.SetValue(expenseLine.Memo);
                expenseLine.AccountRef.SetIQBBaseRef((listId) =>
                {
                    expenseLineAdd.AccountRef.ListID.SetValue(listId);
                }, (fullName) =>
                {
                    expenseLineAdd.AccountRef.FullName.SetValue(fullName);
                });
                // Value is the line amount; GetExpenseLine reads it back into the same property.
                expenseLineAdd.Amount.SetValue(expenseLine.Value);
                expenseLine.CustomerRef.SetIQBBaseRef((listId) =>
                {
                    expenseLineAdd.CustomerRef.ListID.SetValue(listId);
                }, (fullName) =>
                {
                    expenseLineAdd.CustomerRef.FullName.SetValue(fullName);
                });
            }

            return qbRequest;
        }
         
        /// <summary>
        /// TxnID and EditSequence are both copied by ProcessCheck from replies, so a model read
        /// through FindChecks carries what this request needs. A blank TransactionId is left out of
        /// the request.
        /// </summary>
        private IMsgSetRequest CreateCheckModifyRequest(QBCheck checkRequest)
        {
            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest qbRequest = session.CreateMsgSetRequest();
            ICheckMod CheckModifyRq = qbRequest.AppendCheckModRq();

            if (!string.IsNullOrWhiteSpace(checkRequest.TransactionId))
            {
                CheckModifyRq.TxnID.SetValue(checkRequest.TransactionId);
            }

            //Set field value for TxnDate
            if (checkRequest.TransactionDate.HasValue)
            {
                CheckModifyRq.TxnDate.SetValue(checkRequest.TransactionDate.Value);
            }

            // Thrown after TxnID and date are set but before any reference or line, so the partly
            // built request is dropped unsent.
            if (string.IsNullOrWhiteSpace(checkRequest.EditSequence))
            {
                throw new Exception("Unable to update check with no edit sequence");
            }
            CheckModifyRq.EditSequence.SetValue(checkRequest.EditSequence);

            //Set field value for AccountRef 
            checkRequest.AccountRef.SetIQBBaseRef((listId) =>
            {
                CheckModifyRq.AccountRef.ListID.SetValue(listId);
            }, (fullName) =>
            {
                CheckModifyRq.AccountRef.FullName.SetValue(fullName);
            });

            //Set field value for PayeeEntityRef 
            checkRequest.PayeeEntityRef.SetIQBBaseRef((listId) =>
            {
                CheckModifyRq.PayeeEntityRef.ListID.SetValue(listId);
            }, (fullName) =>
            {
                CheckModifyRq.PayeeEntityRef.FullName.SetValue(fullName);
            });
            //Set field value for Memo
            CheckModifyRq.Memo.SetValue(checkRequest.Memo);

            // Unlike CreateCheckAddRequest, the print flag here follows the model's PrintCheck.
            CheckModifyRq.IsToBePrinted.SetValue(checkRequest.PrintCheck);

            foreach (var expenseLine in checkRequest.ExpenseLines)
            {
                // Every entry in ExpenseLines becomes one line mod in the same order; the list
                // must be non-null.
                IExpenseLineMod expenseLineMod = CheckModifyRq.ExpenseLineModList.Append();
                expenseLineMod.Memo.SetValue(expenseLine.Memo);
                expenseLine.AccountRef.SetIQBBaseRef((listId) =>
                {
                    expenseLineMod.AccountRef.ListID.SetValue(listId);
                }, (fullName) =>
                {
                    expenseLineMod.AccountRef.FullName.SetValue(fullName);
                });
                expenseLineMod.Amount.SetValue(expenseLine.Value);
                expenseLine.CustomerRef.SetIQBBaseRef((listId) =>
                {
                    expenseLineMod.CustomerRef.ListID.SetValue(listId);
                }, (fullName) =>
                {
                    expenseLineMod.CustomerRef.FullName.SetValue(fullName);
                });

                // A line with no TxnLineID is sent with the new-line TxnLineID "-1", unlike lines
                // that carry the ID of an existing line.
                if (!string.IsNullOrWhiteSpace(expenseLine.TransactionLineId))
                {
                    expenseLineMod.TxnLineID.SetValue(expenseLine.TransactionLineId);
                }
                else
                {
                    expenseLineMod.TxnLineID.SetValue("-1");
                }
            }

            return qbRequest;
        }

        /// <summary>
        /// Walks every reply in the set. Only a reply with status 0 and a Detail is mapped, so a
        /// Detail on any nonzero status is ignored, unlike the account version which maps any
        /// non-negative status.
        /// </summary>
        private List<QBCheck> ProcessCheckResponse(IMsgSetResponse responseMsgSet)
        {
            var response = new List<QBCheck>();
            if (responseMsgSet == null)
                return response;

            IResponseList qbResponseList = responseMsgSet.ResponseList;
            if (qbResponseList == null)
                return response;

            //if we sent only one request, there is only one response, we'll walk the list for this sample
            for (int count = 0; count < qbResponseList.Count; count++)
            {
                IResponse qbResponse = qbResponseList.GetAt(count);
                if (qbResponse.StatusCode == 0 && qbResponse.Detail != null)
                {
                    ENResponseType commandResponseType = (ENResponseType)qbResponse.Type.GetValue();
                    switch (commandResponseType)
                    {
                        case ENResponseType.rtCheckQueryRs:
                            ICheckRetList checkListQuery = (Interop.QBFC15.ICheckRetList)qbResponse.Detail;
                            if (checkListQuery != null)
                            {
                                response.AddRange(ProcessChecks(checkListQuery));
                            }
                            break;

                        case ENResponseType.rtCheckAddRs:
                            ICheckRet checkAdd = (Interop.QBFC15.ICheckRet)qbResponse.Detail;
                            if(checkAdd != null)
                                response.Add(ProcessCheck(checkAdd));
                            break;

                        case ENResponseType.rtCheckModRs:
                            ICheckRet checkMod = (Interop.QBFC15.ICheckRet)qbResponse.Detail;
                            if (checkMod != null)
                                response.Add(ProcessCheck(checkMod));
                            break;

                        default:
                            // Any reply type other than check query, add or mod throws, so this
                            // method only serves check message sets.
                            throw new Exception("Unexpected response type when processing check responses from QuickBooks");

                    }
                    // Skips the status check below, which only applies to replies that were not
                    // mapped.
                    continue;
                }
                
                // Only codes above 1 throw; status 1, negative codes and 0 without Detail fall
                // through and add nothing. Example: a query reply with status 1 leaves the list
                // empty, while a reply with status 3100 is logged and thrown as "3100 : " followed
                // by its message.
                if(qbResponse.StatusCode > 1)
                {
                    Log.Error($"Status Code :{qbResponse.StatusCode}, Response Message : {qbResponse.StatusMessage}");
                    throw new Exception($"{qbResponse.StatusCode} : {qbResponse.StatusMessage}");
                }
            }

            return response;
        }
        /// <summary>
        /// Maps entries in list order.
        /// </summary>
        private List<QBCheck> ProcessChecks(ICheckRetList CheckRetList)
        {
            var checks = new List<QBCheck>();

            for (int c = 0; c < CheckRetList.Count; c++)
            {
                QBCheck check = ProcessCheck(CheckRetList.GetAt(c));
                if (check != null)
                    checks.Add(check);
            }

            return checks;
        }
        /// <summary>
        /// TimeCreated, TimeModified, TxnID, TxnDate and Amount are read without null checks, while
        /// the other fields are copied only when present. Amount is converted to double, as is each
        /// line's Value; references go through GetIdentifier and the address through GetAddress.
        /// </summary>
        private QBCheck ProcessCheck(ICheckRet CheckRet)
        {
            var response = new QBCheck();
            response.TimeCreated = CheckRet.TimeCreated.GetValue();
            response.TimeModified = CheckRet.TimeModified.GetValue();
            response.TransactionId = CheckRet.TxnID.GetValue();
            response.TransactionDate = CheckRet.TxnDate.GetValue();
            if (CheckRet.PayeeEntityRef != null)
            {
                response.PayeeEntityRef = GetIdentifier(CheckRet.PayeeEntityRef);
            }
            if (CheckRet.AccountRef != null)
            {
                response.AccountRef = GetIdentifier(CheckRet.AccountRef);
            }
            if (CheckRet.RefNumber != null)
            {
                response.RefNumber = CheckRet.RefNumber.GetValue();
            }
            response.Amount = (double)CheckRet.Amount.GetValue();
            if (CheckRet.Memo != null)
            {
                response.Memo = CheckRet.Memo.GetValue();
            }
            if (CheckRet.Address != null)
            {
                response.Address = GetAddress(CheckRet.Address);
            }
            if (CheckRet.IsToBePrinted != null)
            {
                response.PrintCheck = CheckRet.IsToBePrinted.GetValue();
            }
            if (CheckRet.ExpenseLineRetList != null)
            {
                response.ExpenseLines = GetExpenseLines(CheckRet.ExpenseLineRetList);
            }
            if (CheckRet.EditSequence != null)
            {
                // Together with TransactionId this is what CreateCheckModifyRequest needs to send
                // the check back as a modification.
                response.EditSequence = CheckRet.EditSequence.GetValue();
            }

            return response;
        }
        /// <summary>
        /// Skips null entries and keeps the rest in list order.
        /// </summary>
        private List<QBExpenseLine> GetExpenseLines(IExpenseLineRetList expenseLineRetList)
        {
            var result = new List<QBExpenseLine>();
            for (int c = 0; c < expenseLineRetList.Count; c++)
            {
                IExpenseLineRet expenseLine = expenseLineRetList.GetAt(c);
                if (expenseLine != null)
                {
                    result.Add(GetExpenseLine(expenseLine));
                }
            }

            return result;
        }

        private QBExpenseLine GetExpenseLine(IExpenseLineRet expenseLineRet)
        {
            var retVal = new QBExpenseLine();
            if (expenseLineRet.AccountRef != null)
            {
                retVal.AccountRef = GetIdentifier(expenseLineRet.AccountRef);
            }
            if (expenseLineRet.Amount != null)
            {
                retVal.Value = (double)expenseLineRet.Amount.GetValue();
            }
            if (expenseLineRet.Memo != null)
            {
                retVal.Memo = expenseLineRet.Memo.GetValue();
            }
            if (expenseLineRet.CustomerRef != null)
            {
                retVal.CustomerRef = GetIdentifier(expenseLineRet.CustomerRef);
            }
            // Reading the TxnLineID lets an update send the line back under its existing ID
            // instead of as a new line "-1".
            if (expenseLineRet.TxnLineID != null)
            {
                retVal.TransactionLineId = expenseLineRet.TxnLineID.GetValue();
            }

            return retVal;
        }
        #endregion Helper Methods
    }
}
