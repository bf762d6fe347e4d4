/*
 * Reads QuickBooks customers page by page with qbXML and copies each one onto its linked
 * case-management name. CustomerQuery builds a CustomerQueryRq for each page and sends it through
 * QBConnection.ProcessRequest. For a page whose status code is non-negative, it hands every
 * CustomerRet to SyncCustomer, using one ValravikApiNameTransaction created for that page.
 * SyncCustomer uses the stored name link to decide whether to skip, unlink or update, then maps
 * the customer's names, bill address, phones and email into an MdlNameUpdate. Text, AddPhone and
 * MakeSimpleElem are small helpers for reading and writing the XML.
 */
using Newtonsoft.Json;
using SelteTia.Needles;
using SelteTia.QuickBooks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml;

namespace QBIntegrator.ClientHelpers.QuickBooks
{
    /// <summary>
    /// Pulls customers changed since the last run through raw qbXML and pushes each linked
    /// customer's details to its case-management contact, or unlinks the contact when the customer
    /// is inactive; the customer counterpart of QBVendors.
    /// </summary>
    public class QBCustomers
    {
        /// <summary>
        /// strLastRun is sent as FromModifiedDate text. Returns 1 if any page came back with a
        /// non-negative status code, otherwise 0.
        /// </summary>
        public int CustomerQuery(string strLastRun)
        {
            // res stays 0 unless at least one page is accepted. The iterator starts as "Start"
            // with an empty iteratorID, so the first request opens a new QuickBooks iterator.
            int res = 0;
            string iterator = "Start";
            string iteratorID = "";
            string strIterRemainCount = "0";

            // Being a do-while, the loop sends one request before any count is known, then repeats
            // while the last response reported remaining records.
            do
            {
                XmlDocument requestDoc = new XmlDocument();
                // The XML declaration and the qbxml processing instruction must come before the
                // QBXML root, so they are appended first.
                requestDoc.AppendChild(requestDoc.CreateXmlDeclaration("1.0", SelteTia.Common.XMLEncoding, null));
                requestDoc.AppendChild(requestDoc.CreateProcessingInstruction("qbxml", "version=\"" + SelteTia.Common.QuickBookVersion + "\""));

                XmlElement qBXMLElement = requestDoc.CreateElement("QBXML");
                requestDoc.AppendChild(qBXMLElement);

                XmlElement qBXMLMsgsRqElement = requestDoc.CreateElement("QBXMLMsgsRq");
                qBXMLElement.AppendChild(qBXMLMsgsRqElement);
                qBXMLMsgsRqElement.SetAttribute("onError", "stopOnError");

                XmlElement customerQueryRqElement = requestDoc.CreateElement("CustomerQueryRq");
                qBXMLMsgsRqElement.AppendChild(customerQueryRqElement);
                customerQueryRqElement.SetAttribute("requestID", "1");
                // The iterator is only ever changed to "Continue", never back, so every page after
                // the first continues the same iterator.
                customerQueryRqElement.SetAttribute("iterator", iterator);

                // The first request has no iteratorID; later requests send the id returned by the
                // previous response.
                if (!string.IsNullOrEmpty(iteratorID))
                {
                    customerQueryRqElement.SetAttribute("iteratorID", iteratorID);
                }

                customerQueryRqElement.AppendChild(MakeSimpleElem(requestDoc, "MaxReturned", QBConnection.MAX_RETURNED));
                // "All" includes inactive customers, whose contacts are unlinked below.
                customerQueryRqElement.AppendChild(MakeSimpleElem(requestDoc, "ActiveStatus", "All"));
                // strLastRun is inserted as text without conversion, so it must already be in a
                // date form that QuickBooks accepts.
                customerQueryRqElement.AppendChild(MakeSimpleElem(requestDoc, "FromModifiedDate", strLastRun));

                // The count is reset before each request so that a response without a single
                // CustomerQueryRs ends the loop instead of reusing the previous count.
                strIterRemainCount = "0";

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(QBConnection.ProcessRequest(requestDoc.OuterXml));

                XmlNodeList customersRetLi = doc.GetElementsByTagName("CustomerQueryRs");

                // Any response other than one with exactly one CustomerQueryRs is ignored: no
                // customers are synced from it and res is unchanged.
                if (customersRetLi.Count == 1)
                {
                    XmlNode resultNode = customersRetLi.Item(0);
                    XmlAttributeCollection attributes = resultNode.Attributes;

                    string statusCode = attributes.GetNamedItem("statusCode").Value;
                    strIterRemainCount = attributes.GetNamedItem("iteratorRemainingCount") == null ? "0" : attributes.GetNamedItem("iteratorRemainingCount").Value;
                    iteratorID = attributes.GetNamedItem("iteratorID") == null ? "" : attributes.GetNamedItem("iteratorID").Value;

                    // Example: a response with iteratorRemainingCount "25" switches the next
                    // request to Continue with the returned iteratorID, and a later response with
                    // "0" or no count stops the loop.
                    if (Convert.ToInt32(strIterRemainCount) > 0)
                    {
                        iterator = "Continue";
                    }

                    // Only a non-negative statusCode lets the page's customers be synced. Paging
                    // still goes on after a negative code, because the remaining count was already
                    // read.
                    if (Convert.ToInt32(statusCode) >= 0)
                    {
                        ValravikApiNameTransaction valravikApiNameTransaction = new ValravikApiNameTransaction();

                        foreach (XmlNode customerObj in resultNode.SelectNodes("./CustomerRet"))
                        {
                            SyncCustomer(valravikApiNameTransaction, customerObj);
                        }

                        res = 1;
                    }
                }

            } while (Convert.ToInt32(strIterRemainCount) > 0);

            return res;
        }

