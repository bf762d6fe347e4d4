// Stand-in for the QuickBooks QBFC15/QBXMLRP2 interop: the QBFC session manager over the in-memory company.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Interop.QBFC15
{
    /// <summary>
    /// Session with the in-memory company (QBCompanyFile). Each request of a message set becomes the
    /// qbXML element it stands for, and DoRequests answers from the company state.
    /// </summary>
    public class QBSessionManagerClass : IQBSessionManager
    {
        /// <summary>The HRESULT the program maps to "QuickBooks must be running with the company file open".</summary>
        internal const int CompanyFileNotOpen = -2147220472;

        private bool _connected;
        private bool _inSession;

        /// <summary>
        /// appID and appName are ignored and this call never fails, whereas the real OpenConnection
        /// connects to QuickBooks and throws a COMException when it cannot.
        /// </summary>
        public void OpenConnection(string appID, string appName) => _connected = true;

        /// <summary>
        /// openMode is ignored here, while the real BeginSession uses it to ask for single-user or
        /// multi-user access to the company file.
        /// </summary>
        public void BeginSession(string qbFile, ENOpenMode openMode)
        {
            if (!_connected) throw new COMException("A connection must be opened before a session begins.", CompanyFileNotOpen);
            QBCompanyFile.Open(qbFile);
            _inSession = true;
        }

        public void EndSession() => _inSession = false;

        public void CloseConnection() { _inSession = false; _connected = false; }

        /// <summary>
        /// country and the qbXML version are ignored, so every message set is the same bare
        /// QBXMLMsgsRq, whereas the real call builds a request for that country and version.
        /// </summary>
        public IMsgSetRequest CreateMsgSetRequest(string country, short qbXMLMajorVersion, short qbXMLMinorVersion) => new QBMsgSetRequest();

        public IMsgSetResponse DoRequests(IMsgSetRequest request)
        {
            if (!_inSession) throw new COMException("There is no open session with the company file.", CompanyFileNotOpen);
            var rq = (QBMsgSetRequest)request;
            var msgs = new XElement(rq.Msgs);
            msgs.SetAttributeValue("onError", rq.OnError == ENRqOnError.roeContinue ? "continueOnError" : "stopOnError");
            // Query options that qbXML carries as attributes
            foreach (var r in msgs.Elements())
                foreach (var name in new[] { "iterator", "iteratorID", "metaData" })
                    foreach (var e in r.Elements(name).ToList()) { r.SetAttributeValue(name, e.Value); e.Remove(); }
            return new QBMsgSetResponse(QBCompanyFile.Process(msgs).Elements().Select(e => new QBResponse(e)).ToList());
        }

        public void GetVersion(out short majorVersion, out short minorVersion, out ENReleaseLevel releaseLevel, out short releaseNumber)
        {
            majorVersion = 15; minorVersion = 0; releaseLevel = ENReleaseLevel.rlRelease; releaseNumber = 1;
        }
    }

    internal class QBMsgSetRequest : IMsgSetRequest, IAttributes
    {
        internal readonly XElement Msgs = new XElement("QBXMLMsgsRq");

        public IAttributes Attributes => this;
        public ENRqOnError OnError { get; set; }

        private QBNode Query(string type) => Rq(type + "QueryRq");

        private QBNode Rq(string name)
        {
            var rq = new XElement(name, new XAttribute("requestID", Msgs.Elements().Count() + 1));
            Msgs.Add(rq);
            return new QBNode(rq, null, true);
        }

        private QBNode AddMod(string type, string kind)
        {
            var inner = new XElement(type + kind);
            Rq(type + kind + "Rq").X.Add(inner);
            return new QBNode(inner, null, true);
        }

        public IAccountAdd AppendAccountAddRq() => AddMod("Account", "Add");
        public IAccountMod AppendAccountModRq() => AddMod("Account", "Mod");
        public IAccountQuery AppendAccountQueryRq() => Query("Account");
        public IBillQuery AppendBillQueryRq() => Query("Bill");
        public ICheckAdd AppendCheckAddRq() => AddMod("Check", "Add");
        public ICheckMod AppendCheckModRq() => AddMod("Check", "Mod");
        public ICheckQuery AppendCheckQueryRq() => Query("Check");
        public ICompanyQuery AppendCompanyQueryRq() => Query("Company");
        public ICustomerAdd AppendCustomerAddRq() => AddMod("Customer", "Add");
        public ICustomerMod AppendCustomerModRq() => AddMod("Customer", "Mod");
        public ICustomerQuery AppendCustomerQueryRq() => Query("Customer");
        public IDepositAdd AppendDepositAddRq() => AddMod("Deposit", "Add");
        public IDepositMod AppendDepositModRq() => AddMod("Deposit", "Mod");
        public IDepositQuery AppendDepositQueryRq() => Query("Deposit");
        public IEntityQuery AppendEntityQueryRq() => Query("Entity");
        public IJobTypeAdd AppendJobTypeAddRq() => AddMod("JobType", "Add");
        public IJobTypeQuery AppendJobTypeQueryRq() => Query("JobType");
        public ITxnDeletedQuery AppendTxnDeletedQueryRq() => Query("TxnDeleted");
        public IVendorAdd AppendVendorAddRq() => AddMod("Vendor", "Add");
        public IVendorMod AppendVendorModRq() => AddMod("Vendor", "Mod");
        public IVendorQuery AppendVendorQueryRq() => Query("Vendor");
    }

    internal class QBMsgSetResponse : IMsgSetResponse, IResponseList
    {
        private readonly List<QBResponse> _responses;

        internal QBMsgSetResponse(List<QBResponse> responses) { _responses = responses; }

        public IResponseList ResponseList => this;
        public int Count => _responses.Count;
        public IResponse GetAt(int index) => _responses[index];
    }

    /// <summary>One XxxRs element: status, iterator and the record (Add, Mod, company) or record list (queries).</summary>
    internal class QBResponse : IResponse, IQBENResponseTypeType
    {
        // Response kinds whose names the program knows by the record list they carry
        private static readonly Dictionary<string, ENResponseType> Named = new Dictionary<string, ENResponseType>
        {
            ["BillQueryRs"] = ENResponseType.rtBillRetList,
            ["JobTypeAddRs"] = ENResponseType.rtJobTypeRet,
            ["JobTypeQueryRs"] = ENResponseType.rtJobTypeRetList,
            ["EntityQueryRs"] = ENResponseType.rtEntityQueryRs,
        };

        private readonly XElement _rs;

        internal QBResponse(XElement rs) { _rs = rs; }

        private string Attr(string name) => (string)_rs.Attribute(name);
        private string RsName => _rs.Name.LocalName;

        public int StatusCode => int.Parse(Attr("statusCode"));
        public string StatusMessage => Attr("statusMessage");
        public string iteratorID => Attr("iteratorID");
        public int iteratorRemainingCount => int.TryParse(Attr("iteratorRemainingCount"), out var n) ? n : 0;
        public IQBENResponseTypeType Type => this;

        public int GetValue() =>
            Named.TryGetValue(RsName, out var t) || Enum.TryParse("rt" + RsName, out t) ? (int)t : 0;

        public object Detail
        {
            get
            {
                if (StatusCode != 0 || !_rs.HasElements) return null;
                var node = new QBNode(_rs, null, false);
                if (RsName.EndsWith("AddRs") || RsName.EndsWith("ModRs") || RsName == "CompanyQueryRs")
                    return new QBNode(_rs.Elements().First(), node, false);
                return new QBNodeList(node, null);
            }
        }
    }
}
