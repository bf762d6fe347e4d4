/*
 * Keeps one process-wide QuickBooks connection in static state: a lazily created
 * RequestProcessor2, a connected flag and the session ticket. StartQBSession has to run before
 * ProcessRequest or GetCompanyName, because ProcessRequest reads m_ReqProcess and m_ticket
 * directly and never creates them. EndQBSession ends the session and drops the processor. The COM
 * failure paths also close the connection and null the processor, so a later start opens it again.
 * GetCompanyName builds a CompanyQueryRq qbXML document, sends it through ProcessRequest, logs the
 * returned status and reads CompanyName.
 */
using System;
using Interop.QBFC15;
using Interop.QBXMLRP2;

namespace SelteTia.QuickBooks
{
    public static class QBConnection
    {
        ////Store the ticket after successfull connection to the company file
        private static string m_ticket;
        /// <summary>
        /// A non-null value makes StartQBSession skip BeginSession, so a ticket set from outside is
        /// used as the session.
        /// </summary>
        public static string Ticket
        {
            get { return m_ticket; }
            set { m_ticket = value; }
        }
        public static string MAX_RETURNED = "500"; 

        private static RequestProcessor2 m_ReqProcess;
        /// <summary>
        /// The getter creates a processor on first use, or after the field has been set to null.
        /// </summary>
        public static RequestProcessor2 ReqProcess
        {
            get
            {
                if (m_ReqProcess == null)
                    m_ReqProcess = new RequestProcessor2();
                return m_ReqProcess;
            }
            set { m_ReqProcess = value; }
        }

        /// <summary>
        /// Set true only after OpenConnection succeeds, and reset whenever the processor is closed
        /// and dropped.
        /// </summary>
        private static bool connected = false;

