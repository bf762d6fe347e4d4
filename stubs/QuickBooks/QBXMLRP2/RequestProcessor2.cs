// Stand-in for the QuickBooks QBFC15/QBXMLRP2 interop: the qbXML request processor over the in-memory company.
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using Interop.QBFC15;

namespace Interop.QBXMLRP2
{
    /// <summary>
    /// Takes qbXML request text and answers qbXML response text from the same company (QBCompanyFile)
    /// that the QBFC session manager uses.
    /// </summary>
    public class RequestProcessor2
    {
        private const int CompanyFileNotOpen = -2147220472;
        private const int BadRequest = -2147220480;

        private bool _connected;
        private string _ticket;
        private string _file;

        /// <summary>
        /// Ignores both arguments and only sets a flag, where the real processor connects to
        /// QuickBooks under that app id and name.
        /// </summary>
        public void OpenConnection(string appID, string appName) => _connected = true;

        public string BeginSession(string qbFileName, QBFileMode reqFileMode)
        {
            if (!_connected) throw new COMException("A connection must be opened before a session begins.", CompanyFileNotOpen);
            // Ignores reqFileMode, which the real processor uses as the file's open mode.
            QBCompanyFile.Open(qbFileName);
            _file = string.IsNullOrEmpty(qbFileName) ? QBCompanyFile.FileName : qbFileName;
            return _ticket = "{" + Guid.NewGuid() + "}";
        }

        public string ProcessRequest(string ticket, string inputRequest)
        {
            CheckTicket(ticket);
            XElement msgsRq;
            try { msgsRq = XDocument.Parse(inputRequest).Root?.Element("QBXMLMsgsRq"); }
            catch (XmlException ex) { throw new COMException("The request is not well-formed qbXML: " + ex.Message, BadRequest); }
            if (msgsRq == null) throw new COMException("The request has no QBXML/QBXMLMsgsRq element.", BadRequest);
            return "<?xml version=\"1.0\" ?>" + Environment.NewLine + new XElement("QBXML", QBCompanyFile.Process(msgsRq));
        }

        public string GetCurrentCompanyFileName(string ticket)
        {
            CheckTicket(ticket);
            return _file;
        }

        public void EndSession(string ticket)
        {
            CheckTicket(ticket);
            _ticket = null;
        }

        public void CloseConnection()
        {
            _ticket = null;
            _connected = false;
        }

        private void CheckTicket(string ticket)
        {
            if (!_connected || _ticket == null || ticket != _ticket)
                throw new COMException("There is no open session for this ticket.", CompanyFileNotOpen);
        }
    }
}
