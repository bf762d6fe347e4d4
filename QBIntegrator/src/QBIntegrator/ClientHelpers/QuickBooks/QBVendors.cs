/*
 * Pulls vendors changed since a given time from QuickBooks with paged qbXML VendorQuery requests.
 * Each vendor's name, address, phones and email are pushed to an external name service, but only
 * for vendors whose external link for the configured company is set to sync. VendorQuery builds
 * each request by hand, sends it through QBConnection.ProcessRequest and parses the reply. It
 * repeats while QuickBooks reports remaining records, carrying the iterator ID from one page to
 * the next. For each vendor it fetches the link records by ListID, then sends a rebuilt
 * MdlNameUpdate when the vendor is active or removes the link when it is not. MakeSimpleElem
 * builds the text-only child elements of the request.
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
    public class QBVendors
    {
        /// <summary>
        /// Returns 1 if at least one page came back with a non-negative statusCode, and 0
        /// otherwise. res is never reset, so a later failed page does not turn an earlier 1 back
        /// into 0. strLastRun is placed verbatim as text in FromModifiedDate on every page, so it
        /// must already be in a date form QuickBooks accepts.
        /// </summary>
        public int VendorQuery(string strLastRun)
        {
            int res = 0;
            // The first request starts a new iterator; iteratorID stays empty until QuickBooks
            // returns one, so the first request carries no iteratorID attribute.
            string iterator = "Start";
            string iteratorID = "";
            string strIterRemainCount = "0";

            do
            {
                // The whole request document is rebuilt on each pass; only the iterator and
                // iteratorID attributes change between pages.
                XmlDocument requestDoc = new XmlDocument();
                requestDoc.AppendChild(requestDoc.CreateXmlDeclaration("1.0", SelteTia.Common.XMLEncoding, null));
                requestDoc.AppendChild(requestDoc.CreateProcessingInstruction("qbxml", "version=\"" + SelteTia.Common.QuickBookVersion + "\""));

                XmlElement qBXMLElement = requestDoc.CreateElement("QBXML");
                requestDoc.AppendChild(qBXMLElement);

                XmlElement qBXMLMsgsRqElement = requestDoc.CreateElement("QBXMLMsgsRq");
                qBXMLElement.AppendChild(qBXMLMsgsRqElement);
                // stopOnError makes QuickBooks stop at the first failing request in the message
                // set; here the set holds a single VendorQueryRq.
                qBXMLMsgsRqElement.SetAttribute("onError", "stopOnError");

                XmlElement vendorQueryRqElement = requestDoc.CreateElement("VendorQueryRq");
                qBXMLMsgsRqElement.AppendChild(vendorQueryRqElement);
                vendorQueryRqElement.SetAttribute("requestID", "1");

                if (!string.IsNullOrEmpty(iterator))
                {
                    vendorQueryRqElement.SetAttribute("iterator", iterator);
                }

                if (!string.IsNullOrEmpty(iteratorID))
                {
                    vendorQueryRqElement.SetAttribute("iteratorID", iteratorID);
                }

                // MaxReturned sets the page size. With a page size of 100 and 250 matching
                // vendors, the first reply reports 150 remaining, the second 50 and the third 0,
                // so three requests are sent.
                vendorQueryRqElement.AppendChild(MakeSimpleElem(requestDoc, "MaxReturned", QBConnection.MAX_RETURNED));

                // All includes inactive vendors in the reply, which is what lets the code below
                // reach the unlink branch for vendors switched off in QuickBooks.
                vendorQueryRqElement.AppendChild(MakeSimpleElem(requestDoc, "ActiveStatus", "All"));

                vendorQueryRqElement.AppendChild(MakeSimpleElem(requestDoc, "FromModifiedDate", strLastRun));

                // Reset before each reply is read, so a reply that cannot be parsed for a count
                // ends the loop instead of repeating the previous page's count.
                strIterRemainCount = "0";

                string xml = QBConnection.ProcessRequest(requestDoc.OuterXml);

                XmlDocument doc = new XmlDocument();
                // LoadXml throws on a malformed reply; nothing here catches it, so the exception
                // leaves VendorQuery and any later pages are not requested.
                doc.LoadXml(xml);

                XmlNodeList VendorsRetLi = doc.GetElementsByTagName("VendorQueryRs");

                // Exactly one VendorQueryRs is expected; with zero or several, the remaining count
                // stays "0", so the loop stops and res keeps its value.
                if (VendorsRetLi.Count == 1)
                {
                    XmlNode resultNode = VendorsRetLi.Item(0);
                    XmlAttributeCollection attributes = resultNode.Attributes;

                    string statusCode = attributes.GetNamedItem("statusCode").Value;
                    string statusSeverity = attributes.GetNamedItem("statusSeverity").Value;
                    string statusMessage = attributes.GetNamedItem("statusMessage").Value;

                    // When iteratorRemainingCount is absent this becomes "0", so the loop ends
                    // after this page.
                    strIterRemainCount = attributes.GetNamedItem("iteratorRemainingCount") == null ? "0" : attributes.GetNamedItem("iteratorRemainingCount").Value;
                    // The iteratorID from this reply is sent back with the next Continue request,
                    // so QuickBooks resumes the same iteration.
                    iteratorID = attributes.GetNamedItem("iteratorID") == null ? "" : attributes.GetNamedItem("iteratorID").Value;

                    // Once set to Continue, the iterator is never set back to Start in this call.
                    // The loop only repeats when this condition held, so every later request
                    // continues the same iteration.
                    if (Convert.ToInt32(strIterRemainCount) > 0)
                    {
                        iterator = "Continue";
                    }

                    // A non-negative statusCode counts as success, and vendor records are
                    // processed only then. A negative code leaves res untouched, while the loop
                    // condition still depends on the remaining count read above.
                    if (Convert.ToInt32(statusCode) >= 0)
                    {
                        // The path starts with //, so it searches the whole reply document rather
                        // than only below resultNode; with exactly one VendorQueryRs present, this
                        // gives the same nodes.
                        XmlNodeList list = resultNode.SelectNodes("//VendorRet");

                        // One client is made per page and reused for the lookup, update and unlink
                        // calls of every vendor on that page.
                        ValravikApiNameTransaction valravikApiNameTransaction = new ValravikApiNameTransaction();

                        for (int i = 0; i < list.Count; i++)
                        {
                            XmlNode vendorObj = list.Item(i);
                            if (vendorObj != null)
                            {
                                // ListID identifies the vendor both for the link lookup and for
                                // the UpdateName call further down.
                                string qbVendorId = vendorObj.SelectSingleNode("./ListID").InnerText;
                                string qBVendorName = vendorObj.SelectSingleNode("./Name").InnerText;

                                var nameEXternalLinkResp = valravikApiNameTransaction.GetNameLink(qbVendorId, false);
                                // A non-OK status or an empty body skips the vendor, with no
                                // update and no unlink.
                                if (nameEXternalLinkResp.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(nameEXternalLinkResp.Content))
                                {
                                    List<MdlNameExternalLink> nameExternalLinks = JsonConvert.DeserializeObject<List<MdlNameExternalLink>>(nameEXternalLinkResp.Content);
                                    if (nameExternalLinks != null)
                                    {
                                        // Of all links returned for this vendor, only the first
                                        // whose ExtProgramId equals the configured QuickBooks
                                        // company name and whose type is QBVendor is used; later
                                        // matches are ignored.
                                        MdlNameExternalLink nameExternalLink = nameExternalLinks.Where(st => st.ExtProgramId == SelteTia.Common.Settings.QBCompanyName && st.LinkType == QBLinkType.QBVendor).FirstOrDefault();
                                        // The vendor is acted on only when this link has
                                        // SyncOption 1 and SyncStatus 0; any other pair leaves
                                        // both the external name and the link unchanged.
                                        if (nameExternalLink != null && nameExternalLink.SyncOption == 1 && nameExternalLink.SyncStatus == 0)
                                        {
                                            // A missing IsActive element counts as inactive, so
                                            // such a vendor is unlinked rather than updated.
                                            bool isVenderActive = false;
                                            if (vendorObj.SelectSingleNode("./IsActive") != null)
                                            {
                                                // Convert.ToBoolean accepts "true" or "false" in any
                                                // letter case; any other text throws out of
                                                // VendorQuery.
                                                isVenderActive = Convert.ToBoolean(vendorObj.SelectSingleNode("./IsActive").InnerText);
                                            }

                                            if (isVenderActive)
                                            {
                                                MdlNameUpdate nameUpdated = new MdlNameUpdate();
                                                nameUpdated.Name = new MdlName();

                                                // primaryAddress takes its Id, Country and County
                                                // from the address already stored on the linked
                                                // name. Its street, city, state and zip come from
                                                // the QuickBooks vendor below.
                                                MdlAddress primaryAddress = new MdlAddress();

                                                // IsPerson comes from the link's stored Name data,
                                                // not from the QuickBooks vendor; without an
                                                // IsPerson key, the vendor is handled as an
                                                // organization.
                                                bool IsPerson = false;
                                                if (nameExternalLink.Name != null)
                                                {
                                                    if (nameExternalLink.Name.ContainsKey("IsPerson")) 
                                                        IsPerson = Convert.ToBoolean(nameExternalLink.Name["IsPerson"]);
                                                    if (IsPerson)
                                                    {
                                                        //Set Home Address as Primary Address for Person
                                                        if (nameExternalLink.Name.ContainsKey("HomeAddress") &&  nameExternalLink.Name["HomeAddress"] != null)
                                                        {
                                                            // Only Id, Country and County are copied from the
                                                            // stored home address; its other fields are not
                                                            // carried into primaryAddress.
                                                            MdlAddress valravikAssestHomeAddress = JsonConvert.DeserializeObject<MdlAddress>(nameExternalLink.Name["HomeAddress"].ToString());
                                                            if (valravikAssestHomeAddress != null)
                                                            {
                                                                primaryAddress.Id = valravikAssestHomeAddress.Id;
                                                                primaryAddress.Country = valravikAssestHomeAddress.Country;
                                                                primaryAddress.County = valravikAssestHomeAddress.County;
                                                            }
                                                        }
                                                    }
                                                    //Set Business Address as Primary Address for Organization
                                                    else if (nameExternalLink.Name.ContainsKey("BusinessAddress") && nameExternalLink.Name["BusinessAddress"] != null)
                                                    {
                                                        // The same copy as for a person, but from
                                                        // BusinessAddress. When the key is missing or null,
                                                        // Id, Country and County stay unset.
                                                        MdlAddress valravikAssestHomeAddress = JsonConvert.DeserializeObject<MdlAddress>(nameExternalLink.Name["BusinessAddress"].ToString());
                                                        if (valravikAssestHomeAddress != null)
                                                        {
                                                            primaryAddress.Id = valravikAssestHomeAddress.Id;
                                                            primaryAddress.Country = valravikAssestHomeAddress.Country;
                                                            primaryAddress.County = valravikAssestHomeAddress.County;
                                                        }
                                                    }
                                                }
                                                // AddressType follows the person or organization
                                                // choice, matching the stored address the Id was
                                                // taken from.
                                                string ADDRESS_TYPE = IsPerson ? "Home" : "Business";
                                                primaryAddress.AddressType = ADDRESS_TYPE;
                                                primaryAddress.Default = true;

                                                XmlNode VendorAddress = vendorObj.SelectSingleNode("./VendorAddress");
                                                // Addr2 and CompanyName are read up front because
                                                // the person branch compares them to decide which
                                                // address lines hold the street.
                                                string QBVendorAdd2 = string.Empty, VendorCompany = string.Empty ;
                                                if (vendorObj.SelectSingleNode("./VendorAddress/Addr2") != null)
                                                {
                                                    QBVendorAdd2 = vendorObj.SelectSingleNode("./VendorAddress/Addr2").InnerText;
                                                }
                                                if (vendorObj.SelectSingleNode("./CompanyName") != null)
                                                {
                                                    VendorCompany = vendorObj.SelectSingleNode("./CompanyName").InnerText;
                                                }

                                                if (IsPerson)
                                                {
                                                    //Update Salutation Prefix to Primary Address
                                                    if (vendorObj.SelectSingleNode("./Salutation") != null)
                                                    {
                                                        string Salutation = vendorObj.SelectSingleNode("./Salutation").InnerText;

                                                        if (SelteTia.Common.NeedleNamePrefixes != null )
                                                        {
                                                            // The salutation must equal a prefix Title exactly,
                                                            // including letter case; with no match, PrefixId is
                                                            // left unset.
                                                            string nameprefixId = SelteTia.Common.NeedleNamePrefixes.Where(st => st.Title == Salutation).Select(st => st.Id).FirstOrDefault();
                                                            if (!string.IsNullOrEmpty(nameprefixId))
                                                            {
                                                                nameUpdated.Name.PrefixId = nameprefixId;
                                                            }
                                                        }
                                                    }
                                                    if (vendorObj.SelectSingleNode("./FirstName") != null)
                                                    {
                                                        nameUpdated.Name.FirstName = vendorObj.SelectSingleNode("./FirstName").InnerText;
                                                    }
                                                    if (vendorObj.SelectSingleNode("./MiddleName") != null)
                                                    {
                                                        nameUpdated.Name.MiddleName = vendorObj.SelectSingleNode("./MiddleName").InnerText;
                                                    }
                                                    if (vendorObj.SelectSingleNode("./LastName") != null)
                                                    {
                                                        nameUpdated.Name.LastName = vendorObj.SelectSingleNode("./LastName").InnerText;
                                                    }

                                                    if (VendorAddress != null)
                                                    {
                                                        // For a person, when Addr2 holds the same text as
                                                        // CompanyName, the street is read one line lower.
                                                        // For example, Addr2 "Acme Ltd", Addr3 "1 Main St"
                                                        // and Addr4 "Suite 4" give Company "Acme Ltd",
                                                        // Address1 "1 Main St" and Address2 "Suite 4". Addr1
                                                        // is not read in any branch.
                                                        if (vendorObj.SelectSingleNode("./CompanyName") != null && !string.IsNullOrEmpty(QBVendorAdd2) && object.Equals(VendorCompany, QBVendorAdd2))
                                                        {
                                                            primaryAddress.Company = vendorObj.SelectSingleNode("./CompanyName").InnerText;

                                                            if (vendorObj.SelectSingleNode("./VendorAddress/Addr3") != null)
                                                            {
                                                                primaryAddress.Address1 = vendorObj.SelectSingleNode("./VendorAddress/Addr3").InnerText;
                                                            }
                                                            if (vendorObj.SelectSingleNode("./VendorAddress/Addr4") != null)
                                                            {
                                                                primaryAddress.Address2 = vendorObj.SelectSingleNode("./VendorAddress/Addr4").InnerText;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Otherwise Addr2 and Addr3 become Address1 and
                                                            // Address2, and no Company is set on the address.
                                                            if (vendorObj.SelectSingleNode("./VendorAddress/Addr2") != null)
                                                            {
                                                                primaryAddress.Address1 = vendorObj.SelectSingleNode("./VendorAddress/Addr2").InnerText;
                                                            }
                                                            if (vendorObj.SelectSingleNode("./VendorAddress/Addr3") != null)
                                                            {
                                                                primaryAddress.Address2 = vendorObj.SelectSingleNode("./VendorAddress/Addr3").InnerText;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // An organization's company name is stored in
                                                    // LastName; FirstName, MiddleName and PrefixId are
                                                    // not set for it.
                                                    if (vendorObj.SelectSingleNode("./CompanyName") != null)
                                                    {
                                                        nameUpdated.Name.LastName = vendorObj.SelectSingleNode("./CompanyName").InnerText;
                                                    }

                                                    if (VendorAddress != null)
                                                    {
                                                        // For an organization, a Contact value goes into the
                                                        // address's Company field and the street comes from
                                                        // Addr3 and Addr4. Unlike the person case, Addr2 is
                                                        // not compared with anything here.
                                                        if (vendorObj.SelectSingleNode("./Contact") != null)
                                                        {
                                                            primaryAddress.Company = vendorObj.SelectSingleNode("./Contact").InnerText;

                                                            if (vendorObj.SelectSingleNode("./VendorAddress/Addr3") != null)
                                                            {
                                                                primaryAddress.Address1 = vendorObj.SelectSingleNode("./VendorAddress/Addr3").InnerText;
                                                            }
                                                            if (vendorObj.SelectSingleNode("./VendorAddress/Addr4") != null)
                                                            {
                                                                primaryAddress.Address2 = vendorObj.SelectSingleNode("./VendorAddress/Addr4").InnerText;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            //Address1 and Address2 maps to Addr2 and Addr3 for Organization
                                                            if (vendorObj.SelectSingleNode("./VendorAddress/Addr2") != null)
                                                            {
                                                                primaryAddress.Address1 = vendorObj.SelectSingleNode("./VendorAddress/Addr2").InnerText;
                                                            }
                                                            if (vendorObj.SelectSingleNode("./VendorAddress/Addr3") != null)
                                                            {
                                                                primaryAddress.Address2 = vendorObj.SelectSingleNode("./VendorAddress/Addr3").InnerText;
                                                            }
                                                        }
                                                    }

                                                }

                                                //Update address to Primary Address
                                                if (vendorObj.SelectSingleNode("./VendorAddress/City") != null)
                                                {
                                                    // City, State and PostalCode are copied for both
                                                    // persons and organizations, whichever address lines
                                                    // were chosen above.
                                                    primaryAddress.City = vendorObj.SelectSingleNode("./VendorAddress/City").InnerText;
                                                }
                                                if (vendorObj.SelectSingleNode("./VendorAddress/State") != null)
                                                {
                                                    primaryAddress.State = vendorObj.SelectSingleNode("./VendorAddress/State").InnerText;
                                                }
                                                if (vendorObj.SelectSingleNode("./VendorAddress/PostalCode") != null)
                                                {
                                                    primaryAddress.Zipcode = vendorObj.SelectSingleNode("./VendorAddress/PostalCode").InnerText;
                                                }

                                                // The address is attached only if Address1 ended up
                                                // non-empty; a vendor with just a city or zip sends
                                                // no address at all, and the copied Id, Country and
                                                // County are dropped with it.
                                                if (!string.IsNullOrEmpty(primaryAddress.Address1))
                                                {
                                                    nameUpdated.Name.Addresses = new List<MdlAddress>();
                                                    nameUpdated.Name.Addresses.Add(primaryAddress);
                                                }

                                                //Set Phones Numbers
                                                nameUpdated.Name.Phones = new List<MdlPhone>();
                                                // Phone is titled Home for a person and Business for
                                                // an organization, and AltPhone the reverse. Each
                                                // number is stripped of parentheses, hyphens and
                                                // spaces, so "(555) 123-4567" is sent as
                                                // "5551234567"; other characters are kept. Every
                                                // phone gets SortOrder 0.
                                                string strphoneType = IsPerson ? "Home" : "Business";
                                                if (vendorObj.SelectSingleNode("./Phone") != null)
                                                {
                                                    MdlPhone valravikPhone = new MdlPhone() { Number = vendorObj.SelectSingleNode("./Phone").InnerText.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", ""), SortOrder = 0, Title = strphoneType };
                                                    nameUpdated.Name.Phones.Add(valravikPhone);
                                                }
                                                strphoneType = IsPerson ? "Business" : "Home";
                                                if (vendorObj.SelectSingleNode("./AltPhone") != null)
                                                {
                                                    MdlPhone valravikPhone = new MdlPhone() { Number = vendorObj.SelectSingleNode("./AltPhone").InnerText.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", ""), SortOrder = 0, Title = strphoneType };
                                                    nameUpdated.Name.Phones.Add(valravikPhone);
                                                }

                                                //Get Mobile number from AdditionalContactRef
                                                strphoneType = "Mobile";
                                                // Only AdditionalContactRef entries whose
                                                // ContactName is exactly "Mobile" become phones.
                                                // Each such entry adds its own Mobile phone, so
                                                // several Mobile entries give several phones.
                                                XmlNodeList additionalContactRefLi = vendorObj.SelectNodes("./AdditionalContactRef");
                                                for (int j = 0; j < additionalContactRefLi.Count; j++)
                                                {
                                                    XmlNode additionalContactRefObj = additionalContactRefLi.Item(j);
                                                    if (additionalContactRefObj.Name == "AdditionalContactRef")
                                                    {
                                                        string contactName = additionalContactRefObj.SelectSingleNode("./ContactName").InnerText;
                                                        string contactValue = additionalContactRefObj.SelectSingleNode("./ContactValue").InnerText;
                                                        if (contactName == "Mobile")
                                                        {
                                                            MdlPhone valravikPhone = new MdlPhone() { Number = contactValue.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", ""), SortOrder = 0, Title = strphoneType };
                                                            nameUpdated.Name.Phones.Add(valravikPhone);
                                                        }
                                                    }
                                                }


                                                //Get Fax number
                                                strphoneType = "Fax";
                                                // Fax is added last, so the list order is Phone,
                                                // AltPhone, mobiles, then Fax, for whichever of
                                                // these exist.
                                                if (vendorObj.SelectSingleNode("./Fax") != null)
                                                {
                                                    MdlPhone valravikPhone = new MdlPhone() { Number = vendorObj.SelectSingleNode("./Fax").InnerText.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", ""), SortOrder = 0, Title = strphoneType };
                                                    nameUpdated.Name.Phones.Add(valravikPhone);
                                                }

                                                //Set Email account
                                                nameUpdated.Name.OnlineAccounts = new List<MdlEmail>();
                                                // The email gets SortOrder 1 and is typed Business
                                                // for an organization and Personal for a person. The
                                                // Phones and OnlineAccounts lists are always
                                                // created, so a vendor with none of these sends them
                                                // empty.
                                                if (vendorObj.SelectSingleNode("./Email") != null)
                                                {
                                                    MdlEmail valravikEmail = new MdlEmail() { Account = vendorObj.SelectSingleNode("./Email").InnerText, SortOrder = 1, Type = IsPerson == false ? OnlineAccountType.Business : OnlineAccountType.Personal, Category = "Email" };
                                                    nameUpdated.Name.OnlineAccounts.Add(valravikEmail);
                                                }


                                                nameUpdated.Name.IsPerson = IsPerson;
                                                // The update targets the external name the link
                                                // points to, and is sent together with the vendor's
                                                // ListID and the configured company name.
                                                nameUpdated.Name.Id = nameExternalLink.LinkedEntityId;

                                                valravikApiNameTransaction.UpdateName(nameUpdated, qbVendorId, SelteTia.Common.Settings.QBCompanyName);
                                            }
                                            else
                                            {
                                                // An inactive vendor has its link removed by the
                                                // link's own Id, and its external name is not
                                                // updated.
                                                valravikApiNameTransaction.UnlinkName(nameExternalLink.Id);
                                            }
                                        }

                                    }
                                }
                            }
                        }

                        // Set after every page with a non-negative status, even when no vendor on
                        // that page was updated or unlinked.
                        res = 1;
                    }
                }

            } while (Convert.ToInt32(strIterRemainCount) > 0);

            return res;
        }

        /// <summary>
        /// Returns a new element whose text is tagVal, escaped as needed by InnerText. It is
        /// created by doc but not appended, so the caller must attach it.
        /// </summary>
        private XmlElement MakeSimpleElem(XmlDocument doc, string tagName, string tagVal)
        {
            XmlElement element = doc.CreateElement(tagName);
            element.InnerText = tagVal;
            return element;
        }
    }
}
