// Stand-in for the QuickBooks QBFC15/QBXMLRP2 interop: the in-memory company that answers qbXML requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Interop.QBFC15
{
    /// <summary>
    /// The company file: records kept as qbXML Ret elements (AccountRet, CustomerRet, CheckRet ...),
    /// loaded once per process from company.xml beside this assembly. Both the QBFC session manager and
    /// RequestProcessor2 run their requests here, so each sees the changes the other makes.
    /// </summary>
    public static class QBCompanyFile
    {
        private static readonly object Gate = new object();
        private static readonly string[] ListTypes = { "Account", "Customer", "Vendor", "JobType", "PaymentMethod" };
        private static readonly string[] TxnTypes = { "Check", "Deposit", "Bill" };
        private static readonly string[] BoolFields = { "IsActive", "IsToBePrinted", "IsPaid" };
        private static readonly Dictionary<string, List<XElement>> Iterators = new Dictionary<string, List<XElement>>();
        private static XElement _data;
        private static int _seq = 0x10000;

        /// <summary>The data file the company was loaded from.</summary>
        internal static string FileName { get; private set; }

        /// <summary>Reloads the company from its data file (company.xml beside this assembly unless a path is given).</summary>
        public static void Reset(string path = null)
        {
            lock (Gate)
            {
                FileName = path ?? Path.Combine(Path.GetDirectoryName(new Uri(typeof(QBCompanyFile).Assembly.CodeBase).LocalPath), "company.xml");
                _data = XElement.Load(FileName);
                foreach (var rec in ListTypes.SelectMany(t => _data.Elements(t + "Ret")).Where(r => r.Element("FullName") == null))
                    rec.Add(new XElement("FullName", (string)rec.Element("Name")));
                Iterators.Clear();
            }
        }

        internal static void Open(string qbFile)
        {
            // The qbFile argument is ignored: the company already loaded stays, and the first call
            // loads company.xml beside the assembly, whereas the real BeginSession opens the named
            // company file, or the one open in QuickBooks when the name is empty.
            lock (Gate) if (_data == null) Reset();
        }

        /// <summary>Runs the requests of a QBXMLMsgsRq element in order and answers a QBXMLMsgsRs element.</summary>
        internal static XElement Process(XElement msgsRq)
        {
            lock (Gate)
            {
                if (_data == null) Reset();
                var msgsRs = new XElement("QBXMLMsgsRs");
                bool stop = (string)msgsRq.Attribute("onError") != "continueOnError";
                foreach (var rq in msgsRq.Elements())
                {
                    var rs = Run(rq);
                    msgsRs.Add(rs);
                    if (stop && (int)rs.Attribute("statusCode") > 1) break;
                }
                return msgsRs;
            }
        }

        private sealed class QBError : Exception
        {
            internal readonly int Code;
            internal QBError(int code, string message) : base(message) { Code = code; }
        }

        private static bool IsList(string type) => ListTypes.Contains(type);
        private static bool IsTxn(string type) => TxnTypes.Contains(type);
        private static string IdName(string type) => IsList(type) || type == "Entity" ? "ListID" : "TxnID";
        private static bool Eq(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
        private static bool Blank(string s) => string.IsNullOrWhiteSpace(s);
        private static string Now => QBText.DateTime(DateTime.Now);
        private static string NewId() => $"{++_seq:X8}-{DateTimeOffset.UtcNow.ToUnixTimeSeconds()}";
        private static string NewEditSequence() => (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ++_seq).ToString();

        private static IEnumerable<XElement> Records(string type) =>
            type == "Entity" ? Records("Customer").Concat(Records("Vendor")) : _data.Elements(type + "Ret");

        // Customers and vendors share one list of names, as jobs share it with their customers.
        private static IEnumerable<XElement> NameSpace(string type) =>
            type == "Customer" || type == "Vendor" ? Records("Entity") : Records(type);

        private static XElement Run(XElement rq)
        {
            string n = rq.Name.LocalName;
            string kind = new[] { "Add", "Mod", "Query" }.FirstOrDefault(k => n.EndsWith(k + "Rq"));
            string type = kind == null ? n : n.Substring(0, n.Length - kind.Length - 2);
            var rs = new XElement(n.EndsWith("Rq") ? n.Substring(0, n.Length - 2) + "Rs" : n + "Rs");
            if (rq.Attribute("requestID") != null) rs.SetAttributeValue("requestID", (string)rq.Attribute("requestID"));
            try
            {
                // Only Add, Mod and Query requests run here, and BillAdd and BillMod are answered
                // with status 3250 too, while real QuickBooks also accepts bill adds and mods and
                // other request kinds such as deletes.
                if (kind == "Add" && (IsList(type) || IsTxn(type)) && type != "Bill") rs.Add(Add(type, rq.Element(type + "Add")));
                else if (kind == "Mod" && (IsList(type) || IsTxn(type)) && type != "Bill") rs.Add(Mod(type, rq.Element(type + "Mod")));
                else if (kind == "Query" && (IsList(type) || IsTxn(type) || type == "Company" || type == "Entity" || type == "TxnDeleted")) Query(type, rq, rs);
                else throw new QBError(3250, $"The request {n} is not supported by this company file.");
                if (rs.HasElements) Status(rs, 0, "Status OK");
                else Status(rs, 1, "A query request did not find a matching object in QuickBooks");
            }
            catch (QBError e) { rs.RemoveNodes(); Status(rs, e.Code, e.Message); }
            catch (FormatException e) { rs.RemoveNodes(); Status(rs, 3020, "There was an error when converting a value in the request: " + e.Message); }
            return rs;
        }

        private static void Status(XElement rs, int code, string message)
        {
            rs.SetAttributeValue("statusCode", code);
            // Severity here is only Info or Error, while QuickBooks also answers Warn for some
            // status codes.
            rs.SetAttributeValue("statusSeverity", code <= 1 ? "Info" : "Error");
            rs.SetAttributeValue("statusMessage", message);
        }

        private static XElement Add(string type, XElement add)
        {
            if (add == null) throw new QBError(3000, $"The {type}Add element is missing.");
            var rec = new XElement(type + "Ret", new XElement(IdName(type), NewId()),
                new XElement("TimeCreated", Now), new XElement("TimeModified", Now), new XElement("EditSequence", NewEditSequence()));
            foreach (var c in add.Elements())
                rec.Add(c.Name.LocalName.EndsWith("LineAdd") ? Line(c, null) : new XElement(c));
            Complete(type, rec);
            _data.Add(rec);
            return new XElement(rec);
        }

        /// <summary>A transaction line built from a LineAdd/LineMod element, over the old line when it is changed.</summary>
        private static XElement Line(XElement src, XElement old)
        {
            var name = src.Name.LocalName;
            var line = old != null ? new XElement(old) : new XElement(name.Substring(0, name.Length - 3) + "Ret", new XElement("TxnLineID", NewId()));
            foreach (var c in src.Elements().Where(e => e.Name != "TxnLineID"))
            {
                line.Elements(c.Name).Remove();
                line.Add(new XElement(c));
            }
            return line;
        }

        private static XElement Mod(string type, XElement mod)
        {
            string idName = IdName(type);
            string id = (string)mod?.Element(idName);
            var old = Records(type).FirstOrDefault(r => (string)r.Element(idName) == id);
            if (old == null) throw new QBError(3120, $"Object \"{id}\" specified in the request cannot be found.");
            string seq = (string)mod.Element("EditSequence");
            if (seq != (string)old.Element("EditSequence"))
                throw new QBError(3200, $"The provided edit sequence \"{seq}\" is out-of-date.");

            var rec = new XElement(old);
            var lineMods = mod.Elements().Where(e => e.Name.LocalName.EndsWith("LineMod")).ToList();
            foreach (var c in mod.Elements().Except(lineMods).Where(e => e.Name != idName && e.Name != "EditSequence"))
            {
                rec.Elements(c.Name).Remove();
                rec.Add(new XElement(c));
            }
            // Lines given in a Mod replace the old ones: a known TxnLineID changes that line, -1 or none adds one.
            foreach (var group in lineMods.GroupBy(e => e.Name.LocalName))
            {
                var oldLines = rec.Elements(group.Key.Substring(0, group.Key.Length - 3) + "Ret").ToList();
                var lines = group.Select(lm =>
                {
                    string lineId = (string)lm.Element("TxnLineID");
                    if (Blank(lineId) || lineId == "-1") return Line(lm, null);
                    var oldLine = oldLines.FirstOrDefault(l => (string)l.Element("TxnLineID") == lineId);
                    if (oldLine == null) throw new QBError(3120, $"Object \"{lineId}\" specified in the request cannot be found.");
                    return Line(lm, oldLine);
                }).ToList();
                oldLines.ForEach(l => l.Remove());
                rec.Add(lines);
            }
            rec.SetElementValue("TimeModified", Now);
            rec.SetElementValue("EditSequence", NewEditSequence());
            Complete(type, rec);
            old.ReplaceWith(rec);
            if (IsList(type)) Cascade(type, rec);
            return new XElement(rec);
        }

        /// <summary>Checks references and names, and derives FullName and totals.</summary>
        private static void Complete(string type, XElement rec)
        {
            foreach (var r in rec.Descendants().Where(e => e.Name.LocalName.EndsWith("Ref")).ToList())
                Resolve(type, r);
            foreach (var b in rec.Descendants().Where(e => BoolFields.Contains(e.Name.LocalName)))
                b.Value = QBText.ParseBool(b.Value) ? "true" : "false";
            if (IsList(type))
            {
                string name = (string)rec.Element("Name");
                if (Blank(name)) throw new QBError(3000, $"The {type} has no Name.");
                if (rec.Element("IsActive") == null) rec.Add(new XElement("IsActive", "true"));
                var parent = rec.Element("ParentRef");
                string fullName = parent != null ? (string)parent.Element("FullName") + ":" + name : name;
                rec.SetElementValue("FullName", fullName);
                string id = (string)rec.Element("ListID");
                if (NameSpace(type).Any(o => (string)o.Element("ListID") != id && Eq((string)o.Element("FullName"), fullName)))
                    throw new QBError(3100, $"The name \"{fullName}\" of the list element is already in use.");
            }
            else
            {
                if (rec.Element("TxnDate") == null) rec.Add(new XElement("TxnDate", QBText.Date(DateTime.Today)));
                string lineName = type == "Deposit" ? "DepositLineRet" : "ExpenseLineRet";
                // Only DepositLineRet or ExpenseLineRet amounts are summed, so item lines add
                // nothing to a check's Amount, whereas QuickBooks totals expense and item lines
                // alike.
                double total = rec.Elements(lineName).Sum(l => l.Element("Amount") == null ? 0 : QBText.ParseAmount((string)l.Element("Amount")));
                if (type != "Bill") rec.SetElementValue(type == "Deposit" ? "DepositTotal" : "Amount", QBText.Amount(total));
            }
        }

        /// <summary>Points a reference at its record by ListID (or FullName) and fills in both.</summary>
        private static void Resolve(string owner, XElement r)
        {
            string id = (string)r.Element("ListID"), fullName = (string)r.Element("FullName");
            if (Blank(id) && Blank(fullName)) { r.Remove(); return; }
            string[] types;
            switch (r.Name.LocalName)
            {
                case "AccountRef": case "DepositToAccountRef": types = new[] { "Account" }; break;
                case "CustomerRef": types = new[] { "Customer" }; break;
                case "VendorRef": types = new[] { "Vendor" }; break;
                case "PayeeEntityRef": case "EntityRef": types = new[] { "Customer", "Vendor" }; break;
                case "PaymentMethodRef": types = new[] { "PaymentMethod" }; break;
                case "ParentRef": types = new[] { owner }; break;
                default: return;
            }
            var hit = types.SelectMany(Records).FirstOrDefault(o => Blank(id) ? Eq((string)o.Element("FullName"), fullName) : (string)o.Element("ListID") == id);
            if (hit == null)
                throw new QBError(3140, $"There is an invalid reference to QuickBooks {r.Name.LocalName} \"{(Blank(id) ? fullName : id)}\" in the {owner}.");
            // A transaction may not name an inactive record.
            if (IsTxn(owner) && (string)hit.Element("IsActive") == "false")
                throw new QBError(3140, $"There is an invalid reference to QuickBooks {r.Name.LocalName} \"{(string)hit.Element("FullName")}\" in the {owner}: it is inactive.");
            r.RemoveNodes();
            r.Add(new XElement("ListID", (string)hit.Element("ListID")), new XElement("FullName", (string)hit.Element("FullName")));
        }

        /// <summary>Gives the sub-records of a renamed record (the jobs of a customer) their new FullName.</summary>
        private static void Cascade(string type, XElement parent)
        {
            string id = (string)parent.Element("ListID"), fullName = (string)parent.Element("FullName");
            foreach (var kid in Records(type).Where(r => (string)r.Element("ParentRef")?.Element("ListID") == id).ToList())
            {
                kid.Element("ParentRef").SetElementValue("FullName", fullName);
                kid.SetElementValue("FullName", fullName + ":" + (string)kid.Element("Name"));
                Cascade(type, kid);
            }
        }

        private static void Query(string type, XElement q, XElement rs)
        {
            if (IsTxn(type) && q.Element("ListID") != null)
                throw new QBError(3000, $"ListID is not a filter of {type}QueryRq; transactions are found by TxnID or EntityFilter.");
            string iterator = (string)q.Attribute("iterator");
            string iteratorId = (string)q.Attribute("iteratorID");
            List<XElement> found;
            if (iterator == "Continue")
            {
                if (iteratorId == null || !Iterators.TryGetValue(iteratorId, out found))
                    throw new QBError(3170, $"The iterator \"{iteratorId}\" has expired or does not exist.");
            }
            else
            {
                found = Records(type).Where(r => Match(type, r, q)).ToList();
                iteratorId = "{" + Guid.NewGuid() + "}";
            }
            var page = int.TryParse((string)q.Element("MaxReturned"), out int max) ? found.Take(max).ToList() : found;
            if (iterator == "Start" || iterator == "Continue")
            {
                var rest = found.Skip(page.Count).ToList();
                if (rest.Count > 0) Iterators[iteratorId] = rest;
                else Iterators.Remove(iteratorId);
                rs.SetAttributeValue("iteratorRemainingCount", rest.Count);
                rs.SetAttributeValue("iteratorID", iteratorId);
            }
            foreach (var r in page) rs.Add(Shape(type, r, q));
        }

        private static bool Match(string type, XElement r, XElement q)
        {
            string idName = IdName(type);
            var ids = q.Elements(idName).Select(e => e.Value).ToList();
            if (ids.Count > 0) return ids.Contains((string)r.Element(idName));
            var names = q.Elements("FullName").Select(e => e.Value).ToList();
            if (names.Count > 0) return names.Any(n => Eq(n, (string)r.Element("FullName")));
            var refNumbers = q.Elements("RefNumber").Select(e => e.Value).ToList();
            if (refNumbers.Count > 0) return refNumbers.Contains((string)r.Element("RefNumber"));

            if (IsList(type) || type == "Entity")
            {
                string status = (string)q.Element("ActiveStatus") ?? "ActiveOnly";
                bool active = QBText.ParseBool((string)r.Element("IsActive"));
                if (status == "ActiveOnly" && !active || status == "InactiveOnly" && active) return false;
            }
            if (!Text(q.Element("NameFilter"), "Name", (string)r.Element("FullName"))) return false;
            if (!Text(q.Element("RefNumberFilter"), "RefNumber", (string)r.Element("RefNumber"))) return false;
            if (!OneOf(q, r, "AccountType") || !OneOf(q, r, "TxnDelType")) return false;
            if (!InRange(q, r, "TimeModified", "FromModifiedDate", "ToModifiedDate")) return false;
            if (!InRange(q, r, "TxnDate", "FromTxnDate", "ToTxnDate")) return false;
            if (!InRange(q, r, "TimeDeleted", "FromDeletedDate", "ToDeletedDate")) return false;

            var entityFilter = q.Element("EntityFilter");
            if (entityFilter != null)
            {
                var entities = r.Descendants().Where(e => e.Name == "PayeeEntityRef" || e.Name == "VendorRef" || e.Name == "EntityRef");
                if (!entities.Any(e => entityFilter.Elements("ListID").Any(i => i.Value == (string)e.Element("ListID"))
                                    || entityFilter.Elements("FullName").Any(f => Eq(f.Value, (string)e.Element("FullName")))))
                    return false;
            }
            string paid = (string)q.Element("PaidStatus");
            bool isPaid = QBText.ParseBool((string)r.Element("IsPaid"));
            return !(paid == "PaidOnly" && !isPaid || paid == "NotPaidOnly" && isPaid);
        }

        /// <summary>A NameFilter or RefNumberFilter: MatchCriterion StartsWith, Contains or EndsWith.</summary>
        private static bool Text(XElement filter, string field, string value)
        {
            if (filter == null) return true;
            string wanted = (string)filter.Element(field) ?? "";
            value = value ?? "";
            switch ((string)filter.Element("MatchCriterion"))
            {
                case "StartsWith": return value.StartsWith(wanted, StringComparison.OrdinalIgnoreCase);
                case "EndsWith": return value.EndsWith(wanted, StringComparison.OrdinalIgnoreCase);
                default: return value.IndexOf(wanted, StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        private static bool OneOf(XElement q, XElement r, string field)
        {
            var wanted = q.Elements(field).Select(e => QBText.Strip(e.Value)).ToList();
            return wanted.Count == 0 || wanted.Any(w => Eq(w, QBText.Strip((string)r.Element(field))));
        }

        private static bool InRange(XElement q, XElement r, string field, string from, string to)
        {
            string f = (string)q.Descendants(from).FirstOrDefault(), t = (string)q.Descendants(to).FirstOrDefault();
            if (f == null && t == null) return true;
            string v = (string)r.Element(field);
            if (v == null) return false;
            var value = QBText.ParseDate(v);
            return (f == null || value >= QBText.ParseDate(f)) && (t == null || value <= QBText.ParseDate(t));
        }

        /// <summary>A copy of a record as the query asked for it: with or without lines and linked transactions.</summary>
        private static XElement Shape(string type, XElement r, XElement q)
        {
            var copy = new XElement(r);
            if ((type == "Check" || type == "Bill") && !QBText.ParseBool((string)q.Element("IncludeLineItems")))
                copy.Elements().Where(e => e.Name.LocalName.EndsWith("LineRet")).Remove();
            if (!QBText.ParseBool((string)q.Element("IncludeLinkedTxns"))) copy.Elements("LinkedTxn").Remove();
            return copy;
        }
    }
}
