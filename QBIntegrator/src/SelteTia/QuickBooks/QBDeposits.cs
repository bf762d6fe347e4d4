/*
 * Exports one deposit to QuickBooks Desktop as a qbXML request and turns the reply into a link
 * record. QBAddUpdateDeposit first asks GetDepositById for the current EditSequence, which decides
 * between an add and a modify. It then makes sure the payor vendor and the party customer exist
 * through QBVendors and QBCustomers before it builds the deposit line. Requests go out through
 * QBConnection.ProcessRequest. On status 3140 a missing account or payment method is created and
 * the whole export is called again recursively. The createdAccounts set is the only state kept
 * across calls, and it stops that recursion from looping on one account.
 */
using SelteTia.Needles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace SelteTia.QuickBooks
{
  public class QBDeposits
  {
    /// <summary>
    /// Holds the account codes whose creation is in progress during a recursive retry. A code is
    /// added before the nested call and removed after it returns, and the nested call catches its
    /// own exceptions, so the set is empty again between top-level exports.
    /// </summary>
    private readonly HashSet<string> createdAccounts = new HashSet<string>();

    #region GetById
    /// <summary>
    /// Looks up one deposit by TxnID. Returns null when the reply has no DepositQueryRs or several
    /// of them, when the status is negative, or when there is no DepositRet. QBAddUpdateDeposit
    /// reads only EditSequence from the result and treats null as an add.
    /// </summary>
    public MdlQBEntity GetDepositById(string Id)
    {
      MdlQBEntity response = null;
      try
      {
        XmlDocument requestXMLDoc = new XmlDocument();
        requestXMLDoc.AppendChild(requestXMLDoc.CreateXmlDeclaration("1.0", Common.XMLEncoding, null));
        requestXMLDoc.AppendChild(requestXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + Common.QuickBookVersion + "\""));
        XmlElement qbXML = requestXMLDoc.CreateElement("QBXML");
        requestXMLDoc.AppendChild(qbXML);
        XmlElement qbXMLMsgsRq = requestXMLDoc.CreateElement("QBXMLMsgsRq");
        qbXML.AppendChild(qbXMLMsgsRq);
        // stopOnError makes QuickBooks skip the later requests in a message set after a failure;
        // each message set here holds a single request.
        qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
        XmlElement qbXMLQueryRq = requestXMLDoc.CreateElement("DepositQueryRq");
        qbXMLMsgsRq.AppendChild(qbXMLQueryRq);

        //Criteria
        qbXMLQueryRq.AppendChild(MakeSimpleElem(requestXMLDoc, "TxnID", Id));

        // IncludeRetElement limits the reply to the listed fields. The ones read below with no
        // null check (TxnID, EditSequence) must be present, or the read throws.
        qbXMLQueryRq.AppendChild(MakeSimpleElem(requestXMLDoc, "IncludeRetElement", "TxnID"));
        qbXMLQueryRq.AppendChild(MakeSimpleElem(requestXMLDoc, "IncludeRetElement", "EditSequence"));
        qbXMLQueryRq.AppendChild(MakeSimpleElem(requestXMLDoc, "IncludeRetElement", "Name"));
        qbXMLQueryRq.AppendChild(MakeSimpleElem(requestXMLDoc, "IncludeRetElement", "FullName"));
        qbXMLQueryRq.AppendChild(MakeSimpleElem(requestXMLDoc, "IncludeRetElement", "IsActive"));
        qbXMLQueryRq.AppendChild(MakeSimpleElem(requestXMLDoc, "IncludeRetElement", "CompanyName"));
        qbXMLQueryRq.AppendChild(MakeSimpleElem(requestXMLDoc, "IncludeRetElement", "FirstName"));
        qbXMLQueryRq.AppendChild(MakeSimpleElem(requestXMLDoc, "IncludeRetElement", "MiddleName"));
        qbXMLQueryRq.AppendChild(MakeSimpleElem(requestXMLDoc, "IncludeRetElement", "LastName"));


        /*---------------------------------------------------------*/
        string responseXML = QBConnection.ProcessRequest(requestXMLDoc.OuterXml);

        XmlDocument responseXMLDoc = new XmlDocument();
        responseXMLDoc.LoadXml(responseXML);
        // GetElementsByTagName searches the whole reply. Because of the Count == 1 check below, a
        // reply with none or several of these elements leaves the result null.
        XmlNodeList qbXMLQueryRsNodeList = responseXMLDoc.GetElementsByTagName("DepositQueryRs");


        if (qbXMLQueryRsNodeList.Count == 1)
        {
          XmlNode qbXMLQueryRsNode = qbXMLQueryRsNodeList.Item(0);

          XmlAttributeCollection qbXMLRsAttributes = qbXMLQueryRsNode.Attributes;
          // GetNamedItem returns null for a missing attribute, so a reply without any of these
          // three attributes throws here, and the exception is rethrown to the caller.
          string statusCode = qbXMLRsAttributes.GetNamedItem("statusCode").Value;
          string statusSeverity = qbXMLRsAttributes.GetNamedItem("statusSeverity").Value;
          string statusMessage = qbXMLRsAttributes.GetNamedItem("statusMessage").Value;

          Common.ApplicationLog(qbXMLQueryRsNode.Name + " - " + statusCode, statusMessage, statusSeverity);

          // Any non-negative code counts as success, so warning codes pass as well as 0. Negative
          // codes leave the result null.
          if (Convert.ToInt32(statusCode) >= 0)
          {
            // The "//" path searches from the document root, not only under this response node.
            // When there are several DepositRet elements, each pass replaces response, so the last
            // one is returned.
            XmlNodeList qbXMLDepositList = qbXMLQueryRsNode.SelectNodes("//DepositRet");
            for (int i = 0; i < qbXMLDepositList.Count; i++)
            {
              response = new MdlQBEntity();
              XmlNode qbXMLDepositNode = qbXMLDepositList.Item(i);
              response.EntityType = "Deposit";
              // The transaction ID is stored in ListID. EditSequence is what a later modify
              // request must send back unchanged.
              response.ListID = qbXMLDepositNode.SelectSingleNode("./TxnID").InnerText;
              response.EditSequence = qbXMLDepositNode.SelectSingleNode("./EditSequence").InnerText;
              response.Name = qbXMLDepositNode.SelectSingleNode("./Name")?.InnerText;
              response.FullName = qbXMLDepositNode.SelectSingleNode("./FullName")?.InnerText;

              // Optional fields are set only when their element came back, so missing ones keep
              // the defaults of MdlQBEntity.
              if (qbXMLDepositNode.SelectSingleNode("./IsActive") != null)
              {
                response.IsActive = Convert.ToBoolean(qbXMLDepositNode.SelectSingleNode("./IsActive").InnerText);
              }
              if (qbXMLDepositNode.SelectSingleNode("./CompanyName") != null)
              {
                response.CompanyName = qbXMLDepositNode.SelectSingleNode("./CompanyName").InnerText;
              }

              if (qbXMLDepositNode.SelectSingleNode("./FirstName") != null)
              {
                response.FirstName = qbXMLDepositNode.SelectSingleNode("./FirstName").
                    InnerText;
              }
              if (qbXMLDepositNode.SelectSingleNode("./MiddleName") != null)
              {
                response.MiddleName = qbXMLDepositNode.
                    SelectSingleNode("./MiddleName").InnerText;
              }
              if (qbXMLDepositNode.SelectSingleNode("./LastName") != null)
              {
                response.LastName = qbXMLDepositNode.
                    SelectSingleNode("./LastName").InnerText;
              }

            }
          }
        }
      }
      catch (System.Exception ex)
      {
        throw ex;
      }
      return response;
    }
    #endregion
    #region QBAddUpdate
    /// <summary>
    /// Adds or modifies one deposit. Returns a link record only when QuickBooks answers with status
    /// 0; every other path reports through bgWorker under progress value index and returns null.
    /// qbTxnId may be null or empty for a new deposit.
    /// </summary>
    public MdlValueExternalLink QBAddUpdateDeposit(MdlDepositPayload deposit, string qbTxnId,
      BackgroundWorker bgWorker, int index)
    {
      MdlValueExternalLink qbEntity = null;
      try
      {
        if (deposit.DepositRequest == null)
        {
          bgWorker.ReportProgress(index, "No requests to export");
          return null;
        }
        bool isUpdate = false;
        string editSequenceKey = "";
        if (!string.IsNullOrEmpty(qbTxnId))
        {
          // If QuickBooks no longer has this TxnID, GetDepositById returns null, so the export
          // quietly becomes an add and a new TxnID comes back.
          var qbDeposit = GetDepositById(qbTxnId);
          if (qbDeposit != null)
          {
            editSequenceKey = qbDeposit.EditSequence;
            isUpdate = true;
          }
        }
        /*---------------------------------------------------------*/
        XmlDocument requestXMLDoc = new XmlDocument();
        requestXMLDoc.AppendChild(
            requestXMLDoc.CreateXmlDeclaration("1.0", Common.XMLEncoding, null));
        requestXMLDoc.AppendChild(requestXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + Common.QuickBookVersion + "\""));
        XmlElement qbXML = requestXMLDoc.CreateElement("QBXML");
        requestXMLDoc.AppendChild(qbXML);

        XmlElement qbXMLMsgsRq = requestXMLDoc.CreateElement("QBXMLMsgsRq");
        qbXML.AppendChild(qbXMLMsgsRq);
        qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

        // Add and modify share the same build steps. Only the element names differ, plus the TxnID
        // and EditSequence that a modify needs so it matches the stored revision.
        XmlElement qbXMLAddRqElement = requestXMLDoc.CreateElement(isUpdate ? "DepositModRq" : "DepositAddRq");
        qbXMLMsgsRq.AppendChild(qbXMLAddRqElement);

        XmlElement qbXMLDepositAdd = requestXMLDoc.CreateElement(isUpdate ? "DepositMod" : "DepositAdd");
        qbXMLAddRqElement.AppendChild(qbXMLDepositAdd);

        if (isUpdate)
        {
          qbXMLDepositAdd.AppendChild(MakeSimpleElem(requestXMLDoc, "TxnID", qbTxnId));
          qbXMLDepositAdd.AppendChild(MakeSimpleElem(requestXMLDoc, "EditSequence", editSequenceKey));
        }

        // When DebitAccountCode is not null it overrides the request's DebitAccount. The chosen
        // value is trimmed and passed to Common.Truncate with 159. If both are null, Trim throws
        // and the catch block reports the message.
        var depToAccountCode = deposit.DebitAccountCode == null ? deposit.DepositRequest.DebitAccount : deposit.DebitAccountCode;
        depToAccountCode = Common.Truncate(depToAccountCode.Trim(), 159);
        XmlElement ADD_DepositToAccountRef = requestXMLDoc.CreateElement("DepositToAccountRef");
        qbXMLDepositAdd.AppendChild(ADD_DepositToAccountRef);
        ADD_DepositToAccountRef.AppendChild(MakeSimpleElem(requestXMLDoc, "FullName", depToAccountCode));

        List<string> memoList = new List<string>();

        var memo = deposit.DepositRequest != null ? deposit.DepositRequest.Memo : "";
        if (!string.IsNullOrWhiteSpace(memo))
        { memoList.Add(memo); }
        if (deposit.DepositRequest.CaseNumber != null)
        { memoList.Add(deposit.DepositRequest.CaseNumber.ToString()); }

        memoList.Add(deposit.DepositRequest.Party.Name.FullName);

        // Empty or whitespace parts are dropped before the join. For example, Memo "Rent",
        // CaseNumber 42 and a blank party name give "Rent / 42".
        var _memo = Common.Truncate(string.Join(" / ", memoList.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray()), 4000);

        // Memo comes after DepositToAccountRef and before the line element because qbXML checks
        // child order against its schema. Reordering these appends can get the request rejected.
        qbXMLDepositAdd.AppendChild(MakeSimpleElem(requestXMLDoc, "Memo", _memo));

        QBVendors QBVendor = new QBVendors();
        // The vendor add/update runs before the deposit is sent. A non-zero status is only
        // reported, and the export goes on.
        var vendorResponse = QBVendor.QBAddUpdateVendor(deposit.DepositRequest.Payor, bgWorker, index);
        if (vendorResponse != null && vendorResponse.StatusCode != 0)
        {
          bgWorker.ReportProgress(index, vendorResponse.StatusMessage);
        }

        // Unlike the debit account above, the credit account is not trimmed.
        string creditAccountCode = Common.Truncate(deposit.DepositRequest.CreditAccount, 159);
        double amount = deposit.DepositRequest.Amount;

        XmlElement ADDLine = requestXMLDoc.CreateElement(isUpdate ? "DepositLineMod" : "DepositLineAdd");
        qbXMLDepositAdd.AppendChild(ADDLine);

        if (isUpdate)
        {
          // In a qbXML modify, a TxnLineID of -1 asks QuickBooks to add the line as a new one
          // rather than edit an existing line.
          ADDLine.AppendChild(MakeSimpleElem(requestXMLDoc, "TxnLineID", "-1"));
        }
        QBCustomers QBCustomer = new QBCustomers();

        // The line's EntityRef takes the ListID of the customer built from the party name and case
        // number, so that customer must exist before the deposit is sent. Any non-zero status ends
        // the export with null.
        var responseCustomer = QBCustomer.QBAddUpdateCustomer(deposit.DepositRequest.Party.Name,
            deposit.DepositRequest.CaseNumber, bgWorker, index);

        if (responseCustomer != null && responseCustomer.StatusCode == 0)
        {
          XmlElement ADDEntityRef = requestXMLDoc.CreateElement("EntityRef");
          ADDLine.AppendChild(ADDEntityRef);
          ADDEntityRef.AppendChild(MakeSimpleElem(requestXMLDoc, "ListID", responseCustomer.QBRecordID));
        }
        else
        {
          bgWorker.ReportProgress(index, responseCustomer.StatusMessage);
          return null;
        }
        XmlElement ADDAccountRef = requestXMLDoc.CreateElement("AccountRef");
        ADDLine.AppendChild(ADDAccountRef);
        ADDAccountRef.AppendChild(MakeSimpleElem(requestXMLDoc, "FullName", creditAccountCode));
        // The header memo is reused as the line memo after trimming. It is already within 4000
        // characters from the join above.
        _memo = Common.Truncate(_memo.Trim(), 4000);
        ADDLine.AppendChild(MakeSimpleElem(requestXMLDoc, "Memo", _memo));

        if (!string.IsNullOrEmpty(deposit.DepositRequest.CheckNumber))
        {
          ADDLine.AppendChild(MakeSimpleElem(requestXMLDoc, "CheckNumber", deposit.DepositRequest.CheckNumber));
        }

        // The payment method name is fixed to "Check". If QuickBooks lacks it, the PaymentMethod
        // branch below creates the quoted method and retries.
        XmlElement ADDRef = requestXMLDoc.CreateElement("PaymentMethodRef");
        ADDLine.AppendChild(ADDRef);
        ADDRef.AppendChild(MakeSimpleElem(requestXMLDoc, "FullName", "Check"));
        // The amount is formatted with two decimals and no grouping separator. For example, 1234.5
        // becomes "1234.50". The format always uses a period as the decimal mark.
        ADDLine.AppendChild(MakeSimpleElem(requestXMLDoc, "Amount", amount.ToString("###0.00", CultureInfo.InvariantCulture)));

        /*---------------------------------------------------------*/

        string responseXML = QBConnection.ProcessRequest(requestXMLDoc.OuterXml);
        XmlDocument responseXMLDoc = new XmlDocument();
        responseXMLDoc.LoadXml(responseXML);
        // Only a reply with exactly one response element of the matching Add or Mod name is read.
        // Anything else returns null and reports nothing.
        XmlNodeList qbXMLRsNodeList = responseXMLDoc.GetElementsByTagName(isUpdate ? "DepositModRs" : "DepositAddRs");
        if (qbXMLRsNodeList.Count == 1)
        {
          XmlNode qbXMLRsNode = qbXMLRsNodeList.Item(0);

          XmlAttributeCollection qbXMLRsAttributes = qbXMLRsNode.Attributes;
          string statusCode = qbXMLRsAttributes.GetNamedItem("statusCode").Value;
          string statusSeverity = qbXMLRsAttributes.GetNamedItem("statusSeverity").Value;
          string statusMessage = qbXMLRsAttributes.GetNamedItem("statusMessage").Value;

          // Codes are handled in this order: a negative code returns null without a report, 3140
          // goes to the repair branches, 0 builds the link, and any other positive code is
          // reported as an error.
          if (Convert.ToInt32(statusCode) >= 0)
          {
            if (statusCode == "3140")
            {
              // The branches are chosen by matching fixed message text, so a message with other
              // wording falls through to the plain report at the end.
              if (statusMessage.Contains("There is an invalid reference to QuickBooks Account"))
              {
                // Splitting on double quotes pulls out the first quoted name. For example, 'There
                // is an invalid reference to QuickBooks Account "Assets:Checking" in the Deposit.'
                // splits into three parts, and split[1] is "Assets:Checking".
                var split = statusMessage.Split(new[] { "\"" }, StringSplitOptions.RemoveEmptyEntries);
                if (split.Count() > 1)
                {
                  var invalidAccountCode = split[1];
                  // The new account's type defaults to Bank. It is replaced by the debit or credit
                  // type only when the quoted code equals that code exactly and the type is set.
                  // The comparison uses the raw values, not the trimmed or truncated ones that
                  // were sent.
                  string creditAccountType = "Bank";

                  if (deposit.DebitAccountCode == invalidAccountCode && !string.IsNullOrEmpty(deposit.DebitAccountType))
                  {
                    creditAccountType = deposit.DebitAccountType;
                  }
                  else if (deposit.DepositRequest.CreditAccount == invalidAccountCode
                  && !string.IsNullOrEmpty(deposit.DepositRequest.CreditAccountType))
                  { creditAccountType = deposit.DepositRequest.CreditAccountType; }

                  string accName = invalidAccountCode;
                  // A colon marks the parent path. For "Assets:Bank:Checking", accName becomes
                  // "Checking" and subAccounts becomes "Assets:Bank". A code without a colon gives
                  // an accName equal to the code and an empty subAccounts.
                  var accounts = invalidAccountCode.Split(':');
                  if (accounts.Count() > 1)
                  {
                    accName = accounts[accounts.Length - 1];
                  }

                  string subAccounts = "";
                  for (int j = 0; j < accounts.Length - 1; j++)
                  {
                    if (string.IsNullOrEmpty(subAccounts))
                    {
                      subAccounts = accounts[j];
                    }
                    else
                    {
                      subAccounts = subAccounts + ":" + accounts[j];
                    }
                  }
                  QBAccounts qbAccount = new QBAccounts();
                  // Contains is checked first, so during the nested retry AddAccount is not called
                  // again for a code that is already in the set.
                  if (!createdAccounts.Contains(invalidAccountCode)
                  && qbAccount.AddAccount(accName, subAccounts, creditAccountType, bgWorker))
                  {
                    // This retries the whole export after the account is created. The retry passes
                    // the same qbTxnId, so a modify stays a modify. A retry that fails on the same
                    // account is reported and not retried again.
                    createdAccounts.Add(invalidAccountCode);
                    qbEntity = QBAddUpdateDeposit(deposit, qbTxnId, bgWorker, index);
                    // Removing the code once the retry returns lets a later export on this
                    // instance create the same account again.
                    createdAccounts.Remove(invalidAccountCode);
                  }
                  else
                  {
                    bgWorker.ReportProgress(index, statusMessage);
                  }
                }
                else
                {
                  // Reached when the message holds no quoted text after the fixed wording.
                  bgWorker.ReportProgress(index, "Account does not exist in QuickBooks");
                }
              }
              else if (statusMessage.Contains("There is an invalid reference to QuickBooks DepositLineItem Entity"))
              {
                // There is no retry here. The invalid payor name is only reported, and if the
                // message has no quoted name, nothing is reported at all.
                var split = statusMessage.Split(new[] { "\"" }, StringSplitOptions.RemoveEmptyEntries);
                if (split.Count() > 1)
                {
                  var invalidPayorName = split[1];
                  bgWorker.ReportProgress(index, $"There is an invalid reference to Payor \"{invalidPayorName}\" in the Deposit line.");
                }
              }
              else if (statusMessage.Contains("There is an invalid reference to QuickBooks PaymentMethod"))
              {
                var split = statusMessage.Split(new[] { "\"" }, StringSplitOptions.RemoveEmptyEntries);
                if (split.Count() > 1)
                {
                  var invalidMethodName = split[1];
                  QBGeneral qbGeneral = new QBGeneral();
                  // The quoted method name from the message is what gets created, not the fixed
                  // "Check" value.
                  if (qbGeneral.AddPaymentMethod(invalidMethodName))
                  {
                    // This retries the export once the payment method exists. If AddPaymentMethod
                    // returns false, nothing is reported and null is returned.
                    qbEntity = QBAddUpdateDeposit(deposit, qbTxnId, bgWorker, index);
                  }
                }
              }
              else
              {
                bgWorker.ReportProgress(index, statusMessage);
              }
            }
            else if (Convert.ToInt32(statusCode) == 0)
            {

              // As in GetDepositById, the root-relative path means the last DepositRet in the
              // reply wins.
              XmlNodeList qbXMLDepositRetList = qbXMLRsNode.SelectNodes("//DepositRet");
              for (int i = 0; i < qbXMLDepositRetList.Count; i++)
              {
                XmlNode qbXMLDepositNode = qbXMLDepositRetList.Item(i);
                var txnId = qbXMLDepositNode.SelectSingleNode("./TxnID").InnerText;
                string r_EditSequence = qbXMLDepositNode.SelectSingleNode("./EditSequence").InnerText;

                string valuePaymentId = "";
                // valuePaymentId stays an empty string when there is no payment or its Id is
                // Guid.Empty.
                if (deposit.DepositRequest.ValuePayment != null
                && deposit.DepositRequest.ValuePayment.Id != Guid.Empty)
                {
                  valuePaymentId = deposit.DepositRequest.ValuePayment.Id.ToString();
                }

                bgWorker.ReportProgress(index, "Deposit " + (isUpdate ? "updated" : "added") + " Successfully");
                // The link keeps the new EditSequence so that a later modify can send it back. The
                // company name from Common.Settings ties the link to the configured company.
                qbEntity = new MdlValueExternalLink()
                {
                  LinkType = ValueLinkType.QBDeposit,
                  EditSequenceKey = r_EditSequence,
                  ValuePayment = valuePaymentId,
                  ExternalObjectId = txnId,
                  ExtProgramType = ExternalProgramType.QuickBooksDesktop,
                  ExtProgramId = Common.Settings.QBCompanyName,
                  SyncStatus = SyncStatus.Active
                };
              }
            }
            else
            {
              // Reached for positive codes other than 3140. Both lines go to the progress report,
              // and the method returns null.
              bgWorker.ReportProgress(index, "Error in " + (isUpdate ? "updating" : "adding") + " Deposit");
              bgWorker.ReportProgress(index, statusMessage);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Exceptions from building, sending or parsing are reported and logged with their stack
        // trace, and they end in a null result instead of reaching the caller.
        bgWorker.ReportProgress(index, "Error:");
        bgWorker.ReportProgress(index, ex.Message);
        Common.ApplicationLog(ex.Message, ex.StackTrace, "System Error");
      }
      return qbEntity;
    }
    #endregion

    #region Utility XML Functions
    /// <summary>
    /// InnerText escapes markup characters when the document is serialized, so a value such as "A
    /// &amp; B" is sent as valid XML.
    /// </summary>
    private XmlElement MakeSimpleElem(XmlDocument doc, string tagName, string tagVal)
    {
      var resp = doc.CreateElement(tagName);
      resp.InnerText = tagVal;
      return resp;
    }
    #endregion

  }
}
