/*
 * Creates, queries and modifies QuickBooks checks and their expense lines through QBFC message
 * sets. CreateCheck and UpdateCheck build a single-request message set in CreateCheckAddRequest or
 * CreateCheckModifyRequest, while FindChecks builds its query inline. Each sends its set with
 * DoRequests and passes the reply to ProcessCheckResponse. That method turns query, add and modify
 * replies into QBCheck objects through ProcessCheck and GetExpenseLines, reading back TxnID,
 * EditSequence and each line's TxnLineID. A later UpdateCheck depends on those values: the edit
 * sequence is required, and a line's ID decides whether it is sent as an existing line or as "-1".
 */
using Interop.QBFC15;
using QBIntegrator.ClientHelpers.QuickBooks.Connection;
using QBIntegrator.Models.Interfaces.Repositories;
using SelteTia.Models.Quickbooks;
using SelteTia.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QBIntegrator.ClientHelpers.QuickBooks
{
	public class QBCheckRepository : QBRepositoryBase, ICheckRepository
	{
		private readonly IQuickBooksConnection _QBConnection;
		private readonly IGlobalLogger _globalLogger;
		public QBCheckRepository(IQuickBooksConnection qbConnection, IGlobalLogger globalLogger)
			: base(globalLogger)
		{
			_QBConnection = qbConnection;
			_globalLogger = globalLogger;
		}
		/// <summary>
		/// Returns the check built from the add reply, or null when the reply yields no check.
		/// </summary>
		public QBCheck CreateCheck(QBCheck checkRequest)
		{
			var sessionManager = _QBConnection.GetSession();
			var requestMsgSet = CreateCheckAddRequest(checkRequest);

			var responseMsgSet = sessionManager.DoRequests(requestMsgSet);
			return ProcessCheckResponse(responseMsgSet).FirstOrDefault();
		}
		/// <summary>
		/// With the default arguments no filter is added, so every check is requested. Line items
		/// are always included so that ExpenseLines gets filled. listID filters on the entity
		/// ListID, and modifiedDate sets only a lower bound on modification time.
		/// </summary>
		public List<QBCheck> FindChecks(string listID = "", DateTime? modifiedDate = null)
		{
			IQuickBooksSessionManager sessionManager = _QBConnection.GetSession();
			var requestMsgSet = sessionManager.CreateMsgSetRequest();

			var checkQueryRq = requestMsgSet.AppendCheckQueryRq();

			checkQueryRq.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);

			checkQueryRq.IncludeLineItems.SetValue(true);

			if (!string.IsNullOrWhiteSpace(listID))
			{
				checkQueryRq.ORTxnQuery.TxnFilter.EntityFilter.OREntityFilter.ListIDList.Add(listID);
			}

			if (modifiedDate.HasValue)
			{
				checkQueryRq.ORTxnQuery.TxnFilter.ORDateRangeFilter.ModifiedDateRangeFilter.FromModifiedDate.SetValue(modifiedDate.Value, false);
			}

			var responseMsgSet = sessionManager.DoRequests(requestMsgSet);
			return ProcessCheckResponse(responseMsgSet);
		}

		public QBCheck UpdateCheck(QBCheck checkToUpdate)
		{
			var sessionManager = _QBConnection.GetSession();
			var requestMsgSet = CreateCheckModifyRequest(checkToUpdate);

			var responseMsgSet = sessionManager.DoRequests(requestMsgSet);
			return ProcessCheckResponse(responseMsgSet).FirstOrDefault();
		}

		/// <summary>
		/// IsToBePrinted is always true here, whatever PrintCheck holds, whereas the modify path
		/// follows PrintCheck. Memo, along with each line's Memo and Amount, is set without a blank
		/// check, and expense lines are appended in list order.
		/// </summary>
		private IMsgSetRequest CreateCheckAddRequest(QBCheck checkRequest)
		{
			var sessionManager = _QBConnection.GetSession();
			var requestMsgSet = sessionManager.CreateMsgSetRequest();
			ICheckAdd CheckAddRq = requestMsgSet.AppendCheckAddRq();

			if (checkRequest.TransactionDate.HasValue)
			{
				CheckAddRq.TxnDate.SetValue(checkRequest.TransactionDate.Value);
			}

			checkRequest.AccountRef.SetIQBBaseRef(
				listId: (listId) =>
				{
					CheckAddRq.AccountRef.ListID.SetValue(listId);
				},
				fullName: (fullName) =>
			   {
				   CheckAddRq.AccountRef.FullName.SetValue(fullName);
			   });
			checkRequest.PayeeEntityRef.SetIQBBaseRef(
				listId: (listId) =>
			   {
				   CheckAddRq.PayeeEntityRef.ListID.SetValue(listId);
			   },
				fullName: (fullName) =>
			   {
				   CheckAddRq.PayeeEntityRef.FullName.SetValue(fullName);
			   });
			CheckAddRq.Memo.SetValue(checkRequest.Memo);
			CheckAddRq.IsToBePrinted.SetValue(true);
			foreach (var qBExpenseLine in checkRequest.ExpenseLines)
			{
				IExpenseLineAdd ExpenseLineAdd = CheckAddRq.ExpenseLineAddList.Append();

				ExpenseLineAdd.Memo.SetValue(qBExpenseLine.Memo);
				// References on add lines are written by whichever identifier the model holds;
				// SetIQBBaseRef writes nothing for a missing CustomerRef.
				qBExpenseLine.AccountRef.SetIQBBaseRef(
					listId: (listId) =>
					{
						ExpenseLineAdd.AccountRef.ListID.SetValue(listId);
					},
					fullName: (fullName) =>
					{
						ExpenseLineAdd.AccountRef.FullName.SetValue(fullName);
					});
				ExpenseLineAdd.Amount.SetValue(qBExpenseLine.Value);
				qBExpenseLine.CustomerRef.SetIQBBaseRef(
					listId: (listId) =>
					{
						ExpenseLineAdd.CustomerRef.ListID.SetValue(listId);
					},
					fullName: (fullName) =>
					{
						ExpenseLineAdd.CustomerRef.FullName.SetValue(fullName);
					});
			}
			return requestMsgSet;
		}

		private IMsgSetRequest CreateCheckModifyRequest(QBCheck checkRequest)
		{
			var sessionManager = _QBConnection.GetSession();
			var requestMsgSet = sessionManager.CreateMsgSetRequest();
			ICheckMod CheckModifyRq = requestMsgSet.AppendCheckModRq();

			// TxnID is written only when present. The EditSequence check below throws before the
			// session sends anything.
			if (!string.IsNullOrWhiteSpace(checkRequest.TransactionId))
				CheckModifyRq.TxnID.SetValue(checkRequest.TransactionId);

			if (checkRequest.TransactionDate.HasValue)
			{
				CheckModifyRq.TxnDate.SetValue(checkRequest.TransactionDate.Value);
			}

			if (string.IsNullOrWhiteSpace(checkRequest.EditSequence))
				throw new Exception("Unable to update check with no edit sequence");
			CheckModifyRq.EditSequence.SetValue(checkRequest.EditSequence);

			checkRequest.AccountRef.SetIQBBaseRef(
				listId: (listId) =>
				{
					CheckModifyRq.AccountRef.ListID.SetValue(listId);
				},
				fullName: (fullName) =>
				{
					CheckModifyRq.AccountRef.FullName.SetValue(fullName);
				});
			checkRequest.PayeeEntityRef.SetIQBBaseRef(
				listId: (listId) =>
				{
					CheckModifyRq.PayeeEntityRef.ListID.SetValue(listId);
				},
				fullName: (fullName) =>
				{
					CheckModifyRq.PayeeEntityRef.FullName.SetValue(fullName);
				});
			CheckModifyRq.Memo.SetValue(checkRequest.Memo);
			CheckModifyRq.IsToBePrinted.SetValue(checkRequest.PrintCheck);

			// Lines are sent in model order; a line without TransactionLineId is sent with the
			// new-line TxnLineID "-1".
			foreach (var qBExpenseLine in checkRequest.ExpenseLines)
			{
				IExpenseLineMod expenseLineMod = CheckModifyRq.ExpenseLineModList.Append();

				expenseLineMod.Memo.SetValue(qBExpenseLine.Memo);
				qBExpenseLine.AccountRef.SetIQBBaseRef(
					listId: (listId) =>
					{
						expenseLineMod.AccountRef.ListID.SetValue(listId);
					},
				fullName: (fullName) =>
				{
					expenseLineMod.AccountRef.FullName.SetValue(fullName);
				});
				expenseLineMod.Amount.SetValue(qBExpenseLine.Value);

				qBExpenseLine.CustomerRef.SetIQBBaseRef(
					listId: (listId) =>
				   {
					   expenseLineMod.CustomerRef.ListID.SetValue(listId);
				   },
				fullName: (fullName) =>
				{
					expenseLineMod.CustomerRef.FullName.SetValue(fullName);
				});

				// For example, suppose a check is fetched with two lines and one new line is
				// appended to ExpenseLines. The request then carries the two IDs read back by
				// GetExpenseLine, followed by "-1" for the new line.
				if (!string.IsNullOrWhiteSpace(qBExpenseLine.TransactionLineId))
					expenseLineMod.TxnLineID.SetValue(qBExpenseLine.TransactionLineId);
				else
					expenseLineMod.TxnLineID.SetValue("-1");
			}

			return requestMsgSet;
		}

		/// <summary>
		/// A response is read only when its StatusCode equals SelteTia.Common.StatusCodeOK and it
		/// has Detail, which is stricter than the zero-or-above test used for accounts. Add and
		/// modify replies share one branch because each carries a single ICheckRet. Any other type
		/// throws.
		/// </summary>
		private List<QBCheck> ProcessCheckResponse(IMsgSetResponse responseMsgSet)
		{
			List<QBCheck> checklist = new List<QBCheck>();

			if (responseMsgSet == null)
				return checklist;

			IResponseList responseList = responseMsgSet.ResponseList;
			if (responseList == null)
				return checklist;

			for (int i = 0; i < responseList.Count; i++)
			{
				IResponse response = responseList.GetAt(i);
				if (response.StatusCode == SelteTia.Common.StatusCodeOK && response.Detail != null)
				{
					ENResponseType responseType = (ENResponseType)response.Type.GetValue();

					// Response returned from MsgSetRequests can be List or Ret for Query type requests
					switch (responseType)
					{
						// List responses
						case ENResponseType.rtCheckQueryRs:
							{
								ICheckRetList CheckRetList = (ICheckRetList)response.Detail;
								if (CheckRetList == null)
									break;

								checklist.AddRange(ProcessChecks(CheckRetList));
							}
							break;

						// Ret responses
						case ENResponseType.rtCheckModRs:
						case ENResponseType.rtCheckAddRs:
							{
								ICheckRet CheckRet = (ICheckRet)response.Detail;
								if (CheckRet == null)
									break;

								QBCheck qBCheck = ProcessCheck(CheckRet);
								if (qBCheck == null)
									break;

								checklist.Add(qBCheck);
							}

							break;
						default:
							throw new Exception("Unexpected response type when processing check responses from QuickBooks");

					}
				}
				else
				{
					// A failing response is logged and thrown only when its code is above 1. Codes
					// of 1 or below add nothing and raise nothing, so the returned list can hold
					// fewer checks than there are responses.
					if (response.StatusCode > 1)
					{
						_globalLogger.Error($"Status Code :{response.StatusCode}, Response Message : {response.StatusMessage}");
						throw new Exception($"{response.StatusCode} : {response.StatusMessage}");
					}
				}
			}
			return checklist;

		}
		/// <summary>
		/// Entries for which ProcessCheck returns null are skipped with their index logged, so
		/// positions in the result can differ from those in CheckRetList.
		/// </summary>
		private List<QBCheck> ProcessChecks(ICheckRetList CheckRetList)
		{
			List<QBCheck> checklist = new List<QBCheck>();

			_globalLogger.Info($"Processing {CheckRetList.Count} checks from QuickBooks response");

			for (int i = 0; i < CheckRetList.Count; i++)
			{
				QBCheck qBCheck = ProcessCheck(CheckRetList.GetAt(i));
				if (qBCheck == null)
				{
					_globalLogger.Info($"Check at index {i} in CheckRetList was null and will be skipped");
					continue;
				}

				checklist.Add(qBCheck);
			}

			return checklist;
		}
		/// <summary>
		/// Returns null only for a null CheckRet. Otherwise each field QBFC returned is copied and
		/// the rest keep their QBCheck defaults. References and the address are converted by
		/// GetIdentifier and GetAddress from the base class.
		/// </summary>
		private QBCheck ProcessCheck(ICheckRet CheckRet)
		{
			if (CheckRet == null)
			{
				_globalLogger.Info("CheckRet is null");
				return null;
			}

			QBCheck check = new QBCheck();

			if (CheckRet.TimeCreated != null)
				check.TimeCreated = CheckRet.TimeCreated.GetValue();

			if (CheckRet.TimeModified != null)
				check.TimeModified = CheckRet.TimeModified.GetValue();

			if (CheckRet.TxnID != null)
				check.TransactionId = CheckRet.TxnID.GetValue();

			if (CheckRet.TxnDate != null)
				check.TransactionDate = CheckRet.TxnDate.GetValue();

			if (CheckRet.PayeeEntityRef != null)
				check.PayeeEntityRef = GetIdentifier(CheckRet.PayeeEntityRef);

			if (CheckRet.AccountRef != null)
				check.AccountRef = GetIdentifier(CheckRet.AccountRef);

			if (CheckRet.RefNumber != null)
				check.RefNumber = CheckRet.RefNumber.GetValue();

			if (CheckRet.Amount != null)
				check.Amount = CheckRet.Amount.GetValue();

			if (CheckRet.Memo != null)
				check.Memo = CheckRet.Memo.GetValue();

			if (CheckRet.Address != null)
				check.Address = GetAddress(CheckRet.Address);

			if (CheckRet.IsToBePrinted != null)
				check.PrintCheck = CheckRet.IsToBePrinted.GetValue();

			// ExpenseLines is replaced only when the reply includes a line list, which FindChecks
			// requests through IncludeLineItems.
			if (CheckRet.ExpenseLineRetList != null)
				check.ExpenseLines = GetExpenseLines(CheckRet.ExpenseLineRetList);

			if (CheckRet.EditSequence != null)
				check.EditSequence = CheckRet.EditSequence.GetValue();

			return check;
		}
		/// <summary>
		/// Null entries are skipped with a log message, and kept lines stay in their source order.
		/// </summary>
		private List<QBExpenseLine> GetExpenseLines(IExpenseLineRetList expenseLineRetList)
		{
			List<QBExpenseLine> list = new List<QBExpenseLine>();

			_globalLogger.Info($"Processing {expenseLineRetList.Count} expense lines from QuickBooks response");

			for (int i = 0; i < expenseLineRetList.Count; i++)
			{
				IExpenseLineRet expenseLineRet = expenseLineRetList.GetAt(i);
				if (expenseLineRet == null)
				{
					_globalLogger.Info($"Expense line at index {i} in ExpenseLineRetList was null and will be skipped");
					continue;
				}

				list.Add(GetExpenseLine(expenseLineRet));
			}

			return list;
		}
		private static QBExpenseLine GetExpenseLine(IExpenseLineRet expenseLineRet)
		{
			QBExpenseLine expenseLine = new QBExpenseLine();

			if (expenseLineRet.AccountRef != null)
				expenseLine.AccountRef = GetIdentifier(expenseLineRet.AccountRef);

			if (expenseLineRet.Amount != null)
				expenseLine.Value = expenseLineRet.Amount.GetValue();

			if (expenseLineRet.Memo != null)
				expenseLine.Memo = expenseLineRet.Memo.GetValue();

			if (expenseLineRet.CustomerRef != null)
				expenseLine.CustomerRef = GetIdentifier(expenseLineRet.CustomerRef);

			// Reading TxnLineID back lets CreateCheckModifyRequest send this line under its
			// existing ID instead of "-1".
			if (expenseLineRet.TxnLineID != null)
				expenseLine.TransactionLineId = expenseLineRet.TxnLineID.GetValue();

			return expenseLine;
		}
	}
}
