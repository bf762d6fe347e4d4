/*
 * Builds qbXML request documents by hand, sends their text through QBConnection.ProcessRequest,
 * and reads the returned XML to create, list and search QuickBooks accounts. Each request shares
 * one envelope: an XML declaration, a qbxml processing instruction carrying
 * Common.QuickBookVersion, then QBXML and QBXMLMsgsRq with onError set to stopOnError, with
 * MakeSimpleElem supplying the leaf elements. AddAccount calls itself to create missing parent
 * accounts and then retries. GetAccountList returns full names with types, and SearchAccount maps
 * filtered results into MdlQBEntity records. GetAccountList logs and swallows failures, while the
 * other two let exceptions reach the caller.
 */
using Interop.QBFC15;
using SelteTia.Needles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;

namespace SelteTia.QuickBooks
{
    public class QBAccounts
    {
        // Add Accounts to QuickBooks
        public bool AddAccount(string pAccountName, string pParentAccount,string pAccountType, BackgroundWorker bgWorker)
        {
            // Returns true only when QuickBooks sends back an AccountRet for this add, either
            // directly or after the missing parent chain has been created and the add retried.
            // Errors, a duplicate name, or a response without exactly one AccountAddRs give false.
            bool IsAccountAdded = false;
            try
            {
                // The name goes through Common.Truncate with a limit of 31 before it is written.
                // The retry after creating parents passes the original pAccountName, so it is
                // shortened again there.
                string _AccountName = Common.Truncate(pAccountName, 31);
                XmlDocument inputXMLDocAdd = new XmlDocument();
                // XmlDocument accepts the declaration only as its first node, so it must be
                // appended before the processing instruction and the QBXML root.
                inputXMLDocAdd.AppendChild(inputXMLDocAdd.CreateXmlDeclaration("1.0",
                   Common.XMLEncoding, null));
                inputXMLDocAdd.AppendChild(inputXMLDocAdd.CreateProcessingInstruction
                   ("qbxml", "version=\"" + Common.QuickBookVersion + "\""));
                XmlElement qbXML = inputXMLDocAdd.CreateElement("QBXML");
                inputXMLDocAdd.AppendChild(qbXML);
                XmlElement qbXMLMsgsRq = inputXMLDocAdd.CreateElement("QBXMLMsgsRq");
                qbXML.AppendChild(qbXMLMsgsRq);
                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
                XmlElement AccountAddRq = inputXMLDocAdd.CreateElement("AccountAddRq");
                qbXMLMsgsRq.AppendChild(AccountAddRq);
                XmlElement AccountAdd = inputXMLDocAdd.CreateElement("AccountAdd");
                AccountAddRq.AppendChild(AccountAdd);
                AccountAdd.AppendChild(MakeSimpleElem(inputXMLDocAdd, "Name", Common.Truncate(_AccountName, 31)));
                AccountAdd.AppendChild(MakeSimpleElem(inputXMLDocAdd, "IsActive", "1"));
                // pParentAccount is a colon-separated full name such as "Expenses:Office"; without
                // it the account is created at the top level.
                if (!string.IsNullOrEmpty(pParentAccount))
                {
                    XmlElement ParentRef = inputXMLDocAdd.CreateElement("ParentRef");
                    AccountAdd.AppendChild(ParentRef);
                    ParentRef.AppendChild(MakeSimpleElem(inputXMLDocAdd, "FullName", pParentAccount));
                }

                // Spaces are stripped, so a display type like "Cost Of Goods Sold" becomes
                // "CostOfGoodsSold", the form of the type names listed in SearchAccount.
                AccountAdd.AppendChild(MakeSimpleElem(inputXMLDocAdd, "AccountType", pAccountType.Replace(" ","")));
                // The request text goes out and the response text is parsed as XML here; a
                // response that isn't well-formed makes LoadXml throw.
                string outputXMLDocAdd = QBConnection.ProcessRequest(inputXMLDocAdd.OuterXml);
                XmlDocument outputXMLDoc = new XmlDocument();
                outputXMLDoc.LoadXml(outputXMLDocAdd);
                XmlNodeList AccountAddRsList = outputXMLDoc.GetElementsByTagName("AccountAddRs");
                if (AccountAddRsList.Count == 1)
                {
                    XmlNode AccountAddRsNode = AccountAddRsList.Item(0);
                    if (AccountAddRsNode != null)
                    {
                        // The response must carry statusCode, statusSeverity and statusMessage
                        // attributes. GetNamedItem returns null for a missing one, and reading its
                        // Value then throws.
                        XmlAttributeCollection rsAttributes = AccountAddRsNode.Attributes;
                        //AccountRet node, if present
                        string statusCode = rsAttributes.GetNamedItem("statusCode").Value;
                        string statusSeverity = rsAttributes.GetNamedItem("statusSeverity").Value;
                        string statusMessage = rsAttributes.GetNamedItem("statusMessage").Value;
                        // status code = 0 all OK, > 0 is warning
                        if (Convert.ToInt32(statusCode) >= 0)
                        {
                            // Negative status codes fall past this whole block, so the method
                            // returns false. Status 3130 with the invalid-parent message is the
                            // only case that creates parents.
                            if (statusCode == "3130") // Add parent reference
                            {
                                // Besides the message text, the split on double quotes must yield
                                // more than one piece, so the message has to contain a quoted
                                // reference.
                                if (statusMessage.Contains("There is an invalid reference to a parent"))
                                {
                                    string[] errParent = new string[] { "\"" };
                                    string[] refAcct = statusMessage.Split(errParent, StringSplitOptions.RemoveEmptyEntries);
                                    if (refAcct.Count() > 1)
                                    {
                                        // Worked example: pParentAccount
                                        // "Expenses:Office:Supplies" splits into three codes, so
                                        // refAcctCode is "Supplies" and the loop joins the rest
                                        // into newParentCode "Expenses:Office". A parent without
                                        // colons, such as "Expenses", keeps refAcctCode "Expenses"
                                        // and an empty newParentCode, so it is added at the top
                                        // level.
                                        string refAcctCode = pParentAccount;
                                        string[] refCodes = pParentAccount.Split(':');
                                        if (refCodes.Count() > 1)
                                        {
                                            refAcctCode = refCodes[refCodes.Length-1];
                                        }                                       
                                        string newParentCode="";
                                        for (int i = 0; i < refCodes.Length - 1; i++)
                                            {                                            
                                            if (String.IsNullOrEmpty(newParentCode))
                                            {
                                                newParentCode = refCodes[i];
                                            }
                                            else
                                            {
                                                newParentCode = newParentCode + ":" + refCodes[i];
                                            }
                                        }
                                        
                                        // Creates the missing parent with the child's account type
                                        // and retries the original add only if that succeeds.
                                        // Nested 3130 replies recurse the same way, so "Expenses",
                                        // then "Office", then "Supplies" get created before the
                                        // child. If a parent add returns false, for example as a
                                        // duplicate, the child is not retried.
                                        if (AddAccount(refAcctCode, newParentCode, pAccountType, bgWorker))
                                            IsAccountAdded = AddAccount(pAccountName, pParentAccount, pAccountType, bgWorker);  //Trying to ad the same account again                                         
                                    }
                                }
                            }
                            else if (Convert.ToInt32(statusCode) == 3100) // Duplicate already exist
                            {
                                // A name that already exists counts as not added, the same result
                                // as a failure, so callers cannot tell the two apart from the
                                // return value.
                                IsAccountAdded = false;
                            }
                            else
                            {
                                // The XPath starts with //, so it searches the whole response
                                // document rather than only this node. Any AccountRet found sets
                                // the result to true, and a status of 0 without one leaves it
                                // false. Each AccountRet must contain ListID and Name, or reading
                                // InnerText throws.
                                XmlNodeList SLRetList = AccountAddRsNode.SelectNodes("//AccountRet");
                                for (int i = 0; i < SLRetList.Count; i++)
                                {
                                    XmlNode SLRetNode = SLRetList.Item(i);

                                    string nodelistID = SLRetNode.SelectSingleNode("./ListID").InnerText;
                                    string nodename = SLRetNode.SelectSingleNode("./Name").InnerText;
                                    IsAccountAdded = true;
                                }
                            }
                        }
                    }
                }
                return IsAccountAdded;
            }
            catch (Exception ex)
            {
                // Exceptions from building, sending or parsing go to the caller rather than being
                // logged here.
                throw ex;
            }
        }
        // Get current Accounts from QB
        public List<MdlAccountCode> GetAccountList()
        {
            // Any exception is logged through Common.ApplicationLog and swallowed, so an empty
            // list means either no accounts or a failure.
            List<MdlAccountCode> AccountTreeData = new List<MdlAccountCode>();
            try
            {
                XmlDocument inputXMLDocAdd = new XmlDocument();
                inputXMLDocAdd.AppendChild(inputXMLDocAdd.CreateXmlDeclaration("1.0",
                   Common.XMLEncoding, null));
                inputXMLDocAdd.AppendChild(inputXMLDocAdd.CreateProcessingInstruction
                   ("qbxml", "version=\"" + Common.QuickBookVersion + "\""));
                XmlElement qbXML = inputXMLDocAdd.CreateElement("QBXML");
                inputXMLDocAdd.AppendChild(qbXML);
                XmlElement qbXMLMsgsRq = inputXMLDocAdd.CreateElement("QBXMLMsgsRq");
                qbXML.AppendChild(qbXMLMsgsRq);
                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
                XmlElement AccountQueryRq = inputXMLDocAdd.CreateElement("AccountQueryRq");
                qbXMLMsgsRq.AppendChild(AccountQueryRq);
                AccountQueryRq.SetAttribute("requestID", "1");
                // IncludeRetElement limits each returned AccountRet to ListID, FullName and
                // AccountType. All three must then be present, because the loop reads their
                // InnerText without a null check.
                AccountQueryRq.AppendChild(MakeSimpleElem(inputXMLDocAdd, "IncludeRetElement", "ListID"));
                AccountQueryRq.AppendChild(MakeSimpleElem(inputXMLDocAdd, "IncludeRetElement", "FullName"));
                AccountQueryRq.AppendChild(MakeSimpleElem(inputXMLDocAdd, "IncludeRetElement", "AccountType"));
                string outputXMLDocAdd = QBConnection.ProcessRequest(inputXMLDocAdd.OuterXml);
                XmlDocument outputXMLDoc = new XmlDocument();
                outputXMLDoc.LoadXml(outputXMLDocAdd);
                XmlNodeList AccountRsList = outputXMLDoc.GetElementsByTagName("AccountQueryRs");
                if (AccountRsList.Count == 1)
                {
                    XmlNode oCommonRsNode = AccountRsList.Item(0);
                    if (oCommonRsNode != null)
                    {
                        XmlAttributeCollection rsAttributes = oCommonRsNode.Attributes;
                        //AccountRet node, if present
                        string statusCode = rsAttributes.GetNamedItem("statusCode").Value;
                        string statusSeverity = rsAttributes.GetNamedItem("statusSeverity").Value;
                        string statusMessage = rsAttributes.GetNamedItem("statusMessage").Value;
                        // status code = 0 all OK, > 0 is warning
                        if (Convert.ToInt32(statusCode) == 0)
                        {
                            // Only status 0 reaches this point, unlike AddAccount and
                            // SearchAccount, which accept warnings too; any nonzero status returns
                            // an empty list.
                            XmlNodeList AccountRetList = oCommonRsNode.SelectNodes("//AccountRet");
                            for (int i = 0; i < AccountRetList.Count; i++)
                            {
                                XmlNode AccountRetNode = AccountRetList.Item(i);
                                if (AccountRetNode != null)
                                {
                                    string nodelistID = AccountRetNode.SelectSingleNode("./ListID").InnerText;
                                    string nodeFullName = AccountRetNode.SelectSingleNode("./FullName").InnerText;
                                    string nodeType = AccountRetNode.SelectSingleNode("./AccountType").InnerText;
                                    // Code receives the colon-separated FullName, such as
                                    // "Expenses:Office", and Type receives the AccountType text as
                                    // QuickBooks returned it.
                                    AccountTreeData.Add(new MdlAccountCode() { Code = nodeFullName,  Type = nodeType });                                   

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ApplicationLog(ex.Message, ex.StackTrace,"System Error");
            }
            return AccountTreeData;
        }


        // Search all Accounts based on Criteria (Name, AccctType)
        public List<MdlQBEntity> SearchAccount(string searchName, string searchType)
        {
            // Returns one MdlQBEntity per matching account except NonPosting ones; failures are
            // rethrown rather than logged.
            List<MdlQBEntity> _entityList = new List<MdlQBEntity>();
            try
            {
                XmlDocument inputXMLDocAdd = new XmlDocument();
                inputXMLDocAdd.AppendChild(inputXMLDocAdd.CreateXmlDeclaration("1.0",
                   Common.XMLEncoding, null));
                inputXMLDocAdd.AppendChild(inputXMLDocAdd.CreateProcessingInstruction
                   ("qbxml", "version=\"" + Common.QuickBookVersion + "\""));
                XmlElement qbXML = inputXMLDocAdd.CreateElement("QBXML");
                inputXMLDocAdd.AppendChild(qbXML);
                XmlElement qbXMLMsgsRq = inputXMLDocAdd.CreateElement("QBXMLMsgsRq");
                qbXML.AppendChild(qbXMLMsgsRq);
                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
                XmlElement AccountQueryRq = inputXMLDocAdd.CreateElement("AccountQueryRq");
                qbXMLMsgsRq.AppendChild(AccountQueryRq);
                // searchName must not be null, since Trim is called on it and the resulting
                // exception is rethrown. An empty or whitespace name sends no NameFilter and
                // matches every account.
                if (!string.IsNullOrEmpty(searchName.Trim()))
                {
                    XmlElement NameFilter = inputXMLDocAdd.CreateElement("NameFilter");
                    AccountQueryRq.AppendChild(NameFilter);
                    // Contains matches the trimmed text anywhere in the account name, so "Off"
                    // finds "Office Supplies".
                    NameFilter.AppendChild(MakeSimpleElem(inputXMLDocAdd, "MatchCriterion", "Contains"));
                    NameFilter.AppendChild(MakeSimpleElem(inputXMLDocAdd, "Name", searchName.Trim()));
                }
                //QBAccountType = This enumeration is used in AccountQuery, Account, PreferencesAccountingPrefs, 
                //AccountAdd, and AccountMod requests
                //(AP,AR,Bank,CostOfGoodsSold,CreditCard,EquityExpense,FixedAsset,Income,LongTermLiability,OtherAsset,
                //OtherCurrentAsset, OtherCurrentLiability, OtherExpense, NonPosting)
                if (!string.IsNullOrEmpty(searchType))
                {
                    // searchType goes in unchanged, so it must already be one of the type names
                    // listed above with no spaces, unlike AddAccount, which strips them.
                    AccountQueryRq.AppendChild(MakeSimpleElem(inputXMLDocAdd, "AccountType", searchType));
                }
                // ListID, EditSequence, Name and FullName must come back for each account, because
                // they are read below without null checks.
                AccountQueryRq.AppendChild(MakeSimpleElem(inputXMLDocAdd, "IncludeRetElement", "ListID"));
                AccountQueryRq.AppendChild(MakeSimpleElem(inputXMLDocAdd, "IncludeRetElement", "EditSequence"));
                AccountQueryRq.AppendChild(MakeSimpleElem(inputXMLDocAdd, "IncludeRetElement", "Name"));
                AccountQueryRq.AppendChild(MakeSimpleElem(inputXMLDocAdd, "IncludeRetElement", "FullName"));
                AccountQueryRq.AppendChild(MakeSimpleElem(inputXMLDocAdd, "IncludeRetElement", "IsActive"));
                AccountQueryRq.AppendChild(MakeSimpleElem(inputXMLDocAdd, "IncludeRetElement", "AccountType"));
                AccountQueryRq.AppendChild(MakeSimpleElem(inputXMLDocAdd, "IncludeRetElement", "AccountNumber"));
                AccountQueryRq.AppendChild(MakeSimpleElem(inputXMLDocAdd, "IncludeRetElement", "SpecialAccountType"));
                AccountQueryRq.AppendChild(MakeSimpleElem(inputXMLDocAdd, "IncludeRetElement", "Desc"));
                string outputXMLDocAdd = QBConnection.ProcessRequest(inputXMLDocAdd.OuterXml);
                XmlDocument outputXMLDoc = new XmlDocument();
                outputXMLDoc.LoadXml(outputXMLDocAdd);
                XmlNodeList AccountRsList = outputXMLDoc.GetElementsByTagName("AccountQueryRs");
                if (AccountRsList.Count == 1)
                {
                    XmlNode oCommonRsNode = AccountRsList.Item(0);
                    if (oCommonRsNode != null)
                    {
                        XmlAttributeCollection rsAttributes = oCommonRsNode.Attributes;
                        //AccountRet node, if present
                        string statusCode = rsAttributes.GetNamedItem("statusCode").Value;
                        string statusSeverity = rsAttributes.GetNamedItem("statusSeverity").Value;
                        string statusMessage = rsAttributes.GetNamedItem("statusMessage").Value;
                        // Every search writes its status to the application log, including
                        // successful ones.
                        Common.ApplicationLog(AccountRsList.Item(0).Name + " - " + statusCode, statusMessage, statusSeverity);
                        // status code = 0 all OK, > 0 is warning
                        if (Convert.ToInt32(statusCode) >= 0)
                        {
                            // Positive warning codes are accepted as well as 0; a warning with no
                            // AccountRet nodes just yields an empty list.
                            XmlNodeList AccountRetList = oCommonRsNode.SelectNodes("//AccountRet");
                            for (int i = 0; i < AccountRetList.Count; i++)
                            {
                                MdlQBEntity objQBEntityData = new MdlQBEntity();
                                XmlNode AccountRetNode = AccountRetList.Item(i);

                                objQBEntityData.EntityType = "Account";
                                objQBEntityData.ListID = AccountRetNode.SelectSingleNode("./ListID").InnerText;
                                objQBEntityData.EditSequence = AccountRetNode.SelectSingleNode("./EditSequence").InnerText;
                                objQBEntityData.Name = AccountRetNode.SelectSingleNode("./Name").InnerText;
                                objQBEntityData.FullName = AccountRetNode.SelectSingleNode("./FullName").InnerText;
                                if (AccountRetNode.SelectSingleNode("./IsActive") != null)
                                {
                                    // Convert.ToBoolean accepts "true" or "false" in any case, and
                                    // other text throws FormatException. When IsActive is absent,
                                    // the property keeps its default of false.
                                    objQBEntityData.IsActive = Convert.ToBoolean(AccountRetNode.SelectSingleNode("./IsActive").InnerText);
                                }
                                if (AccountRetNode.SelectSingleNode("./AccountType") != null)
                                {
                                    // The account type is stored in CompanyName, the field the
                                    // NonPosting filter below checks.
                                    objQBEntityData.CompanyName = AccountRetNode.SelectSingleNode("./AccountType").InnerText;
                                }
                                // NonPosting accounts are dropped; an account with no AccountType
                                // keeps CompanyName null and is included.
                                if (objQBEntityData.CompanyName != "NonPosting")
                                {
                                    _entityList.Add(objQBEntityData);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return _entityList;
        }
        // Create Simple element
        private XmlElement MakeSimpleElem(XmlDocument doc, string tagName, string tagVal)
        {
            // InnerText stores the value as text, so characters like & and < are escaped on
            // serialization; "A & B" appears as "A &amp; B" in OuterXml.
            XmlElement newElem = doc.CreateElement(tagName);
            newElem.InnerText = tagVal;
            return newElem;
        }
    }
}
