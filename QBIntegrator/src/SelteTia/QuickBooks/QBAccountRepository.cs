/*
 * Reads and writes QuickBooks chart-of-accounts entries through QBFC message sets and maps each
 * returned account into a QBAccount model. Each request follows the same order: get a session from
 * the injected connection, create a message set, append exactly one account query, add or mod
 * request, send it with DoRequests, then hand the response to ProcessAccountResponse. Name lookups
 * narrow the result with ExactMatchingAccount, while add and mod requests are filled from the
 * model by BuildAccountAddRq and BuildAccountModRq. Error replies surface as exceptions from
 * ProcessAccountResponse rather than as empty results.
 */
using Common;
using Common.EnumExtensions;
using Interop.QBFC15;
using SelteTia.Models;
using SelteTia.QuickBooks.Connection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelteTia.QuickBooks
{
    public class QBAccountRepository : QBRepositoryBase, AccountingClient.IAccountRepository
    {
        /// <summary>
        /// Supplied by the caller; every method asks it for a session again instead of keeping one
        /// in a field.
        /// </summary>
        private IQuickBooksConnection _QBConnection;

        public QBAccountRepository(IQuickBooksConnection qbConnection)
        {
            _QBConnection = qbConnection;
        }

        #region Repository Methods
        
        /// <summary>
        /// The account query carries no filter, so every account in the reply comes back as one
        /// flat list.
        /// </summary>
        public List<QBAccount> GetAccounts()
        {
            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest qbRequest = session.CreateMsgSetRequest();

            qbRequest.AppendAccountQueryRq();

            IMsgSetResponse qbResponse = session.DoRequests(qbRequest);

            return ProcessAccountResponse(qbResponse);
        }

        /// <summary>
        /// The query uses FullNameList, so Name must be the full colon-separated path, for example
        /// "Expenses:Office"; the reply is then checked again for a case-insensitive FullName
        /// match.
        /// </summary>
        public QBAccount GetAccountByFullName(string Name)
        {
            Log.Info("QBAccountRepository : Get " + Name + " Account From QB");
            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest qbRequest = session.CreateMsgSetRequest();

            IAccountQuery accountQuery = qbRequest.AppendAccountQueryRq();
            accountQuery.ORAccountListQuery.FullNameList.Add(Name);

            IMsgSetResponse qbResponse = session.DoRequests(qbRequest);

            var accountList = ProcessAccountResponse(qbResponse);

            return ExactMatchingAccount(accountList, Name);

        }

        /// <summary>
        /// Returns null when the list is empty or when no entry's FullName equals accountName
        /// ignoring case under the current culture. With several candidates it logs all their names
        /// and returns the first match in response order. Example: candidates "Expenses:Office" and
        /// "Office Supplies" with accountName "expenses:office" yield the first one. accountName
        /// must be non-null, since Equals is called on it.
        /// </summary>
        private QBAccount ExactMatchingAccount(List<QBAccount> accountList, string accountName)
        {
            if (!accountList.Any())
            {
                Log.Info($"QBAccountRepository : No matchig account found");
                return null;
            }
            if (accountList.Count > 1)
            {
                var accountNames = accountList.Select(a => a.FullName).ToList();
                Log.Info($"QBAccountRepository - GetAccountByFullName : Multiple Account Found with same Name : {string.Join(", ", accountNames)}");
            }
            QBAccount account = accountList.FirstOrDefault(a => accountName.Equals(a.FullName, StringComparison.CurrentCultureIgnoreCase));
            return account;
        }

        /// <summary>
        /// Name must not be null, because Contains is called on it before any request is built; the
        /// result is null when no returned account matches the full name exactly.
        /// </summary>
        public QBAccount GetAccountByNameExactMatch(string Name)
        {
            Log.Info("QBAccountRepository : Get " + Name + " Account From QB");
            string accountName = Name;
            // Only the segment after the last colon goes into the contains filter, while the
            // untouched Name is used later for the exact comparison. Example: "Expenses:Office"
            // searches for "Office", which may also return "Office Supplies", and
            // ExactMatchingAccount keeps only an account whose FullName is "Expenses:Office".
            if (Name.Contains(':'))
            {
                accountName = Name.Split(':')?.LastOrDefault();
            }

            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest qbRequest = session.CreateMsgSetRequest();


            IAccountQuery accountQuery = qbRequest.AppendAccountQueryRq();
            // Asks for metadata along with the response data; the contains criterion means partial
            // names come back and must be filtered afterwards.
            accountQuery.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);
            accountQuery.ORAccountListQuery.AccountListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
            accountQuery.ORAccountListQuery.AccountListFilter.ORNameFilter.NameFilter.Name.SetValue(accountName);

            IMsgSetResponse qbResponse = session.DoRequests(qbRequest);

            var accountList = ProcessAccountResponse(qbResponse);

            return ExactMatchingAccount(accountList, Name);
        }

        /// <summary>
        /// Same shortened contains search as GetAccountByNameExactMatch, but every partial match is
        /// returned unfiltered, so "Expenses:Office" can yield any account whose name contains
        /// "Office".
        /// </summary>
        public List<QBAccount> GetAccountsByName(string Name)
        {
            Log.Info("QBAccountRepository : Get " + Name + " Account From QB");
            string accountName = Name;
            if (Name.Contains(':'))
            {
                accountName = Name.Split(':')?.LastOrDefault();
            }

            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest qbRequest = session.CreateMsgSetRequest();


            IAccountQuery accountQuery = qbRequest.AppendAccountQueryRq();
            accountQuery.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);
            accountQuery.ORAccountListQuery.AccountListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
            accountQuery.ORAccountListQuery.AccountListFilter.ORNameFilter.NameFilter.Name.SetValue(accountName);

            IMsgSetResponse qbResponse = session.DoRequests(qbRequest);

            return ProcessAccountResponse(qbResponse);
        }

        /// <summary>
        /// Returns null, not an empty list, for a blank type name. Otherwise Name must match an
        /// ENAccountType member name ignoring case, or Enum.Parse throws before any session is
        /// requested.
        /// </summary>
        public List<QBAccount> GetAccountByType(string Name)
        {
            if (string.IsNullOrWhiteSpace(Name))
            {
                return null;
            }
            ENAccountType accountType = (ENAccountType)Enum.Parse(typeof(ENAccountType), Name, true);
            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest qbRequest = session.CreateMsgSetRequest();

            IAccountQuery accountQuery = qbRequest.AppendAccountQueryRq();
            accountQuery.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);
            accountQuery.ORAccountListQuery.AccountListFilter.AccountTypeList.Add(accountType);

            IMsgSetResponse qbResponse = session.DoRequests(qbRequest);
            return ProcessAccountResponse(qbResponse);
        }

        /// <summary>
        /// Throws when the add is rejected; returns null only if the reply carries no account.
        /// </summary>
        public QBAccount AddAccount(QBAccount qBAccount)
        {
            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest qbRequest = session.CreateMsgSetRequest();

            BuildAccountAddRq(qbRequest, qBAccount);

            IMsgSetResponse qbResponse = session.DoRequests(qbRequest);
            return ProcessAccountResponse(qbResponse).FirstOrDefault();
        }

        /// <summary>
        /// Returns the account as read back from the mod reply. BuildAccountModRq throws when
        /// EditSequence is blank, so in that case nothing is sent; the EditSequence that
        /// ProcessAccount copies from a query result is the value this request carries.
        /// </summary>
        public QBAccount UpdateAccount(QBAccount qBAccount)
        {
            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest qbRequest = session.CreateMsgSetRequest();

            BuildAccountModRq(qbRequest, qBAccount);

            IMsgSetResponse qbResponse = session.DoRequests(qbRequest);
            return ProcessAccountResponse(qbResponse).FirstOrDefault();
        }
        #endregion Repository Methods

        #region Helper Methods

        /// <summary>
        /// Blank string fields are left out of the add request rather than sent empty, while
        /// IsActive is always set from the model. AccountType is parsed ignoring case against
        /// ENAccountType, so a name that is not a member makes Enum.Parse throw before the request
        /// is sent.
        /// </summary>
        private void BuildAccountAddRq(IMsgSetRequest requestMsgSet, QBAccount qBAccount)
        {
            IAccountAdd accountAddRq = requestMsgSet.AppendAccountAddRq();

            if (!string.IsNullOrWhiteSpace(qBAccount.Name))
            {
                accountAddRq.Name.SetValue(qBAccount.Name);
            }

            accountAddRq.IsActive.SetValue(qBAccount.IsActive);

            if (!string.IsNullOrWhiteSpace(qBAccount.AccountNumber))
            {
                accountAddRq.AccountNumber.SetValue(qBAccount.AccountNumber);
            }

            if (!string.IsNullOrWhiteSpace(qBAccount.Desc))
            {
                accountAddRq.Desc.SetValue(qBAccount.Desc);
            }

            if (!string.IsNullOrWhiteSpace(qBAccount.AccountType))
            {
                accountAddRq.AccountType.SetValue((ENAccountType)Enum.Parse(typeof(ENAccountType), qBAccount.AccountType, true));
            }
        }

        /// <summary>
        /// Turns every response in the set into accounts. Error replies throw with their status
        /// code and message; other replies without Detail are skipped as an empty result.
        /// </summary>
        private List<QBAccount> ProcessAccountResponse(IMsgSetResponse responseMsgSet)
        {
            var response = new List<QBAccount>();
            if (responseMsgSet == null)
                return response;

            IResponseList qbResponseList = responseMsgSet.ResponseList;
            if (qbResponseList == null)
                return response;

            //if we sent only one request, there is only one response, we'll walk the list for this sample
            for (int resCount = 0; resCount < qbResponseList.Count; resCount++)
            {
                IResponse qbResponse = qbResponseList.GetAt(resCount);
                // An "Error" severity stops processing at once, so accounts collected from earlier
                // replies in the same set are discarded along with the exception.
                if (qbResponse.StatusSeverity == "Error")
                {
                    string statusError = $"QBAccountRepository : Request failed with status {qbResponse.StatusCode} : {qbResponse.StatusMessage}";
                    Log.Error(statusError);
                    throw new Exception(statusError);
                }
                // A non-error reply without Detail adds nothing, which is how an empty result
                // comes back; a reply with Detail is mapped by its type.
                if (qbResponse.StatusCode >= 0 && qbResponse.Detail != null)
                {
                    // Detail is cast to the interface matching the reply type: a list for queries,
                    // a single account for add and mod replies.
                    ENResponseType commandResponseType = (ENResponseType)qbResponse.Type.GetValue();
                    switch (commandResponseType)
                    {
                        case ENResponseType.rtAccountQueryRs:
                            //Value is returned if the response does not have errors and at least one account is returned.
                            IAccountRetList accountList = (IAccountRetList)qbResponse.Detail;
                            if (accountList != null)
                            {
                                response.AddRange(ProcessAccounts(accountList));
                            }
                            break;

                        case ENResponseType.rtAccountAddRs:
                            IAccountRet accountAdd = (IAccountRet)qbResponse.Detail;
                            if (accountAdd != null)
                            {
                                response.Add(ProcessAccount(accountAdd));
                            }
                            break;

                        case ENResponseType.rtAccountModRs:
                            IAccountRet accountMod = (IAccountRet)qbResponse.Detail;
                            if (accountMod != null)
                            {
                                response.Add(ProcessAccount(accountMod));
                            }
                            break;

                        // Any other reply type throws, so this method only serves message sets
                        // that hold account requests.
                        default:
                            string error = $"QBAccountRepository : Unexpected response type : {commandResponseType} when processing account responses from QuickBooks";
                            Log.Error(error);
                            throw new Exception(error);
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Maps entries in list order and logs the ListID, full name, name and type of each one.
        /// </summary>
        private List<QBAccount> ProcessAccounts(IAccountRetList accountRetList)
        {
            var accounts = new List<QBAccount>();

            for (int i = 0; i < accountRetList.Count; i++)
            {
                QBAccount acc = ProcessAccount(accountRetList.GetAt(i));
                if (acc != null)
                {
                    Log.Info($"QBAccountRepository : Account found : {acc.ListID}, {acc.FullName}, {acc.Name}, {acc.AccountType}");
                    accounts.Add(acc);
                }
            }

            return accounts;
        }

        /// <summary>
        /// Copies each optional field only when the reply carries it, leaving the model's default
        /// otherwise; IsActive is read without a check. AccountType and SpecialAccountType are
        /// stored as the enum value's name from ToString, the same form BuildAccountAddRq and
        /// BuildAccountModRq parse back.
        /// </summary>
        private QBAccount ProcessAccount(IAccountRet accountRet)
        {
            var qbAccount = new QBAccount();
            if (accountRet.ListID != null)
            {
                qbAccount.ListID = accountRet.ListID?.GetValue();
            }

            if (accountRet.Name != null)
            {
                qbAccount.Name = accountRet.Name?.GetValue();
            }

            if (accountRet.FullName != null)
            {
                qbAccount.FullName = accountRet.FullName?.GetValue();
            }

            if (accountRet.AccountType != null)
            {
                qbAccount.AccountType = accountRet.AccountType.GetValue().ToString();
            }

            qbAccount.IsActive = accountRet.IsActive.GetValue();

            if (accountRet.TimeCreated != null)
            {
                qbAccount.TimeCreated = accountRet.TimeCreated.GetValue();
            }

            if (accountRet.TimeModified != null)
            {
                qbAccount.TimeModified = accountRet.TimeModified.GetValue();
            }

            if (accountRet.SpecialAccountType != null)
            {
                qbAccount.SpecialAccountType = accountRet.SpecialAccountType.GetValue().ToString();
            }

            if (accountRet.AccountNumber != null)
            {
                qbAccount.AccountNumber = accountRet.AccountNumber.GetValue();
            }

            if (accountRet.Desc != null)
            {
                qbAccount.Desc = accountRet.Desc.GetValue();
            }

            // Kept so the model can be passed to UpdateAccount, whose mod request refuses to build
            // without it.
            if (accountRet.EditSequence != null)
            {
                qbAccount.EditSequence = accountRet.EditSequence.GetValue();
            }

            return qbAccount;
        }

        /// <summary>
        /// Like BuildAccountAddRq, but a non-blank ListID is added and EditSequence is required.
        /// The EditSequence check comes after the other fields are set, so a missing value throws
        /// with the request only partly filled and UpdateAccount never sends it.
        /// </summary>
        private void BuildAccountModRq(IMsgSetRequest requestMsgSet, QBAccount qBAccount)
        {
            IAccountMod accountModRq = requestMsgSet.AppendAccountModRq();

            if (!string.IsNullOrWhiteSpace(qBAccount.ListID))
            {
                accountModRq.ListID.SetValue(qBAccount.ListID);
            }

            if (!string.IsNullOrWhiteSpace(qBAccount.Name))
            {
                accountModRq.Name.SetValue(qBAccount.Name);
            }

            accountModRq.IsActive.SetValue(qBAccount.IsActive);

            if (!string.IsNullOrWhiteSpace(qBAccount.AccountNumber))
            {
                accountModRq.AccountNumber.SetValue(qBAccount.AccountNumber);
            }

            if (!string.IsNullOrWhiteSpace(qBAccount.Desc))
            {
                accountModRq.Desc.SetValue(qBAccount.Desc);
            }

            if (!string.IsNullOrWhiteSpace(qBAccount.AccountType))
            {
                accountModRq.AccountType.SetValue((ENAccountType)Enum.Parse(typeof(ENAccountType), qBAccount.AccountType, true));
            }

            if (string.IsNullOrWhiteSpace(qBAccount.EditSequence))
            {
                throw new Exception("Unable to update account with no edit sequence");
            }

            accountModRq.EditSequence.SetValue(qBAccount.EditSequence);
        }

        #endregion Helper Methods
    }
}
