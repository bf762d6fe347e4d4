/*
 * Moves check transactions between QuickBooks Desktop and Needles by building qbXML request
 * documents, sending them through QBConnection.ProcessRequest and reading the status attributes
 * and Ret nodes of each reply. QBAddUpdateCheck exports a check. It calls GetCheckById to learn
 * whether the check already exists and to fetch its EditSequence, then makes sure the payee and
 * each line's customer exist through QBCustomers or QBVendors. When QuickBooks rejects an unknown
 * account, it creates that account with QBAccounts and runs itself again. QBCheckQuery and
 * GetDeletedChecks work the other way, pushing number, void and delete state to Needles through
 * UpdateCheck.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml;
using System.Globalization;
using SelteTia.Needles;

namespace SelteTia.QuickBooks
{

    /// <summary>
    /// QuickBooks Check to Needles and Needles to QuickBooks methods.
    /// </summary>
    [Obsolete("Add or update functionality to the CheckRepository")]
    public class QBChecks : ILegacyCheckRepository
    {
        /// <summary>
        /// Query Check and get QuickBooks Information like ListID, FullName etc
        /// </summary>
        /// <param name="Id">QuickBooks Check ListID</param>
        /// <returns>QuickBooks Information like ListID, FullName etc</returns>
        public MdlQBEntity GetCheckById(string Id)
        {
            // Stays null unless the reply holds a CheckRet. QBAddUpdateCheck reads a null result
            // as "no such check" and sends an add request instead of a modify.
            MdlQBEntity mdlQBEntity = null;
            // Any failure here reaches the caller through the rethrow below, such as a malformed
            // reply, a missing status attribute or a non-numeric status code. The other methods in
            // this class report or log their errors instead.
            try
            {
                // Create request xml document
                XmlDocument rDoc = new XmlDocument();
                // The encoding and the qbxml version come from Common settings. QuickBooks reads
                // the qbxml processing instruction to learn which qbXML version the request
                // follows.
                rDoc.AppendChild(rDoc.CreateXmlDeclaration("1.0", Common.XMLEncoding, null));
                rDoc.AppendChild(rDoc.CreateProcessingInstruction("qbxml", "version=\"" + Common.QuickBookVersion + "\""));

                XmlElement qbXML = rDoc.CreateElement("QBXML");
                rDoc.AppendChild(qbXML);
                XmlElement qbXMLMsgsRq = rDoc.CreateElement("QBXMLMsgsRq");
                qbXML.AppendChild(qbXMLMsgsRq);
                // stopOnError makes QuickBooks halt at the first failing request in the message
                // set; this set holds a single query.
                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

                XmlElement CheckQueryRq = rDoc.CreateElement("CheckQueryRq");
                qbXMLMsgsRq.AppendChild(CheckQueryRq);

                // Add record filters
                CheckQueryRq.AppendChild(MakeSimpleElem(rDoc, "TxnID", Id));

                // returned fields
                CheckQueryRq.AppendChild(MakeSimpleElem(rDoc, "IncludeRetElement", "TxnID"));
                // IncludeRetElement limits each CheckRet to the listed children. EditSequence is
                // the one QBAddUpdateCheck needs to build a modify request.
                CheckQueryRq.AppendChild(MakeSimpleElem(rDoc, "IncludeRetElement", "EditSequence"));
                CheckQueryRq.AppendChild(MakeSimpleElem(rDoc, "IncludeRetElement", "Name"));
                CheckQueryRq.AppendChild(MakeSimpleElem(rDoc, "IncludeRetElement", "FullName"));
                CheckQueryRq.AppendChild(MakeSimpleElem(rDoc, "IncludeRetElement", "IsActive"));
                CheckQueryRq.AppendChild(MakeSimpleElem(rDoc, "IncludeRetElement", "CompanyName"));
                CheckQueryRq.AppendChild(MakeSimpleElem(rDoc, "IncludeRetElement", "FirstName"));
                CheckQueryRq.AppendChild(MakeSimpleElem(rDoc, "IncludeRetElement", "MiddleName"));
                CheckQueryRq.AppendChild(MakeSimpleElem(rDoc, "IncludeRetElement", "LastName"));

                // Process the request, get the response
                string responseStr = QBConnection.ProcessRequest(rDoc.OuterXml);

                // Load the XML
                XmlDocument rsDoc = new XmlDocument();
                // LoadXml throws on a reply that is not well-formed XML, and the catch rethrows
                // it.
                rsDoc.LoadXml(responseStr);

                // Get Response Nodes
                XmlNodeList responseList = rsDoc.GetElementsByTagName("CheckQueryRs");
                // Exactly one CheckQueryRs is expected; any other count leaves the result null and
                // writes nothing to the log.
                if (responseList.Count == 1)
                {
                    XmlNode rsNode = responseList.Item(0);
                    XmlAttributeCollection xmlAttcol = rsNode.Attributes;
                    string statusCode = xmlAttcol.GetNamedItem("statusCode").Value;
                    string statusSeverity = xmlAttcol.GetNamedItem("statusSeverity").Value;
                    string statusMessage = xmlAttcol.GetNamedItem("statusMessage").Value;

                    // The status is logged whatever its value, before the success test decides
                    // whether records are read.
                    Common.ApplicationLog(rsNode.Name + " - " + statusCode, statusMessage, statusSeverity);

                    // Status 0 - Success
                    if (Convert.ToInt32(statusCode) >= 0)
                    {
                        // Get Check Response
                        XmlNodeList records = rsNode.SelectNodes("//CheckRet");
                        // Any non-negative status counts as success here, so positive codes still
                        // have their CheckRet nodes read. The //CheckRet path searches the whole
                        // reply document, not only under rsNode.
                        for (int i = 0; i < records.Count; i++) // for each Check response
                        {
                            // A new entity is created for each CheckRet and replaces the previous
                            // one, so when several come back the method returns the last.
                            mdlQBEntity = new MdlQBEntity();
                            // Within a Check Element get record fields
                            XmlNode instanceItem = records.Item(i);
                            // EntityType is set to "Check" for every result.
                            mdlQBEntity.EntityType = "Check";
                            // TxnID and EditSequence are read without a null check, so a
                            // CheckRet missing either of them throws. Name, FullName, IsActive and
                            // the name parts below are optional and stay unset when absent.
                            mdlQBEntity.ListID = instanceItem.SelectSingleNode("./TxnID").InnerText;
                            mdlQBEntity.EditSequence = instanceItem.SelectSingleNode("./EditSequence").InnerText;
                            if (instanceItem.SelectSingleNode("./Name") != null)
                            {
                                mdlQBEntity.Name = instanceItem.SelectSingleNode("./Name").InnerText;
                            }
                            if (instanceItem.SelectSingleNode("./FullName") != null)
                            {
                                mdlQBEntity.FullName = instanceItem.SelectSingleNode("./FullName").InnerText;
                            }
                            if (instanceItem.SelectSingleNode("./IsActive") != null)
                            {
                                // Convert.ToBoolean accepts "true" or "false" in any letter case
                                // and throws on other text, which the catch rethrows.
                                mdlQBEntity.IsActive = Convert.ToBoolean(instanceItem.SelectSingleNode("./IsActive").InnerText);
                            }
                            if (instanceItem.SelectSingleNode("./CompanyName") != null)
                            {
                                mdlQBEntity.CompanyName = instanceItem.SelectSingleNode("./CompanyName").InnerText;
                            }
                            if (instanceItem.SelectSingleNode("./FirstName") != null)
                            {
                                mdlQBEntity.FirstName = instanceItem.SelectSingleNode("./FirstName").InnerText;
                            }
                            if (instanceItem.SelectSingleNode("./MiddleName") != null)
                            {
                                mdlQBEntity.MiddleName = instanceItem.SelectSingleNode("./MiddleName").InnerText;
                            }
                            if (instanceItem.SelectSingleNode("./LastName") != null)
                            {
                                mdlQBEntity.LastName = instanceItem.SelectSingleNode("./LastName").InnerText;
                            }
                        } // for each Check response
                    } // Status 0 - Success
                } // Check Response

            }
            catch (Exception Ex)
            {
                // Handle exceptions throw back to user
                throw Ex;
            }
            // Null when the reply had no single CheckQueryRs, had a negative status or had no
            // CheckRet.
            return mdlQBEntity;
        }

        /// <summary>
        /// Sends one check and its expense lines to QuickBooks. It sends an add, or a modify when
        /// qbTxnId names a check that GetCheckById still finds, and returns one
        /// MdlValueExternalLink per expense line QuickBooks echoes back. It returns null when there
        /// is no CheckRequest or the vendor payee cannot be created. On any other failure it
        /// reports through bgWorker under the given index and returns the links gathered so far.
        /// </summary>
        public List<MdlValueExternalLink> QBAddUpdateCheck(MdlCheckPayload check, List<MdlQBExpenseLines> expenseLines, string qbTxnId, BackgroundWorker bgWorker, int index)
        {
            // Returned unchanged on errors that are only reported, so an empty list means no
            // expense line was linked.
            var valueLinks = new List<MdlValueExternalLink>();
            try
            {
                if (check.CheckRequest == null)
                {
                    // A missing CheckRequest returns null rather than an empty list, and nothing
                    // is sent to QuickBooks.
                    bgWorker.ReportProgress(index, "No requests to export");
                    return null;
                }

                bool IsEdit = false;
                string EditSequence = "";

                // An empty qbTxnId, or an id GetCheckById cannot find, leaves IsEdit false, and
                // the check is added as a new transaction.
                if (!String.IsNullOrEmpty(qbTxnId))
                {
                    MdlQBEntity checkRecord = GetCheckById(qbTxnId);
                    if (checkRecord != null)
                    {
                        // QuickBooks rejects a modify whose EditSequence is not the current one,
                        // so the value is fetched just before the request is built.
                        EditSequence = checkRecord.EditSequence;
                        IsEdit = true;
                    }
                }

                // Create request xml document
                XmlDocument rDoc = new XmlDocument();
                rDoc.AppendChild(rDoc.CreateXmlDeclaration("1.0", Common.XMLEncoding, null));
                rDoc.AppendChild(rDoc.CreateProcessingInstruction("qbxml", "version=\"" + Common.QuickBookVersion + "\""));

                XmlElement qbXML = rDoc.CreateElement("QBXML");
                rDoc.AppendChild(qbXML);
                XmlElement qbXMLMsgsRq = rDoc.CreateElement("QBXMLMsgsRq");
                qbXML.AppendChild(qbXMLMsgsRq);
                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

                // The request and body names switch together on IsEdit: CheckModRq with CheckMod,
                // or CheckAddRq with CheckAdd. The response tag read later follows the same flag.
                XmlElement CheckAddMod = rDoc.CreateElement(IsEdit ? "CheckModRq" : "CheckAddRq");
                qbXMLMsgsRq.AppendChild(CheckAddMod);

                XmlElement CheckAddModType = rDoc.CreateElement(IsEdit ? "CheckMod" : "CheckAdd");
                CheckAddMod.AppendChild(CheckAddModType);

                if (IsEdit)
                {
                    // qbXML expects child elements in schema order, so TxnID and EditSequence are
                    // appended before the account, payee and lines.
                    CheckAddModType.AppendChild(MakeSimpleElem(rDoc, "TxnID", qbTxnId));
                    CheckAddModType.AppendChild(MakeSimpleElem(rDoc, "EditSequence", EditSequence));
                }

                // Add required fields
                string AccountFullName = check.CreditAccountCode;
                // Trim runs before Common.Truncate with a limit of 159. A null CreditAccountCode
                // throws here, and the error ends up reported by the catch.
                AccountFullName = Common.Truncate(AccountFullName.Trim(), 159);

                XmlElement AccountRef = rDoc.CreateElement("AccountRef");
                CheckAddModType.AppendChild(AccountRef);
                // The bank account is referenced by full name. If QuickBooks does not know it, the
                // 3140 handling further down creates it and retries.
                AccountRef.AppendChild(MakeSimpleElem(rDoc, "FullName", AccountFullName));

                // Query for the Needles Client name
                QBCustomers qbCustomers = new QBCustomers();

                // Authorized By is the same as Payee
                if (expenseLines.First().Party.Id == check.CheckRequest.Payee.Id)
                {
                    // When the first expense line's party is the payee, that party is added or
                    // updated as a QuickBooks customer with an empty case number and referenced by
                    // ListID. A non-zero status leaves the check without a PayeeEntityRef, and the
                    // export still goes on. An empty expenseLines list makes First throw, which
                    // the catch turns into a reported error.
                    QBAPIResponse res = qbCustomers.QBAddUpdateCustomer(expenseLines.First().Party, "", bgWorker, index);
                    if (res.StatusCode == 0)
                    {
                        XmlElement PayeeEntityRef = rDoc.CreateElement("PayeeEntityRef");
                        CheckAddModType.AppendChild(PayeeEntityRef);
                        PayeeEntityRef.AppendChild(MakeSimpleElem(rDoc, "ListID", res.QBRecordID));
                    }
                }
                else if (!string.IsNullOrEmpty(check.CheckRequest.QBPayeeFullName))
                {
                    // A payee name already known in QuickBooks is used directly by FullName, with
                    // no lookup or creation.
                    XmlElement PayeeEntityRef = rDoc.CreateElement("PayeeEntityRef");
                    CheckAddModType.AppendChild(PayeeEntityRef);
                    PayeeEntityRef.AppendChild(MakeSimpleElem(rDoc, "FullName", check.CheckRequest.QBPayeeFullName));
                }
                else
                {
                    // Authorized by is a different record than the payee
                    QBVendors qbVendors = new QBVendors();
                    // Otherwise the payee is added or updated as a vendor and referenced by the
                    // returned ListID.
                    QBAPIResponse res = qbVendors.QBAddUpdateVendor(check.CheckRequest.Payee, bgWorker, index);
                    if (res != null && res.StatusCode == 0)
                    {
                        string VendorName = res.Name;
                        XmlElement PayeeEntityRef = rDoc.CreateElement("PayeeEntityRef");
                        CheckAddModType.AppendChild(PayeeEntityRef);
                        PayeeEntityRef.AppendChild(MakeSimpleElem(rDoc, "ListID", res.QBRecordID));
                    }
                    else
                    {
                        // A vendor failure stops the export before any check request is sent,
                        // returning null after its message is reported.
                        bgWorker.ReportProgress(index, res.StatusMessage);
                        return null;
                    }
                }

                // TxnDate is always the local date of the export, not a date taken from the check
                // request, written as yyyy-MM-dd.
                DateTime txndate = DateTime.Now;

                CheckAddModType.AppendChild(MakeSimpleElem(rDoc, "TxnDate", txndate.ToString("yyyy-MM-dd")));

                // Header memo parts are joined with " / " after null or blank parts are dropped.
                // For example, a null value memo, case number 1234 and party name "Client" give
                // "1234 / Client".
                var memoStrings = new List<string>();
                if (check.CheckRequest.ValueItem != null)
                    memoStrings.Add(check.CheckRequest.ValueItem.Memo);

                // The case number and party name go on the header memo only for a single-line
                // check; with several lines each line carries them in its own memo.
                if (expenseLines.Count == 1)
                {
                    if (check.CheckRequest.CaseNumber != null)
                        memoStrings.Add(check.CheckRequest.CaseNumber.ToString());
                    memoStrings.Add(check.CheckRequest.Party.Name.FullName);
                }

                // The joined memo is passed through Common.Truncate with a limit of 4000.
                string refmemo = Common.Truncate(string.Join(" / ", memoStrings.Where(m => !string.IsNullOrWhiteSpace(m)).ToArray()), 4000);

                CheckAddModType.AppendChild(MakeSimpleElem(rDoc, "Memo", refmemo));

                // The check is flagged to be printed in QuickBooks.
                CheckAddModType.AppendChild(MakeSimpleElem(rDoc, "IsToBePrinted", "1"));

                // Add Expense Line
                foreach (MdlQBExpenseLines e in expenseLines)
                {
                    // Expense Amount
                    string ExpenseAccount = Common.Truncate(e.ExpenseAccount, 159);

                    // Authorized by + Value Memo + Case #
                    var memoExpenseStrings = new List<string>();
                    // Each line memo is built like the header memo from the line memo, its case
                    // number and its party's full name, with blanks dropped and " / " between the
                    // rest.
                    memoExpenseStrings.Add(e.Memo);
                    if (e.CaseNumber != null)
                        memoExpenseStrings.Add(e.CaseNumber.ToString());
                    memoExpenseStrings.Add(e.Party.FullName);

                    string expenseMemo = Common.Truncate(string.Join(" / ", memoExpenseStrings.Where(m => !string.IsNullOrWhiteSpace(m)).ToArray()), 4000);
                    // Amount is a double; the Amount element below carries it rounded to two
                    // places.
                    double amount = e.Amount;

                    // In edit mode every line becomes an ExpenseLineMod, otherwise an
                    // ExpenseLineAdd.
                    XmlElement ExpenseLineMod = rDoc.CreateElement(IsEdit ? "ExpenseLineMod" : "ExpenseLineAdd");
                    CheckAddModType.AppendChild(ExpenseLineMod);

                    if (IsEdit)
                    {
                        // In a qbXML modify, a TxnLineID of -1 adds the line as new instead of
                        // changing an existing one, so on update every line is sent as a new line.
                        ExpenseLineMod.AppendChild(MakeSimpleElem(rDoc, "TxnLineID", "-1"));
                    }

                    XmlElement ExpenseAccountRef = rDoc.CreateElement("AccountRef");
                    ExpenseLineMod.AppendChild(ExpenseAccountRef);
                    // The expense account is referenced by full name; an unknown one comes back as
                    // the CheckExpenseLineItem 3140 case below.
                    ExpenseAccountRef.AppendChild(MakeSimpleElem(rDoc, "FullName", ExpenseAccount));

                    // Formats with two decimals and no grouping, so 1234.5 becomes "1234.50". The
                    // decimal separator is always a period.
                    ExpenseLineMod.AppendChild(MakeSimpleElem(rDoc, "Amount", amount.ToString("###0.00", CultureInfo.InvariantCulture)));

                    ExpenseLineMod.AppendChild(MakeSimpleElem(rDoc, "Memo", expenseMemo));

                    // Query for the Needles Client name
                    if (!string.IsNullOrEmpty(e.Customer))
                    {
                        // A line that already names its QuickBooks customer is referenced by
                        // FullName with no lookup.
                        XmlElement CustomerRef = rDoc.CreateElement("CustomerRef");
                        ExpenseLineMod.AppendChild(CustomerRef);
                        CustomerRef.AppendChild(MakeSimpleElem(rDoc, "FullName", e.Customer));
                    }
                    else
                    {
                        // Otherwise the line's party is added or updated as a customer under the
                        // line's case number. A non-zero status sends the line with no
                        // CustomerRef.
                        QBAPIResponse res = qbCustomers.QBAddUpdateCustomer(e.Party, e.CaseNumber, bgWorker, index);
                        if (res.StatusCode == 0)
                        {
                            XmlElement CustomerRef = rDoc.CreateElement("CustomerRef");
                            ExpenseLineMod.AppendChild(CustomerRef);
                            CustomerRef.AppendChild(MakeSimpleElem(rDoc, "ListID", res.QBRecordID));
                        }
                    }
                } // Expense Line

                // Process the request, get the response
                string responseStr = QBConnection.ProcessRequest(rDoc.OuterXml);

                // Load the XML
                XmlDocument rsDoc = new XmlDocument();
                // A malformed reply throws here and is reported by the catch.
                rsDoc.LoadXml(responseStr);

                // Get Response Nodes
                XmlNodeList responseList = rsDoc.GetElementsByTagName(IsEdit ? "CheckModRs" : "CheckAddRs");
                // Any count other than one, or a negative status, ends with an empty list and no
                // progress message.
                if (responseList.Count == 1)
                {
                    XmlNode rsNode = responseList.Item(0);
                    XmlAttributeCollection xmlAttcol = rsNode.Attributes;
                    string statusCode = xmlAttcol.GetNamedItem("statusCode").Value;
                    string statusMessage = xmlAttcol.GetNamedItem("statusMessage").Value;

                    // Status 0 - Success
                    if (Convert.ToInt32(statusCode) >= 0)
                    {
                        // Code 3140 is tested first because it also passes the non-negative test.
                        // Only the two account messages below are repaired; any other 3140 is just
                        // reported.
                        if (statusCode == "3140")
                        {
                            if (statusMessage.Contains("There is an invalid reference to QuickBooks Account"))
                            {
                                // The account name is the text between the first pair of double
                                // quotes. A message reading ...Account "Bank:Checking:Operating"
                                // in the Check splits into three pieces, and piece 1 is
                                // Bank:Checking:Operating.
                                var messageComponents = statusMessage.Split(new[] { '\"' }, StringSplitOptions.RemoveEmptyEntries);
                                if (messageComponents.Count() > 1)
                                {
                                    string BankAccount = messageComponents[1];
                                    string BankType = "Bank";
                                    // The new account's type defaults to Bank. It takes
                                    // CreditAccountType only when the missing account is exactly
                                    // the check's credit account and a type is set.
                                    if (check.CreditAccountCode == BankAccount && !string.IsNullOrEmpty(check.CreditAccountType))
                                    {
                                        BankType = check.CreditAccountType;
                                    }

                                    string BankName = BankAccount;
                                    // The last colon-separated segment becomes the account name
                                    // and the earlier segments, rejoined with colons, its parent.
                                    // Bank:Checking:Operating gives name Operating and parent
                                    // Bank:Checking; a name with no colon gets an empty parent.
                                    var children = BankAccount.Split(':');
                                    if (children.Count() > 1)
                                    {
                                        BankName = children[children.Length - 1];
                                    }

                                    string Parent = "";
                                    for (int i = 0; i < children.Length - 1; i++)
                                    {
                                        if (string.IsNullOrEmpty(Parent))
                                            Parent = children[i];
                                        else
                                            Parent = Parent + ":" + children[i];
                                    }

                                    QBAccounts qta = new QBAccounts();
                                    // After the account is created, the whole export runs again
                                    // with the same arguments, and its links replace valueLinks.
                                    // GetCheckById is called afresh in that run, so add or modify
                                    // is decided again.
                                    if (qta.AddAccount(BankName, Parent, BankType, bgWorker))
                                    {
                                        // Run Check again
                                        valueLinks = QBAddUpdateCheck(check, expenseLines, qbTxnId, bgWorker, index);
                                    }
                                    else
                                        bgWorker.ReportProgress(index, statusMessage);
                                }
                                else
                                {
                                    // A message with no quoted name cannot be repaired and is only
                                    // reported.
                                    bgWorker.ReportProgress(index, "Bank Account does not exist in QuickBooks");
                                }
                            }
                            else if (statusMessage.Contains("There is an invalid reference to QuickBooks CheckExpenseLineItem Account"))
                            {
                                // This is the same repair for an unknown expense line account. The
                                // type defaults to Expense and uses DebitAccountType only when the
                                // name equals the request's DebitAccount and a type is set.
                                var messageComponents = statusMessage.Split(new[] { '\"' }, StringSplitOptions.RemoveEmptyEntries);
                                if (messageComponents.Count() > 1)
                                {
                                    string ExpenseAccount = messageComponents[1];
                                    string AccountType = "Expense";
                                    if (check.CheckRequest.DebitAccount == ExpenseAccount && !String.IsNullOrEmpty(check.CheckRequest.DebitAccountType))
                                    {
                                        AccountType = check.CheckRequest.DebitAccountType;
                                    }

                                    string AccountName = ExpenseAccount;
                                    var children = ExpenseAccount.Split(':');
                                    if (children.Count() > 1)
                                    {
                                        AccountName = children[children.Length - 1];
                                    }

                                    string Parent = "";
                                    for (int i = 0; i < children.Length - 1; i++)
                                    {
                                        if (String.IsNullOrEmpty(Parent))
                                            Parent = children[i];
                                        else Parent = Parent + ":" + children[i];
                                    }

                                    QBAccounts qta = new QBAccounts();
                                    // Success re-runs the whole export, as in the bank account
                                    // case.
                                    if (qta.AddAccount(AccountName, Parent, AccountType, bgWorker))
                                    {
                                        // Run Check again
                                        valueLinks = QBAddUpdateCheck(check, expenseLines, qbTxnId, bgWorker, index);
                                    }
                                    else
                                        bgWorker.ReportProgress(index, statusMessage);
                                }
                                else
                                {
                                    // Without a quoted name nothing is created and the message is
                                    // reported.
                                    bgWorker.ReportProgress(index, "Expense Account does not exist in QuickBooks");
                                }
                            }
                            else
                            {
                                // Any other 3140 message is shown to the user as QuickBooks sent
                                // it.
                                bgWorker.ReportProgress(index, statusMessage);
                            }
                        }
                        else if (Convert.ToInt32(statusCode) == 0)
                        {
                            // Get Check Response
                            XmlNodeList records = rsNode.SelectNodes("//CheckRet");
                            // Only status 0 produces links; positive codes other than 3140 go to
                            // the error report below.
                            for (int i = 0; i < records.Count; i++)
                            {
                                // Within a Check Element get record fields
                                XmlNode instanceItem = records.Item(i);
                                string TxnId = instanceItem.SelectSingleNode("./TxnID").InnerText;
                                string editSequence = instanceItem.SelectSingleNode("./EditSequence").InnerText;

                                // Get Line Item information
                                XmlNodeList expenseLineRecords = instanceItem.SelectNodes("//ExpenseLineRet");
                                // //ExpenseLineRet searches the whole reply, and the l-th returned
                                // line is paired with expenseLines[l]. Linking therefore relies on
                                // QuickBooks returning the lines in the order they were sent, and
                                // no more of them than were sent.
                                for (int l = 0; l < expenseLineRecords.Count; l++)
                                {
                                    string TxnLineId = expenseLineRecords.Item(l).SelectSingleNode("./TxnLineID").InnerText;
                                    // Add Check LineID to Needles
                                    string ValuePaymentId = expenseLines[l].ValuePaymentId;
                                    // The success message is reported once per returned line, not
                                    // once per check.
                                    bgWorker.ReportProgress(index, "Check " + (IsEdit ? "updated" : "added") + " Successfully");

                                    // Each link ties the value payment to the check's TxnID, the
                                    // line's TxnLineID and the EditSequence returned with the
                                    // check, under the configured company name.
                                    valueLinks.Add(new MdlValueExternalLink
                                    {
                                        LinkType = ValueLinkType.QBCheck,
                                        EditSequenceKey = editSequence,
                                        ValuePayment = ValuePaymentId,
                                        ExternalObjectId = TxnId,
                                        ExtProgramType = ExternalProgramType.QuickBooksDesktop,
                                        ExtProgramId = Common.Settings.QBCompanyName,
                                        SyncStatus = SyncStatus.Active,
                                        TxnLineId = TxnLineId
                                    });
                                } // for each Line Item
                            } // for each Check response
                        } // Status 0 - Success
                        else
                        {
                            // A generic error line is followed by QuickBooks' own message.
                            bgWorker.ReportProgress(index, "Error in " + (IsEdit ? "updating" : "adding") + " Check");
                            bgWorker.ReportProgress(index, statusMessage);
                        }
                    }
                } // Check Response

            }
            catch (Exception e)
            {
                // Exceptions are reported and logged with their stack trace instead of thrown, and
                // the method then returns whatever links were already gathered.
                bgWorker.ReportProgress(index, "Error:");
                bgWorker.ReportProgress(index, e.Message);
                Common.ApplicationLog(e.Message, e.StackTrace, "System Error");
            }
            return valueLinks;
        }

        /// <summary>
        /// Sync QB check information to Needles
        /// </summary>
        /// <param name="strLastRun">Lower modified date for the checks to sync</param>
        /// <returns>1 if checks were synced, otherwise 0</returns>
        public int QBCheckQuery(string strLastRun)
        {
            // Stays 0 unless a page with a non-negative status is processed. Any exception sets it
            // back to 0, even after earlier pages were synced.
            int SyncStatus = 0;
            try
            {
                // Paging state for the qbXML iterator: the first request sends Start, and later
                // ones send Continue with the iteratorID QuickBooks returned.
                string strIterator = "Start";
                string strIteratorId = "";
                // Holds iteratorRemainingCount. Because it starts at "0", a first reply without a
                // single CheckQueryRs ends the loop after one pass.
                string strReturned = "0";

                do
                {
                    // Create request xml document
                    XmlDocument rDoc = new XmlDocument();
                    rDoc.AppendChild(rDoc.CreateXmlDeclaration("1.0", Common.XMLEncoding, null));
                    rDoc.AppendChild(rDoc.CreateProcessingInstruction("qbxml", "version=\"" + Common.QuickBookVersion + "\""));

                    XmlElement qbXML = rDoc.CreateElement("QBXML");
                    rDoc.AppendChild(qbXML);
                    XmlElement qbXMLMsgsRq = rDoc.CreateElement("QBXMLMsgsRq");
                    qbXML.AppendChild(qbXMLMsgsRq);
                    qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

                    XmlElement CheckQueryRq = rDoc.CreateElement("CheckQueryRq");
                    qbXMLMsgsRq.AppendChild(CheckQueryRq);
                    // Many types of queries provide extra attributes on the root element of the query
                    // request to support the use of the iterator tags.
                    CheckQueryRq.SetAttribute("requestID", "1"); // Request Id 0 means "don't use iterators."
                    if (!String.IsNullOrEmpty(strIterator))
                        CheckQueryRq.SetAttribute("iterator", strIterator);
                    // The iteratorID attribute is left off the first request, when no id is known
                    // yet.
                    if (!String.IsNullOrEmpty(strIteratorId))
                        CheckQueryRq.SetAttribute("iteratorID", strIteratorId);

                    // Max records to return, if not included defaults to 100
                    CheckQueryRq.AppendChild(MakeSimpleElem(rDoc, "MaxReturned", QBConnection.MAX_RETURNED));

                    // Add last run as the lower date for checks that have been modified/created since last run.
                    XmlElement ModifiedDateRangeFilter = rDoc.CreateElement("ModifiedDateRangeFilter");
                    CheckQueryRq.AppendChild(ModifiedDateRangeFilter);

                    // strLastRun is inserted as text, so it must already be in a date form
                    // QuickBooks accepts.
                    ModifiedDateRangeFilter.AppendChild(MakeSimpleElem(rDoc, "FromModifiedDate", strLastRun));

                    // Process the request, get the response
                    string responseStr = QBConnection.ProcessRequest(rDoc.OuterXml);

                    // Load the XML
                    XmlDocument rsDoc = new XmlDocument();
                    rsDoc.LoadXml(responseStr);

                    // Get Response Nodes
                    XmlNodeList responseList = rsDoc.GetElementsByTagName("CheckQueryRs");
                    if (responseList.Count == 1)
                    {
                        XmlNode rsNode = responseList.Item(0);
                        XmlAttributeCollection xmlAttcol = rsNode.Attributes;
                        string statusCode = xmlAttcol.GetNamedItem("statusCode").Value;
                        string statusSeverity = xmlAttcol.GetNamedItem("statusSeverity").Value;
                        string statusMessage = xmlAttcol.GetNamedItem("statusMessage").Value;
                        // A missing iteratorRemainingCount becomes an empty string, which ends the
                        // loop after this page.
                        strReturned = xmlAttcol.GetNamedItem("iteratorRemainingCount") == null ? "" : xmlAttcol.GetNamedItem("iteratorRemainingCount").Value;

                        strIteratorId = xmlAttcol.GetNamedItem("iteratorID") == null ? "" : xmlAttcol.GetNamedItem("iteratorID").Value;

                        // Every later request continues the same iteration.
                        strIterator = "Continue";

                        // Status 0 - Success
                        if (Convert.ToInt32(statusCode) >= 0)
                        {
                            // Get Check Response
                            XmlNodeList records = rsNode.SelectNodes("//CheckRet");
                            // Each check on the page is pushed to Needles on its own.
                            for (int i = 0; i < records.Count; i++) // for each Check response
                            {
                                // Within a Check Element get record fields
                                XmlNode instanceItem = records.Item(i);
                                string TxnId = instanceItem.SelectSingleNode("./TxnID").InnerText;

                                // Set values for Needles Check
                                var CheckVal = new Dictionary<string, object>();

                                // Amount
                                string ValueAmount = instanceItem.SelectSingleNode("./Amount").InnerText;
                                if (instanceItem.SelectSingleNode("./Memo") != null)
                                {
                                    string CheckMemo = instanceItem.SelectSingleNode("./Memo").InnerText;
                                }

                                string CheckNumber = "";
                                if (instanceItem.SelectSingleNode("./RefNumber") != null)
                                {
                                    CheckNumber = instanceItem.SelectSingleNode("./RefNumber").InnerText;
                                }

                                if (Convert.ToDouble(ValueAmount) == 0)
                                {
                                    // Check is void
                                    CheckVal.Add("CheckNumber", (String.IsNullOrEmpty(CheckNumber) ? "VOID" : CheckNumber + " VOID"));
                                    CheckVal.Add("IsVoided", true);
                                    CheckVal.Add("Amount", ValueAmount);
                                }
                                else
                                {
                                    CheckVal.Add("CheckNumber", CheckNumber);
                                }

                                string TxnDate = instanceItem.SelectSingleNode("./TxnDate").InnerText;
                                // Convert.ToDateTime throws on a date it cannot parse, which ends
                                // the whole sync in the catch with 0.
                                DateTime Ser_TxnDate = Convert.ToDateTime(TxnDate);

                                //Update Needles Check
                                var ndTxns = new Needles.ValravikApiTransactions();

                                // Needles is updated per check, keyed by TxnID and company name,
                                // so a failure partway leaves earlier checks already updated.
                                ndTxns.UpdateCheck(CheckVal, TxnId, Common.Settings.QBCompanyName);
                            } // for each Check response

                            // Set per page, so one successful page is enough for a result of 1
                            // unless an exception follows.
                            SyncStatus = 1;
                        } // Status 0 - Success
                    } // Check Response
                } while (!String.IsNullOrEmpty(strReturned) && Convert.ToInt32(strReturned) > 0);
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown; the caller only sees the 0.
                Common.Log.Error(e);
                SyncStatus = 0;
            }
            return SyncStatus;
        }

        /// <summary>
        /// Marks in Needles every check that QuickBooks reports as deleted since strLastRun, in one
        /// request with no paging loop. Errors are logged and swallowed, and nothing is returned,
        /// so the caller cannot tell whether it ran.
        /// </summary>
        public void GetDeletedChecks(string strLastRun)
        {
            try
            {
                // Create request xml document
                XmlDocument rDoc = new XmlDocument();
                rDoc.AppendChild(rDoc.CreateXmlDeclaration("1.0", Common.XMLEncoding, null));
                rDoc.AppendChild(rDoc.CreateProcessingInstruction("qbxml", "version=\"" + Common.QuickBookVersion + "\""));

                XmlElement qbXML = rDoc.CreateElement("QBXML");
                rDoc.AppendChild(qbXML);
                XmlElement qbXMLMsgsRq = rDoc.CreateElement("QBXMLMsgsRq");
                qbXML.AppendChild(qbXMLMsgsRq);
                // Unlike the other requests in this class, this one uses continueOnError.
                qbXMLMsgsRq.SetAttribute("onError", "continueOnError");

                XmlElement TxnDeletedQueryRq = rDoc.CreateElement("TxnDeletedQueryRq");
                qbXMLMsgsRq.AppendChild(TxnDeletedQueryRq);
                TxnDeletedQueryRq.SetAttribute("requestID", "1"); // Request Id 0 means "don't use iterators."        

                // TxnDelType limits the query to deleted checks, and the loop below still checks
                // each record's type.
                TxnDeletedQueryRq.AppendChild(MakeSimpleElem(rDoc, "TxnDelType", "Check"));

                // Add last run as the lower date for checks that have been deleted since last run.
                XmlElement DeletedDateRangeFilter = rDoc.CreateElement("DeletedDateRangeFilter");
                TxnDeletedQueryRq.AppendChild(DeletedDateRangeFilter);
                DeletedDateRangeFilter.AppendChild(MakeSimpleElem(rDoc, "FromDeletedDate", strLastRun));

                // Process the request, get the response
                string responseStr = QBConnection.ProcessRequest(rDoc.OuterXml);

                // Load the XML
                XmlDocument rsDoc = new XmlDocument();
                rsDoc.LoadXml(responseStr);

                // Get Response Nodes
                XmlNodeList responseList = rsDoc.GetElementsByTagName("TxnDeletedQueryRs");
                if (responseList.Count == 1)
                {
                    XmlNode rsNode = responseList.Item(0);
                    XmlAttributeCollection xmlAttcol = rsNode.Attributes;
                    string statusCode = xmlAttcol.GetNamedItem("statusCode").Value;
                    string statusSeverity = xmlAttcol.GetNamedItem("statusSeverity").Value;
                    string statusMessage = xmlAttcol.GetNamedItem("statusMessage").Value;

                    // Status 0 - Success
                    if (Convert.ToInt32(statusCode) >= 0)
                    {
                        // Get Check Response
                        XmlNodeList records = rsNode.SelectNodes("//TxnDeletedRet");
                        for (int i = 0; i < records.Count; i++) // for each Check response
                        {
                            // Within a Check Element get record fields
                            XmlNode instanceItem = records.Item(i);
                            string entityType = instanceItem.SelectSingleNode("./TxnDelType").InnerText;
                            string TxnId = instanceItem.SelectSingleNode("./TxnID").InnerText;

                            // Records of any other type are skipped.
                            if (entityType == "Check")
                            {
                                // Set values for Needles Check
                                var CheckVal = new Dictionary<string, object>();
                                // A deleted check is zeroed, renumbered "DELETED" and flagged
                                // IsDeleted in Needles, keyed by its TxnID and the company name.
                                CheckVal.Add("Amount", 0);
                                CheckVal.Add("CheckNumber", "DELETED");
                                CheckVal.Add("IsDeleted", true);

                                //Transaction Obj
                                var ndTxns = new Needles.ValravikApiTransactions();

                                //Update Needles Check
                                ndTxns.UpdateCheck(CheckVal, TxnId, Common.Settings.QBCompanyName);
                            }
                        } // for each Check response
                    } // if Status 0 - Success
                } // Deleted Check Response
            }
            catch (Exception e)
            {
                // Failures are only logged; checks updated before the error stay updated.
                Common.Log.Error(e);
            }
        }

        /// <summary>
        /// Create an element with the given tag name and text.
        /// </summary>
        private XmlElement MakeSimpleElem(XmlDocument doc, string tagName, string tagVal)
        {
            {
                // The element is owned by doc but not attached, so callers append it where qbXML's
                // element order needs it. InnerText escapes characters such as & and < when the
                // document is written out.
                XmlElement elem = doc.CreateElement(tagName);
                elem.InnerText = tagVal;
                return elem;
            }
        }
    }
}