        /// <summary>
        /// Only the link for the configured company with the customer link type, SyncOption 1 and
        /// SyncStatus 0 is touched; an inactive customer removes the link.
        /// </summary>
        private void SyncCustomer(ValravikApiNameTransaction valravikApiNameTransaction, XmlNode customerObj)
        {
            // The QuickBooks ListID is the key for looking up the name link and, at the end, for
            // identifying the customer in UpdateName.
            string qbCustomerId = customerObj.SelectSingleNode("./ListID").InnerText;

            var nameExternalLinkResp = valravikApiNameTransaction.GetNameLink(qbCustomerId, true);
            // A non-OK reply or an empty body leaves the customer unsynced, with no error raised.
            if (nameExternalLinkResp.StatusCode != HttpStatusCode.OK || string.IsNullOrEmpty(nameExternalLinkResp.Content))
            {
                return;
            }

            List<MdlNameExternalLink> nameExternalLinks = JsonConvert.DeserializeObject<List<MdlNameExternalLink>>(nameExternalLinkResp.Content);
            // If several links exist, the first one for the configured company with the customer
            // link type is used.
            MdlNameExternalLink nameExternalLink = nameExternalLinks?.FirstOrDefault(st => st.ExtProgramId == SelteTia.Common.Settings.QBCompanyName && st.LinkType == QBLinkType.QBCustomer);
            if (nameExternalLink == null || nameExternalLink.SyncOption != 1 || nameExternalLink.SyncStatus != 0)
            {
                return;
            }

            // A missing IsActive element counts as inactive, so the link is removed then too. Its
            // text, such as "true", is read with Convert.ToBoolean.
            bool isCustomerActive = customerObj.SelectSingleNode("./IsActive") != null && Convert.ToBoolean(customerObj.SelectSingleNode("./IsActive").InnerText);
            if (!isCustomerActive)
            {
                valravikApiNameTransaction.UnlinkName(nameExternalLink.Id);
                return;
            }

            MdlNameUpdate nameUpdated = new MdlNameUpdate();
            nameUpdated.Name = new MdlName();
            MdlAddress primaryAddress = new MdlAddress();

            // Person or organization comes from the stored name, not from QuickBooks; without an
            // IsPerson entry, the name is handled as an organization.
            bool IsPerson = false;
            if (nameExternalLink.Name != null)
            {
                if (nameExternalLink.Name.ContainsKey("IsPerson"))
                    IsPerson = Convert.ToBoolean(nameExternalLink.Name["IsPerson"]);
                string addressKey = IsPerson ? "HomeAddress" : "BusinessAddress";
                // The stored Home or Business address is read from the matching key, and the
                // string form of its value is parsed as JSON.
                if (nameExternalLink.Name.ContainsKey(addressKey) && nameExternalLink.Name[addressKey] != null)
                {
                    MdlAddress valravikAddress = JsonConvert.DeserializeObject<MdlAddress>(nameExternalLink.Name[addressKey].ToString());
                    if (valravikAddress != null)
                    {
                        // Only the stored address's Id, Country and County are carried over; the
                        // other fields are filled from the QuickBooks bill address below.
                        primaryAddress.Id = valravikAddress.Id;
                        primaryAddress.Country = valravikAddress.Country;
                        primaryAddress.County = valravikAddress.County;
                    }
                }
            }
            primaryAddress.AddressType = IsPerson ? "Home" : "Business";
            primaryAddress.Default = true;

            string company = Text(customerObj, "./CompanyName");
            string addr2 = Text(customerObj, "./BillAddress/Addr2");

            if (IsPerson)
            {
                string salutation = Text(customerObj, "./Salutation");
                if (salutation != null && SelteTia.Common.NeedleNamePrefixes != null)
                {
                    // The salutation must equal a prefix Title exactly; with no match, PrefixId is
                    // left unset.
                    string nameprefixId = SelteTia.Common.NeedleNamePrefixes.Where(st => st.Title == salutation).Select(st => st.Id).FirstOrDefault();
                    if (!string.IsNullOrEmpty(nameprefixId))
                    {
                        nameUpdated.Name.PrefixId = nameprefixId;
                    }
                }
                nameUpdated.Name.FirstName = Text(customerObj, "./FirstName");
                nameUpdated.Name.MiddleName = Text(customerObj, "./MiddleName");
                nameUpdated.Name.LastName = Text(customerObj, "./LastName");
            }
            else
            {
                // An organization's company name is stored as its LastName, and FirstName and
                // MiddleName stay unset.
                nameUpdated.Name.LastName = company;
            }

            // When Addr2 repeats the company name (or, for an organization, a Contact is given),
            // the street lines shift down one, so Address1/2 come from Addr3/4; otherwise Addr2/3.
            bool shifted = IsPerson ? company != null && !string.IsNullOrEmpty(addr2) && company == addr2 : customerObj.SelectSingleNode("./Contact") != null;
            // Without a BillAddress, Address1 stays empty, so the address is dropped below. City,
            // State and Zipcode are read either way and are null when absent.
            if (customerObj.SelectSingleNode("./BillAddress") != null)
            {
                if (shifted)
                {
                    // Example: a person with CompanyName "Acme" and Addr2 "Acme" gets Company
                    // "Acme", Address1 from Addr3 and Address2 from Addr4.
                    primaryAddress.Company = IsPerson ? company : Text(customerObj, "./Contact");
                }
                primaryAddress.Address1 = Text(customerObj, shifted ? "./BillAddress/Addr3" : "./BillAddress/Addr2");
                primaryAddress.Address2 = Text(customerObj, shifted ? "./BillAddress/Addr4" : "./BillAddress/Addr3");
            }
            primaryAddress.City = Text(customerObj, "./BillAddress/City");
            primaryAddress.State = Text(customerObj, "./BillAddress/State");
            primaryAddress.Zipcode = Text(customerObj, "./BillAddress/PostalCode");

            // An address without Address1 is not sent at all, so a city or zip code alone never
            // reaches the update.
            if (!string.IsNullOrEmpty(primaryAddress.Address1))
            {
                nameUpdated.Name.Addresses = new List<MdlAddress> { primaryAddress };
            }

            // Phones and OnlineAccounts are sent as lists in every case, empty when QuickBooks has
            // no values.
            nameUpdated.Name.Phones = new List<MdlPhone>();
            // Phone is typed Home for a person and Business for an organization; AltPhone gets the
            // other type.
            AddPhone(nameUpdated, Text(customerObj, "./Phone"), IsPerson ? "Home" : "Business");
            AddPhone(nameUpdated, Text(customerObj, "./AltPhone"), IsPerson ? "Business" : "Home");
            foreach (XmlNode additionalContactRefObj in customerObj.SelectNodes("./AdditionalContactRef"))
            {
                // Only additional contacts whose ContactName is exactly "Mobile" become phones.
                if (Text(additionalContactRefObj, "./ContactName") == "Mobile")
                {
                    AddPhone(nameUpdated, Text(additionalContactRefObj, "./ContactValue"), "Mobile");
                }
            }
            AddPhone(nameUpdated, Text(customerObj, "./Fax"), "Fax");

            nameUpdated.Name.OnlineAccounts = new List<MdlEmail>();
            string email = Text(customerObj, "./Email");
            if (email != null)
            {
                // Only the single Email field is used. It becomes a Personal account for a person
                // and a Business account otherwise.
                nameUpdated.Name.OnlineAccounts.Add(new MdlEmail() { Account = email, SortOrder = 1, Type = IsPerson == false ? OnlineAccountType.Business : OnlineAccountType.Personal, Category = "Email" });
            }

            nameUpdated.Name.IsPerson = IsPerson;
            // LinkedEntityId from the link selects which case-management name is updated.
            nameUpdated.Name.Id = nameExternalLink.LinkedEntityId;

            valravikApiNameTransaction.UpdateName(nameUpdated, qbCustomerId, SelteTia.Common.Settings.QBCompanyName);
        }

        private static void AddPhone(MdlNameUpdate nameUpdated, string number, string title)
        {
            if (number != null)
            {
                // Parentheses, hyphens and spaces are removed, so "(555) 123-4567" becomes
                // "5551234567"; dots and other characters stay.
                nameUpdated.Name.Phones.Add(new MdlPhone() { Number = number.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", ""), SortOrder = 0, Title = title });
            }
        }

        private static string Text(XmlNode node, string path)
        {
            // Returns null when the path matches no node, so callers can tell a missing element
            // from an empty one, which gives an empty string.
            return node.SelectSingleNode(path)?.InnerText;
        }

        private XmlElement MakeSimpleElem(XmlDocument doc, string tagName, string tagVal)
        {
            XmlElement element = doc.CreateElement(tagName);
            // Setting InnerText escapes any XML special characters in the value.
            element.InnerText = tagVal;
            return element;
        }
    }
}
