// Stand-in for the case-management web service and its sign-in proxy: one loopback HTTP server holding its data in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ValravikService
{
    /// <summary>
    /// Serves the sign-in calls and the API calls of the integrator on http://127.0.0.1:port/.
    /// Records are schemaless JObjects loaded from data.json and changed by the calls.
    /// </summary>
    public partial class ValravikServer : IDisposable
    {
        private const string SignedIn = "Login response forwarded successfully";
        private const int PageSize = 25;

        private readonly object _lock = new object();
        private readonly Dictionary<string, List<JObject>> _store = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Session> _accessTokens = new Dictionary<string, Session>();
        private readonly Dictionary<string, JObject> _refreshTokens = new Dictionary<string, JObject>();
        private readonly Dictionary<string, JObject> _clientKeys = new Dictionary<string, JObject>();
        private HttpListener _listener;
        private Thread _thread;
        private JObject _data;

        public int Port { get; private set; }

        /// <summary>Sign-in base and API base, e.g. http://127.0.0.1:5080/.</summary>
        public string BaseUrl => $"http://127.0.0.1:{Port}/";

        /// <summary>What <c>ip_address</c> carries in sign-in replies.</summary>
        public string IpAddress => $"127.0.0.1:{Port}";

        /// <summary>The firm's company id, users and other lists as loaded (read-only use).</summary>
        public JObject Data => _data;

        /// <summary>Records of one collection (checkRequests, depositRequests, names, nameLinks, accounts, ...).</summary>
        public List<JObject> Records(string collection)
        {
            lock (_lock)
            {
                return Collection(collection).ToList();
            }
        }

        public void Start(int port, string dataFile = null)
        {
            dataFile ??= Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
            Load(JObject.Parse(File.ReadAllText(dataFile)));

            Port = port;
            _listener = new HttpListener();
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = "ValravikService" };
            _thread.Start();
        }

        public void Stop()
        {
            var listener = _listener;
            _listener = null;
            if (listener == null)
                return;
            try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
        }

        public void Dispose() => Stop();

        private void Listen()
        {
            while (_listener != null && _listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var request = context.Request;
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();

                var call = new Call
                {
                    Method = request.HttpMethod.ToUpperInvariant(),
                    Path = NormalisePath(request.Url.AbsolutePath),
                    Query = ParseQuery(request.Url.Query),
                    Body = body,
                    Authorization = request.Headers["Authorization"]
                };

                Reply reply;
                lock (_lock)
                {
                    reply = Route(call);
                }
                Write(response, reply);
            }
            catch (BadInput ex)
            {
                Write(response, BadRequest(ex.Message));
            }
            catch (JsonException ex)
            {
                Write(response, BadRequest("Malformed JSON: " + ex.Message));
            }
            catch (Exception ex)
            {
                Write(response, new Reply(500, new JObject { ["ErrorTitle"] = "Server error", ["DisplayMessage"] = ex.Message }));
            }
        }

        private static void Write(HttpListenerResponse response, Reply reply)
        {
            try
            {
                response.StatusCode = reply.Status;
                var text = reply.Text ?? (reply.Json == null ? "" : reply.Json.ToString(Formatting.None));
                response.ContentType = reply.Text != null ? "text/plain; charset=utf-8" : "application/json; charset=utf-8";
                var bytes = Encoding.UTF8.GetBytes(text);
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
        }

        /// <summary>Drops leading slashes and empty segments: "//Quickbooks//accounts/" → "quickbooks/accounts".</summary>
        internal static string NormalisePath(string path)
        {
            var parts = Uri.UnescapeDataString(path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            return string.Join("/", parts);
        }

        private static Dictionary<string, List<string>> ParseQuery(string query)
        {
            var result = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in (query ?? "").TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var at = pair.IndexOf('=');
                var name = Decode(at < 0 ? pair : pair.Substring(0, at));
                var value = at < 0 ? "" : Decode(pair.Substring(at + 1));
                if (!result.TryGetValue(name, out var values))
                    result[name] = values = new List<string>();
                values.Add(value);
            }
            return result;
        }

        private static string Decode(string text) => Uri.UnescapeDataString(text.Replace('+', ' '));

        #region Loading

        private void Load(JObject data)
        {
            _data = data;
            _store.Clear();
            foreach (var name in new[] { "staff", "valueCodes", "paidBy", "paidTo", "names", "cases", "nameLinks" })
                _store[name] = (data[name] as JArray ?? new JArray()).OfType<JObject>().Select(o => (JObject)o.DeepClone()).ToList();
            foreach (var name in new[] { "checkRequests", "depositRequests", "timesAndValues", "payments", "valueItemExtLinks",
                         "valuePaymentExtLinks", "nameQueue", "accounts", "integrations" })
                _store[name] = new List<JObject>();

            // Requests are stored in the shape the client reads, with case, party, payee/payor and
            // staff filled in, and each gets the value item and payment it stands for.
            foreach (var raw in (data["checkRequests"] as JArray ?? new JArray()).OfType<JObject>())
                Collection("checkRequests").Add(ExpandRequest(raw, "Payee", "PayeeId"));
            foreach (var raw in (data["depositRequests"] as JArray ?? new JArray()).OfType<JObject>())
                Collection("depositRequests").Add(ExpandRequest(raw, "Payor", "PayorId"));
        }

        private JObject ExpandRequest(JObject raw, string counterpart, string counterpartIdField)
        {
            var caseRecord = Find("cases", (string)raw["CaseId"]);
            var partyId = (string)raw["PartyId"];
            var party = CaseParty(caseRecord, partyId);
            var staff = Find("staff", (string)raw["StaffId"]);
            var other = Find("names", (string)raw[counterpartIdField]);

            var request = new JObject
            {
                ["Id"] = raw["Id"],
                ["Amount"] = raw["Amount"],
                ["Memo"] = raw["Memo"],
                ["RequestedDate"] = raw["RequestedDate"],
                ["ValueCodeId"] = raw["ValueCodeId"],
                ["ValueItemId"] = raw["ValueItemId"] ?? Guid.NewGuid().ToString(),
                ["ValuePaymentId"] = raw["ValuePaymentId"] ?? Guid.NewGuid().ToString(),
                ["Case"] = caseRecord == null ? null : CaseMin(caseRecord),
                ["Party"] = party == null ? null : PartyMin(party),
                [counterpart] = other == null ? null : NameMin(other),
                ["StaffRequested"] = staff == null ? null : new JObject { ["Id"] = staff["Id"], ["StaffCode"] = staff["StaffCode"] },
                ["Company"] = raw["Company"],
                ["DateExported"] = null,
                ["Status"] = raw["Status"] ?? 1,
                ["CreditAccount"] = raw["CreditAccount"],
                ["DebitAccount"] = raw["DebitAccount"],
                ["AccountingIntegrationType"] = 1
            };

            // The value item and payment behind the request, so the payment calls find them.
            var isCheck = counterpart == "Payee";
            var valueItem = NewValueItem(new JObject
            {
                ["ValueCodeId"] = raw["ValueCodeId"],
                ["ProviderId"] = raw[counterpartIdField],
                ["Memo"] = raw["Memo"],
                ["TotalAmount"] = raw["Amount"],
                ["PartyId"] = partyId,
                ["CaseId"] = raw["CaseId"],
                ["StaffId"] = raw["StaffId"],
                ["StartServiceDate"] = raw["RequestedDate"]
            }, (string)request["ValueItemId"]);
            Collection("timesAndValues").Add(valueItem);
            Collection("payments").Add(NewPayment((string)request["ValueItemId"], new JObject
            {
                ["Amount"] = raw["Amount"],
                ["PaidBy"] = isCheck ? DirectoryId("paidBy", "Us") : DirectoryId("paidBy", "Client"),
                ["PaidTo"] = isCheck ? DirectoryId("paidTo", "Provider") : DirectoryId("paidTo", "Us"),
                ["CreditDebit"] = isCheck ? 1 : 0,
                ["TransactionType"] = 0,
                ["DatePaid"] = raw["RequestedDate"],
                ["Reference"] = ""
            }, (string)request["ValuePaymentId"]));
            return request;
        }

        private string DirectoryId(string collection, string title) =>
            (string)Collection(collection).FirstOrDefault(d => string.Equals((string)d["Title"], title, StringComparison.OrdinalIgnoreCase))?["Id"];

        #endregion

        #region Record helpers

        private List<JObject> Collection(string name)
        {
            if (!_store.TryGetValue(name, out var list))
                _store[name] = list = new List<JObject>();
            return list;
        }

        private JObject Find(string collection, string id) =>
            string.IsNullOrEmpty(id) ? null : Collection(collection).FirstOrDefault(r => SameId(r["Id"], id));

        private static bool SameId(JToken token, string id) =>
            token != null && token.Type != JTokenType.Null && string.Equals(token.ToString(), id?.Trim(), StringComparison.OrdinalIgnoreCase);

        private static bool Contains(JToken token, string part) =>
            token != null && token.Type != JTokenType.Null && token.ToString().IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;

        internal static string FullName(JObject name)
        {
            if (name == null)
                return null;
            if (!string.IsNullOrEmpty((string)name["FullName"]))
                return (string)name["FullName"];
            if (!(bool?)name["IsPerson"] ?? true)
                return (string)name["LastName"];
            return string.Join(" ", new[] { (string)name["FirstName"], (string)name["MiddleName"], (string)name["LastName"] }.Where(s => !string.IsNullOrEmpty(s)));
        }

        private static string Address(JObject name) =>
            string.Join(", ", new[] { (string)name["Address1"], (string)name["Address2"], (string)name["City"],
                ((string)name["State"] + " " + (string)name["ZipCode"]).Trim() }.Where(s => !string.IsNullOrEmpty(s)));

        private static JObject CaseMin(JObject caseRecord) => new JObject
        {
            ["Id"] = caseRecord["Id"],
            ["CaseNumber"] = caseRecord["CaseNumber"],
            ["AlternateCaseNumber1"] = caseRecord["AlternateCaseNumber1"],
            ["AlternateCaseNumber2"] = caseRecord["AlternateCaseNumber2"],
            ["CaseName"] = caseRecord["CaseName"]
        };

        private JObject NameMin(JObject name) => new JObject
        {
            ["Id"] = name["Id"],
            ["FullName"] = FullName(name),
            ["Address"] = Address(name),
            ["Phone"] = name["FirstPhone"],
            ["FirstEmail"] = name["FirstEmail"]
        };

        /// <summary>The party of the case whose own id (not its NameId) is given.</summary>
        private static JObject CaseParty(JObject caseRecord, string partyId) =>
            caseRecord?["Parties"]?.OfType<JObject>().FirstOrDefault(pt => SameId(pt["Id"], partyId));

        /// <summary>A case party: Id is the party's own id, NameId the name it stands for.</summary>
        private JObject PartyMin(JObject party)
        {
            var name = Find("names", (string)party["NameId"]);
            var min = name == null ? new JObject() : NameMin(name);
            min["Id"] = party["Id"];
            min["NameId"] = party["NameId"];
            return min;
        }

        private JObject NameView(JObject name)
        {
            var view = (JObject)name.DeepClone();
            view["FullName"] = FullName(name);
            return view;
        }

        #endregion

        #region Replies

        private static Reply Ok(JToken json = null) => new Reply(200, json);

        private static Reply NotFound(string what) =>
            new Reply(404, new JObject { ["ErrorTitle"] = "Not Found", ["DisplayMessage"] = what + " was not found" });

        private static Reply BadRequest(string message) => new Reply(400, new JObject
        {
            ["ErrorTitle"] = "Bad Request",
            ["ValidationErrorCode"] = 1,
            ["DisplayMessage"] = message,
            ["ErrorId"] = Guid.NewGuid().ToString()
        });

        private static Reply Unauthorized() => new Reply(401, "401 Unauthorized");

        /// <summary>Pages by a continuation token that is the offset of the next record.</summary>
        private static JObject Page(IEnumerable<JToken> records, Call call)
        {
            var all = records.ToList();
            var offset = 0;
            var token = call.Get("continuationToken");
            if (!string.IsNullOrEmpty(token) && !int.TryParse(token, out offset))
                throw new BadInput("Invalid continuationToken");
            var size = int.TryParse(call.Get("pageSize") ?? call.Get("top"), out var asked) && asked > 0 ? asked : PageSize;
            var next = offset + size < all.Count ? (offset + size).ToString(CultureInfo.InvariantCulture) : null;
            return new JObject
            {
                ["Results"] = new JArray(all.Skip(offset).Take(size).Select(r => r.DeepClone())),
                ["ContinuationToken"] = next
            };
        }

        private static JArray ParseArray(Call call)
        {
            if (string.IsNullOrWhiteSpace(call.Body))
                throw new BadInput("A JSON array body is required");
            return JToken.Parse(call.Body) as JArray ?? throw new BadInput("A JSON array body is required");
        }

        private static JObject ParseObject(Call call)
        {
            if (string.IsNullOrWhiteSpace(call.Body))
                throw new BadInput("A JSON body is required");
            return JToken.Parse(call.Body) as JObject ?? throw new BadInput("A JSON object body is required");
        }

        private static Guid ParseGuid(string text, string what)
        {
            if (!Guid.TryParse(text, out var id))
                throw new BadInput($"{what} '{text}' is not a valid id");
            return id;
        }

        #endregion

        #region Nested types

        private sealed class Call
        {
            public string Method;
            public string Path;
            public Dictionary<string, List<string>> Query;
            public string Body;
            public string Authorization;
            public JObject User;

            public string Get(string name) => Query.TryGetValue(name, out var values) ? values.LastOrDefault() : null;

            public List<string> All(string name) =>
                Query.TryGetValue(name, out var values)
                    ? values.SelectMany(v => v.Split(',')).Select(v => v.Trim()).Where(v => v.Length > 0).ToList()
                    : new List<string>();
        }

        private sealed class Reply
        {
            public Reply(int status, JToken json) { Status = status; Json = json; }
            public Reply(int status, string text) { Status = status; Text = text; }
            public int Status { get; }
            public JToken Json { get; }
            public string Text { get; }
        }

        private sealed class Session
        {
            public JObject User;
            public DateTime Expires;
        }

        private sealed class BadInput : Exception
        {
            public BadInput(string message) : base(message) { }
        }

        #endregion
    }
}