        /// <summary>
        /// This functions will start the QuickBooks session and QB connection
        /// If both session and connection opened will skip
        /// </summary>
        /// <param name="strFile">Quickbook company file location</param>
        public static void StartQBSession(string strFile)
        {
            try
            {
                // Repeated calls open the connection once; later calls only go on to the ticket
                // check.
                if (!connected)
                {
                    ReqProcess.OpenConnection(string.Empty, Common.ApplicationName);
                    connected = true;
                }
                // An existing ticket means a session is already open, so a different strFile on a
                // later call is ignored until EndQBSession clears it.
                if (Ticket == null)
                {
                    // m_ReqProcess is non-null here because the ReqProcess getter above created
                    // it.
                    Ticket = m_ReqProcess.BeginSession(strFile, Interop.QBXMLRP2.QBFileMode.qbFileOpenDoNotCare);
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {

                // Dropping the processor and the flag means the next StartQBSession opens a fresh
                // connection.
                if (m_ReqProcess != null)
                {
                    m_ReqProcess.CloseConnection();
                    connected = false;
                    m_ReqProcess = null;
                }

                //This is an error the user has closed QuickBooks
                if (ex.ErrorCode == -2147220472)
                {
                    throw new ApplicationException("You must have QuickBooks running with the company"
                                                       + System.Environment.NewLine + "file open to use this application.", ex);
                }

                // This error code is turned into the friendly message only when no file path was
                // given; with a path it is rethrown as is.
                if (string.IsNullOrEmpty(strFile) && ex.ErrorCode == -2147220457)
                {
                    throw new ApplicationException("You must have QuickBooks running with the company"
                                                       + System.Environment.NewLine + "file open to use this application.", ex);
                }

                // Any other COM error reaches the caller after the cleanup above.
                throw ex;
            }
        }


        /// <summary>
        /// This function will end the QuickBooks session and QB connection
        /// </summary>
        public static void EndQBSession()
        {
            try
            {
                // The session is ended before the connection is closed, and the ticket is cleared
                // so the next start begins a new session.
                if (m_ticket != null)
                { m_ReqProcess.EndSession(m_ticket); m_ticket = null; }
                if (m_ReqProcess != null)
                { m_ReqProcess.CloseConnection(); connected = false; m_ReqProcess = null; }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // If ending the session fails, the connection is still closed and dropped, and
                // m_ticket is cleared, so a later StartQBSession begins a new session.
                m_ticket = null;
                if (m_ReqProcess != null)
                {
                    m_ReqProcess.CloseConnection();
                    connected = false;
                    m_ReqProcess = null;
                }
                throw ex;
            }
        }
        /// <summary>
        /// Process the qbxml request, request formated as XML 
        /// request can be any valid qbxml request.
        /// </summary>
        /// <param name="Request">the qbxml request</param>
        public static string ProcessRequest(string Request)
        {
            try
            {
                // Returns the raw qbXML response text for the current session ticket.
                return m_ReqProcess.ProcessRequest(m_ticket, Request);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                throw ex;
            }        
        }



        /// <summary>
        /// Returns the Current file name
        /// </summary>
        public static string GetCurrentFileName()
        {
            string qbFile = "";
            // With no connection or no ticket the COM call is skipped and an empty string is
            // returned.
            if (connected && m_ticket != null)
            qbFile = m_ReqProcess.GetCurrentCompanyFileName(m_ticket);
            return qbFile;           
        }

        /// <summary>
        /// Returns the Current Company name
        /// </summary>
        public static string GetCompanyName()
        {
            string compname = "";
            // Every exception here is logged and swallowed, so a caller sees an empty string for
            // both failure and no data.
            try
            {
                System.Xml.XmlDocument CompanyQueryRq = new System.Xml.XmlDocument();
                CompanyQueryRq.AppendChild(CompanyQueryRq.CreateXmlDeclaration("1.0", Common.XMLEncoding, null));
                CompanyQueryRq.AppendChild(CompanyQueryRq.CreateProcessingInstruction("qbxml", "version=\"" + Common.QuickBookVersion + "\""));

                System.Xml.XmlElement qbXML = CompanyQueryRq.CreateElement("QBXML");
                CompanyQueryRq.AppendChild(qbXML);
                System.Xml.XmlElement qbXMLMsgsRq = CompanyQueryRq.CreateElement("QBXMLMsgsRq");
                qbXML.AppendChild(qbXMLMsgsRq);
                // stopOnError makes QuickBooks stop at the first failing request in the message
                // set.
                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

                // An empty CompanyQueryRq asks for the company record with no filters.
                System.Xml.XmlElement CompanyQueryRq1 = CompanyQueryRq.CreateElement("CompanyQueryRq");
                qbXMLMsgsRq.AppendChild(CompanyQueryRq1);

                string strResponse = ProcessRequest(CompanyQueryRq.OuterXml);

                System.Xml.XmlDocument Response = new System.Xml.XmlDocument();
                Response.LoadXml(strResponse);

                // Exactly one CompanyQueryRs is expected; zero or several leave the result empty.
                System.Xml.XmlNodeList nodes = Response.GetElementsByTagName("CompanyQueryRs");

                if (nodes.Count == 1)
                {
                    System.Xml.XmlNode node = (System.Xml.XmlNode)nodes.Item(0);
                    System.Xml.XmlAttributeCollection attList = node.Attributes;
                    // A missing status attribute makes Value throw, which the catch below logs.
                    string statusCode = attList.GetNamedItem("statusCode").Value;
                    string statusSeverity = attList.GetNamedItem("statusSeverity").Value;
                    string statusMessage = attList.GetNamedItem("statusMessage").Value;

                    Common.ApplicationLog(node.Name + " - " + statusCode, statusMessage, statusSeverity);
                    // Only status 0 is read as success; a non-numeric code throws FormatException
                    // and is logged.
                    if (Convert.ToInt32(statusCode) == 0)
                    {
                        // The leading // makes this search the whole response document, not only
                        // this node's children.
                        System.Xml.XmlNodeList nodesRs = node.SelectNodes("//CompanyRet");
                        // If several CompanyRet elements carry a CompanyName, the last one wins;
                        // with two, the second name is returned.
                        for (int j = 0; j < nodesRs.Count; j++)
                        {
                            System.Xml.XmlNode posNode = nodesRs.Item(j);
                            if ((posNode != null) && posNode.SelectSingleNode("./CompanyName") != null)
                            {
                                compname = posNode.SelectSingleNode("./CompanyName").InnerText;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ApplicationLog(ex.Message, ex.StackTrace, "System Error");
            }
            return compname;           
        }




        /// <summary>
        /// Builds a text-only element owned by doc but not attached to it, so the caller has to
        /// append it.
        /// </summary>
        private static System.Xml.XmlElement MakeSimpleElem(System.Xml.XmlDocument doc, string tagName, string tagVal)
        {
            System.Xml.XmlElement elem = doc.CreateElement(tagName);
            elem.InnerText = tagVal;
            return elem; ;
        }




        

    }
}
