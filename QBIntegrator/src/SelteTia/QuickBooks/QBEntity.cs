using System;
using System.ComponentModel;
using System.Xml;

namespace SelteTia.QuickBooks
{
    /// <summary>
    /// Looks up host customer or vendor records by full name.
    /// </summary>
    public class QBEntity
    {
        /// <summary>
        /// Get the QuickBooks List Id, Name and Full Name for a business party record
        /// </summary>
        /// <param name="party">Business party object</param>
        /// <param name="QBType">Type of entity in QuickBooks e.g. Customer, Vendor</param>
        /// <param name="caseNumber">caseNumber to search by for customers</param>
        /// <param name="bgWorker">Helper variable to print status messages to the UI</param>
        /// <param name="index">Record number</param>
        /// <returns>QuickBooks Entity object with Name.  Returns null when not found</returns>
        public MdlQBEntity GetQBNameId(Needles.MdlTransactionNames party, string QBType, string caseNumber, BackgroundWorker bgWorker, int index)
        {
            MdlQBEntity mdlQBEntity = null;
            try
            {
                string SearchQuery = party.FullName;
                if (QBType == "Customer")
                {
                    if (party.IsPerson)
                        SearchQuery = String.IsNullOrEmpty(caseNumber) ? party.FullName : party.FullName + ":" + caseNumber;
                    else
                        SearchQuery = String.IsNullOrEmpty(caseNumber) ? party.LastName : party.FullName + ":" + caseNumber;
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

                XmlElement EntityQueryRq = rDoc.CreateElement("EntityQueryRq");
                qbXMLMsgsRq.AppendChild(EntityQueryRq);

                // Add record filters
                EntityQueryRq.AppendChild(MakeSimpleElem(rDoc, "FullName", SearchQuery));

                // Process the request, get the response
                string responseStr = QBConnection.ProcessRequest(rDoc.OuterXml);

                // Load the XML
                XmlDocument rsDoc = new XmlDocument();
                rsDoc.LoadXml(responseStr);

                // Get Response Nodes
                XmlNodeList responseList = rsDoc.GetElementsByTagName("EntityQueryRs");
                if (responseList.Count == 1)
                {
                    XmlNode rsNode = responseList.Item(0);
                    XmlAttributeCollection xmlAttcol = rsNode.Attributes;
                    string statusCode = xmlAttcol.GetNamedItem("statusCode").Value;
                    string statusSeverity = xmlAttcol.GetNamedItem("statusSeverity").Value;
                    string statusMessage = xmlAttcol.GetNamedItem("statusMessage").Value;

                    Common.ApplicationLog(rsNode.Name + " - " + statusCode, statusMessage, statusSeverity);

                    // Status 0 - Success
                    if (Convert.ToInt32(statusCode) == 0)
                    {
                        // Any QBType other than "Customer" or "Vendor" sends the query but returns
                        // null. If several records match, the last one is returned.
                        if (QBType == "Customer")
                        {
                            // Get Customer Response
                            XmlNodeList customerRecords = rsNode.SelectNodes("//CustomerRet");
                            for (int i = 0; i < customerRecords.Count; i++) // for each Customer response
                            {
                                mdlQBEntity = new MdlQBEntity();
                                // Within a Customer Element get record fields
                                XmlNode instanceItem = customerRecords.Item(i);
                                mdlQBEntity.EntityType = "Customer";
                                mdlQBEntity.ListID = instanceItem.SelectSingleNode("./ListID").InnerText;
                                mdlQBEntity.EditSequence = instanceItem.SelectSingleNode("./EditSequence").InnerText;
                                mdlQBEntity.Name = instanceItem.SelectSingleNode("./Name").InnerText;
                                mdlQBEntity.FullName = instanceItem.SelectSingleNode("./FullName").InnerText;
                            } // for each Customer response
                        }
                        if (QBType == "Vendor")
                        {
                            // Get Vendor Response
                            XmlNodeList VendorRecords = rsNode.SelectNodes("//VendorRet");
                            for (int i = 0; i < VendorRecords.Count; i++) // for each Vendor response
                            {
                                mdlQBEntity = new MdlQBEntity();
                                // Within a Vendor Element get record fields
                                XmlNode instanceItem = VendorRecords.Item(i);
                                mdlQBEntity.EntityType = "Vendor";
                                mdlQBEntity.ListID = instanceItem.SelectSingleNode("./ListID").InnerText;
                                mdlQBEntity.EditSequence = instanceItem.SelectSingleNode("./EditSequence").InnerText;
                                // Vendor records do not have FullName filled in, so callers get
                                // only ListID, EditSequence and Name.
                                mdlQBEntity.Name = instanceItem.SelectSingleNode("./Name").InnerText;
                            } // for each Vendor response
                        }
                    } // Status 0 - Success
                }
            }
            catch (Exception Ex)
            {
                // Rethrowing with "throw Ex" resets the stack trace to this line.
                throw Ex;
            }
            return mdlQBEntity;
        }

        /// <summary>
        /// Create an element with the given tag name and text.
        /// </summary>
        private XmlElement MakeSimpleElem(XmlDocument doc, string tagName, string tagVal)
        {
            {
                XmlElement elem = doc.CreateElement(tagName);
                elem.InnerText = tagVal;
                return elem;
            }
        }
    }
}
