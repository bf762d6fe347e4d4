/*
 * Reads, creates and updates QuickBooks accounts through QBFC message sets. Each public method
 * that sends a request takes a session from the injected connection and builds one message set
 * holding a single account query, add or modify request. It sends that set with DoRequests and
 * hands the reply to ProcessAccountResponse, which turns each returned account into a QBAccount
 * through ProcessAccount. The name lookups then narrow that list with ExactMatchingAccount to the
 * one account whose FullName equals the requested name. Modify requests require an EditSequence,
 * which ProcessAccount fills from the account QuickBooks returns.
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
	public class QBAccountRepository : QBRepositoryBase, IAccountRepository
	{
		private readonly IQuickBooksConnection _QBConnection;
		private readonly IGlobalLogger _globalLogger;
		public QBAccountRepository(IQuickBooksConnection qbConnection, IGlobalLogger globalLogger) : base(globalLogger)
		{
			_QBConnection = qbConnection;
			_globalLogger = globalLogger;
		}
		/// <summary>
		/// No filter is set on the query, so the result is every account QuickBooks returns for an
		/// unfiltered query. The list is empty when the reply is null or carries no usable detail.
		/// </summary>
		public List<QBAccount> GetAccounts()
		{
			IQuickBooksSessionManager sessionManager = _QBConnection.GetSession();
			var requestMsgSet = sessionManager.CreateMsgSetRequest();

			requestMsgSet.AppendAccountQueryRq();
			var responseMsgSet = sessionManager.DoRequests(requestMsgSet);
			return ProcessAccountResponse(responseMsgSet);
		}

		/// <summary>
		/// Even with the FullNameList filter, the reply still goes through ExactMatchingAccount. If
		/// several accounts come back, they are logged and only one whose FullName equals Name,
		/// ignoring case, is returned; otherwise the result is null.
		/// </summary>
		public QBAccount GetAccountByFullName(string Name)
		{
			_globalLogger.Info($"QBAccountRepository : Get {Name} Account From QB");
			IQuickBooksSessionManager sessionManager = _QBConnection.GetSession();
			var requestMsgSet = sessionManager.CreateMsgSetRequest();

			var AccountQueryRq = requestMsgSet.AppendAccountQueryRq();

			AccountQueryRq.ORAccountListQuery.FullNameList.Add(Name);
			var responseMsgSet = sessionManager.DoRequests(requestMsgSet);

			var accountList = ProcessAccountResponse(responseMsgSet);
			return ExactMatchingAccount(accountList, Name);
		}

		/// <summary>
		/// An empty list returns null. With several entries, their full names are logged, but the
		/// result is still only the first entry whose FullName equals accountName under a
		/// current-culture case-insensitive comparison. A non-empty list therefore still yields
		/// null when no entry matches exactly.
		/// </summary>
		private QBAccount ExactMatchingAccount(List<QBAccount> accountList, string accountName)
		{
			if (!accountList.Any())
			{
				_globalLogger.Info($"QBAccountRepository : No matchig account found");
				return null;
			}

			if (accountList.Count > 1)
			{
				List<string> accountNameList = accountList.Select(a => a.FullName).ToList();
				_globalLogger.Info("QBAccountRepository - GetAccountByFullName : Multiple Account Found with same Name : " + string.Join(", ", accountNameList));
			}

			return accountList.FirstOrDefault(a => accountName.Equals(a.FullName, StringComparison.CurrentCultureIgnoreCase));
		}

		public QBAccount GetAccountByNameExactMatch(string Name)
		{
			_globalLogger.Info($"QBAccountRepository : Get {Name} Account From QB");

			string AccountName = Name;

			// Only the last segment is sent as a contains filter. For example, "Expenses:Rent"
			// queries on "Rent", which can return "Rent", "Expenses:Rent" and "Rental".
			// ExactMatchingAccount then compares against the full "Expenses:Rent" and keeps only
			// that account.
			if (Name.Contains(':'))
			{
				AccountName = Name.Split(':')?.LastOrDefault();
			}

			IQuickBooksSessionManager sessionManager = _QBConnection.GetSession();
			var requestMsgSet = sessionManager.CreateMsgSetRequest();

			var AccountQueryRq = requestMsgSet.AppendAccountQueryRq();
			AccountQueryRq.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);
			AccountQueryRq.ORAccountListQuery.AccountListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
			AccountQueryRq.ORAccountListQuery.AccountListFilter.ORNameFilter.NameFilter.Name.SetValue(AccountName);
			var responseMsgSet = sessionManager.DoRequests(requestMsgSet);

			var accountList = ProcessAccountResponse(responseMsgSet);
			return ExactMatchingAccount(accountList, Name);
		}

		public List<QBAccount> GetAccountsByNameAndType(string Name, string Type)
		{
			_globalLogger.Info($"QBAccountRepository : Get {Name} Account From QB");

			string AccountName = Name;

			// The same last-segment rule applies here, but the matches are returned without exact
			// filtering, so "Rent" yields every account whose name contains it. A name ending in
			// ":", such as "Expenses:", leaves an empty last segment, which the check below treats
			// as no name filter.
			if (Name.Contains(':'))
			{
				AccountName = Name.Split(':')?.LastOrDefault();
			}

			IQuickBooksSessionManager sessionManager = _QBConnection.GetSession();
			var requestMsgSet = sessionManager.CreateMsgSetRequest();

			var AccountQueryRq = requestMsgSet.AppendAccountQueryRq();
			AccountQueryRq.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);

			if (!string.IsNullOrWhiteSpace(AccountName))
			{
				AccountQueryRq.ORAccountListQuery.AccountListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(
					ENMatchCriterion.mcContains);

				AccountQueryRq.ORAccountListQuery.AccountListFilter.ORNameFilter.NameFilter.Name.SetValue(AccountName);
			}

			// Type is parsed into ENAccountType ignoring case, and an unrecognised string makes
			// Enum.Parse throw ArgumentException before DoRequests. With Name and Type both blank,
			// the query is unfiltered.
			if (!string.IsNullOrWhiteSpace(Type))
			{
				ENAccountType ENType = (ENAccountType)Enum.Parse(typeof(ENAccountType), Type, true);
				AccountQueryRq.ORAccountListQuery.AccountListFilter.AccountTypeList.Add(ENType);
			}

			var responseMsgSet = sessionManager.DoRequests(requestMsgSet);
			return ProcessAccountResponse(responseMsgSet);

		}
		public List<QBAccount> GetAccountByType(string Name)
		{
			// Blank input returns null, not an empty list. The type is parsed before a session is
			// requested, so an unrecognised type throws without touching the connection.
			if (string.IsNullOrWhiteSpace(Name))
			{ return null; }
			ENAccountType ENType = (ENAccountType)Enum.Parse(typeof(ENAccountType), Name, true);
			IQuickBooksSessionManager sessionManager = _QBConnection.GetSession();
			var requestMsgSet = sessionManager.CreateMsgSetRequest();

			var AccountQueryRq = requestMsgSet.AppendAccountQueryRq();
			AccountQueryRq.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);

			AccountQueryRq.ORAccountListQuery.AccountListFilter.AccountTypeList.Add(ENType);

			var responseMsgSet = sessionManager.DoRequests(requestMsgSet);
			return ProcessAccountResponse(responseMsgSet);
		}
		/// <summary>
		/// Returns the account built by ProcessAccount from the add reply, or null when that reply
		/// produces no account.
		/// </summary>
		public QBAccount AddAccount(QBAccount qBAccount)
		{
			IQuickBooksSessionManager sessionManager = _QBConnection.GetSession();
			var requestMsgSet = sessionManager.CreateMsgSetRequest();

			BuildAccountAddRq(requestMsgSet, qBAccount);

			var responseMsgSet = sessionManager.DoRequests(requestMsgSet);
			return ProcessAccountResponse(responseMsgSet).FirstOrDefault();
		}

		/// <summary>
		/// A blank EditSequence makes BuildAccountModRq throw before DoRequests, so nothing is
		/// sent.
		/// </summary>
		public QBAccount UpdateAccount(QBAccount qBAccount)
		{
			IQuickBooksSessionManager sessionManager = _QBConnection.GetSession();
			var requestMsgSet = sessionManager.CreateMsgSetRequest();

			BuildAccountModRq(requestMsgSet, qBAccount);

			var responseMsgSet = sessionManager.DoRequests(requestMsgSet);
			return ProcessAccountResponse(responseMsgSet).FirstOrDefault();
		}

		/// <summary>
		/// Name, AccountNumber and Desc are written only when non-blank, while IsActive is always
		/// sent. An AccountType that Enum.Parse cannot read throws here, unlike the modify path,
		/// which falls back to SetAsString.
		/// </summary>
		private static void BuildAccountAddRq(IMsgSetRequest requestMsgSet, QBAccount qBAccount)
		{
			var accountAdd = requestMsgSet.AppendAccountAddRq();

			if (!string.IsNullOrWhiteSpace(qBAccount.Name))
				accountAdd.Name.SetValue(qBAccount.Name);
			accountAdd.IsActive.SetValue(qBAccount.IsActive);
			if (!string.IsNullOrWhiteSpace(qBAccount.AccountNumber))
				accountAdd.AccountNumber.SetValue(qBAccount.AccountNumber);
			if (!string.IsNullOrWhiteSpace(qBAccount.Desc))
				accountAdd.Desc.SetValue(qBAccount.Desc);

			if (!string.IsNullOrWhiteSpace(qBAccount.AccountType))
				accountAdd.AccountType.SetValue((ENAccountType)Enum.Parse(typeof(ENAccountType), qBAccount.AccountType, true));
		}

		/// <summary>
		/// A response is read when its status code is zero or above and it carries Detail. Query
		/// replies add every returned account, while add and modify replies add one account each.
		/// Any other response type throws. Responses that fail the check are passed to
		/// HandleErrorResponse from the base class.
		/// </summary>
		private List<QBAccount> ProcessAccountResponse(IMsgSetResponse responseMsgSet)
		{
			List<QBAccount> accountlist = new List<QBAccount>();

			if (responseMsgSet == null)
				return accountlist;

			IResponseList responseList = responseMsgSet.ResponseList;
			if (responseList == null)
				return accountlist;

			for (int i = 0; i < responseList.Count; i++)
			{
				IResponse response = responseList.GetAt(i);
				if (response.StatusCode >= 0 && response.Detail != null)
				{
					ENResponseType responseType = (ENResponseType)response.Type.GetValue();

					switch (responseType)
					{
						case ENResponseType.rtAccountQueryRs:
							IAccountRetList accountRetList = (IAccountRetList)response.Detail;
							if (accountRetList == null)
								break;

							accountlist.AddRange(ProcessAccounts(accountRetList));
							break;
						case ENResponseType.rtAccountAddRs:
							IAccountRet accountAddRet = (IAccountRet)response.Detail;
							if (accountAddRet == null)
								break;

							accountlist.Add(ProcessAccount(accountAddRet));
							break;
						case ENResponseType.rtAccountModRs:
							IAccountRet accountModRet = (IAccountRet)response.Detail;
							if (accountModRet == null)
								break;

							accountlist.Add(ProcessAccount(accountModRet));
							break;
						default:
							throw new Exception($"QBAccountRepository : Unexpected response type : {responseType} when processing account responses from QuickBooks");
					}
				}
				else
				{
					HandleErrorResponse(response, "Account", "");
				}
			}
			return accountlist;
		}
		private List<QBAccount> ProcessAccounts(IAccountRetList accountRetList)
		{
			List<QBAccount> accountList = new List<QBAccount>();

			for (int i = 0; i < accountRetList.Count; i++)
			{
				QBAccount account = ProcessAccount(accountRetList.GetAt(i));
				if (account != null)
				{
					_globalLogger.Info($"QBAccountRepository : Account found : {account.ListID}, {account.FullName}, {account.Name}, {account.AccountType}");
					accountList.Add(account);
				}
			}

			return accountList;
		}
		/// <summary>
		/// Each field is copied only when QBFC returned it, and the rest keep their QBAccount
		/// defaults. AccountType keeps the GetAsString text, whereas SpecialAccountType is the enum
		/// value's ToString.
		/// </summary>
		private static QBAccount ProcessAccount(IAccountRet accountRet)
		{
			QBAccount account = new QBAccount();

			if (accountRet.ListID != null)
				account.ListID = accountRet.ListID?.GetValue();

			if (accountRet.Name != null)
				account.Name = accountRet.Name?.GetValue();

			if (accountRet.FullName != null)
				account.FullName = accountRet.FullName?.GetValue();

			if (accountRet.AccountType != null)
				account.AccountType = accountRet.AccountType.GetAsString();

			if (accountRet.IsActive != null)
				account.IsActive = accountRet.IsActive.GetValue();

			if (accountRet.TimeCreated != null)
				account.TimeCreated = accountRet.TimeCreated.GetValue();

			if (accountRet.TimeModified != null)
				account.TimeModified = accountRet.TimeModified.GetValue();

			if (accountRet.SpecialAccountType != null)
				account.SpecialAccountType = accountRet.SpecialAccountType.GetValue().ToString();

			if (accountRet.AccountNumber != null)
				account.AccountNumber = accountRet.AccountNumber.GetValue();

			if (accountRet.Desc != null)
				account.Desc = accountRet.Desc.GetValue();

			if (accountRet.EditSequence != null)
				account.EditSequence = accountRet.EditSequence.GetValue();

			return account;
		}
		private static void BuildAccountModRq(IMsgSetRequest requestMsgSet, QBAccount qBAccount)
		{
			var accountMod = requestMsgSet.AppendAccountModRq();

			if (!string.IsNullOrWhiteSpace(qBAccount.ListID))
				accountMod.ListID.SetValue(qBAccount.ListID);
			if (!string.IsNullOrWhiteSpace(qBAccount.Name))
				accountMod.Name.SetValue(qBAccount.Name);
			accountMod.IsActive.SetValue(qBAccount.IsActive);
			if (!string.IsNullOrWhiteSpace(qBAccount.AccountNumber))
				accountMod.AccountNumber.SetValue(qBAccount.AccountNumber);
			if (!string.IsNullOrWhiteSpace(qBAccount.Desc))
				accountMod.Desc.SetValue(qBAccount.Desc);
			if (!string.IsNullOrWhiteSpace(qBAccount.AccountType))
			{
				ENAccountType modAccountType;
				// TryParse accepts an enum member name first. Otherwise the raw text goes through
				// SetAsString, so an AccountType read by ProcessAccount via GetAsString can be
				// sent back unchanged.
				if (Enum.TryParse(qBAccount.AccountType, true, out modAccountType))
					accountMod.AccountType.SetValue(modAccountType);
				else
					accountMod.AccountType.SetAsString(qBAccount.AccountType);
			}

			// This check runs after the fields are set but before DoRequests is reached, so a
			// blank value aborts the update with nothing sent.
			if (string.IsNullOrWhiteSpace(qBAccount.EditSequence))
				throw new Exception("Unable to update account with no edit sequence");
			accountMod.EditSequence.SetValue(qBAccount.EditSequence);

		}
	}
}
