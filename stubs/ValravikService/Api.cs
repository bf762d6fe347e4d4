// Stand-in for the case-management web service and its sign-in proxy: the API calls the integrator makes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ValravikService
{
    public partial class ValravikServer
    {
        private Reply Route(Call call)
        {
            var path = call.Path.ToLowerInvariant();
            if (path.StartsWith("users/") || path == "refreshtoken")
                return SignInRoute(call);

            call.User = UserByAccessToken(call.Authorization);
            if (call.User == null)
                return Unauthorized();

            var s = call.Path.Split('/');
            var p = path.Split('/');
            var m = call.Method;
            switch (path)
            {
                case "quickbooks/accounts" when m == "POST": return ExportAccounts(ParseObject(call));
                case "accounting/expenses/preview" when m == "POST": return PreviewExpenses(ParseObject(call));
                case "accounting/checkrequest" when m == "GET": return Ok(Page(ListRequests("checkRequests", "Payee", call), call));
                case "accounting/checkrequest" when m == "DELETE": return DeleteRequests("checkRequests", ParseArray(call));
                case "accounting/checkrequests" when m == "PUT": return UpdateAccounts("checkRequests", ParseObject(call), "CheckRequestIds");
                case "accounting/depositrequest" when m == "GET": return Ok(Page(ListRequests("depositRequests", "Payor", call), call));
                case "accounting/depositrequests" when m == "PUT": return UpdateAccounts("depositRequests", ParseObject(call), "DepositRequestIds");
                case "accounting/integrator/depositrequests" when m == "PUT": return MarkPosted("depositRequests", ParseArray(call).Select(t => (string)t));
                case "cases/caseids/preview" when m == "POST": return PreviewCases(ParseArray(call));
                case "me/firmpreferences" when m == "GET": return _data["firmPreferences"] is JObject fp ? Ok(fp) : NotFound("Firm preferences");
                case "firmpreferences/time" when m == "GET": return _data["firmPreferencesTime"] is JObject tp ? Ok(tp) : NotFound("Time preferences");
                case "quickbooks/namelinks" when m == "POST": return SaveNameLinks(ParseObject(call)["nameExternalLinks"] as JArray);
                case "quickbooks/namelinks" when m == "PUT": return SaveNameLinks(ParseObject(call)["ItemsToAddUpdate"] as JArray);
                case "quickbooks/namelinks" when m == "GET": return Ok(new JArray(FindNameLinks(call.Get("ExternalObjectId"), null, LinkType(call.Get("linkType")), null).Select(NameLinkWithName)));
                case "quickbooks/namequeue" when m == "DELETE": return DeleteNameQueue(ParseArray(call));
                case "accounting/nameextlink" when m == "GET": return Ok(Page(FindNameLinks(call.Get("externalId"), call.Get("nameId"), LinkType(call.Get("linkType")), call.Get("companyName")).Select(NameExtLinkVm), call));
                case "accounting/nameextlinks" when m == "DELETE": return DeleteNameLinks(ParseArray(call));
                case "accounting/valuepaymentextlink" when m == "GET": return Ok(Page(FindValueLinks("valuePaymentExtLinks", call.All("externalId"), call.All("valuePaymentId"), "ValuePaymentId"), call));
                case "accounting/valuepaymentextlink" when m == "POST": return AddValuePaymentLinks(JToken.Parse(call.Body ?? ""));
                case "accounting/valueitemextlink" when m == "GET": return Ok(Page(FindValueLinks("valueItemExtLinks", call.All("externalId"), call.All("valueItemId"), "ValueItemId"), call));
                case "accounting/valueitemextlink" when m == "POST": return AddValueItemLinks(JToken.Parse(call.Body ?? ""));
                case "payments" when m == "GET": return Ok(Page(call.All("ids").Select(id => Find("payments", id)).Where(r => r != null), call));
                case "timesandvalues" when m == "GET": return ListTimesAndValues(call);
                case "timesandvalues" when m == "POST": return CreateValueItem(ParseObject(call));
                case "timesandvalues" when m == "DELETE": return DeleteValueItems(ParseArray(call));
                case "valuecodes" when m == "GET": return Ok(new JArray(Collection("valueCodes")));
                case "staff" when m == "GET": return Ok(new JArray(Collection("staff")));
                case "minidirectory/paidby" when m == "GET": return Ok(new JArray(Collection("paidBy")));
                case "minidirectory/paidto" when m == "GET": return Ok(new JArray(Collection("paidTo")));
            }

            if (p.Length == 3 && p[0] == "integrations" && p[2] == "enable" && m == "PUT")
                return EnableIntegration(s[1]);
            if (p.Length == 3 && p[0] == "v2" && p[1] == "names" && m == "GET")
                return Find("names", s[2]) is JObject name ? Ok(NameView(name)) : NotFound("Name");
            if (p.Length == 5 && p[0] == "valravik" && p[1] == "names" && p[3] == "detailview" && p[4] == "cases" && m == "GET")
                return CasesOfName(s[2], call);
            if (p.Length == 5 && p[0] == "valravik" && p[1] == "cases" && p[3] == "detailview" && p[4] == "parties" && m == "GET")
                return PartiesOfCase(s[2], call);
            if (p.Length == 3 && p[0] == "valravik" && p[1] == "search" && m == "GET")
                return Search(p[2], call);
            if (p.Length == 2 && p[0] == "payments" && m == "PATCH")
                return PatchPayment(s[1], ParseArray(call));
            if (p.Length == 3 && p[0] == "timesandvalues" && p[2] == "payments" && m == "POST")
                return CreatePayment(s[1], ParseObject(call));
            if (p.Length == 4 && p[0] == "quickbooks" && p[1] == "integrator" && p[2] == "name" && m == "PUT")
                return UpdateName(s[3], call.Get("ExtProgramId"), ParseObject(call));

            return NotFound(call.Path);
        }

        #region Accounts, integrations

        /// <summary>Keeps the chart of accounts each company sends; a later export replaces the company's list.</summary>
        private Reply ExportAccounts(JObject request)
        {
            var accounts = request["Accounts"] as JArray ?? throw new BadInput("Accounts is required");
            foreach (var account in accounts.OfType<JObject>())
            {
                Collection("accounts").RemoveAll(a => (string)a["CompanyId"] == (string)account["CompanyId"]);
                Collection("accounts").Add((JObject)account.DeepClone());
            }
            return Ok();
        }

        private Reply EnableIntegration(string id)
        {
            ParseGuid(id, "Integration");
            if (Find("integrations", id) == null)
                Collection("integrations").Add(new JObject { ["Id"] = id, ["Enabled"] = true, ["DateEnabled"] = DateTime.UtcNow });
            return Ok();
        }

        #endregion

        #region Check and deposit requests

        private IEnumerable<JObject> ListRequests(string collection, string counterpart, Call call)
        {
            IEnumerable<JObject> list = Collection(collection);

            var status = call.Get("status");
            if (!string.IsNullOrEmpty(status))
            {
                if (!Enum.TryParse(status, true, out RequestStatus wanted))
                    throw new BadInput("Unknown status " + status);
                list = list.Where(r => (int?)r["Status"] == (int)wanted);
            }
            var company = call.Get("companyName");
            if (!string.IsNullOrEmpty(company))
                list = list.Where(r => r["Company"] is not JObject c || string.Equals((string)c["CompanyName"], company, StringComparison.OrdinalIgnoreCase));
            var staffIds = call.All("staffIds");
            if (staffIds.Count > 0)
                list = list.Where(r => staffIds.Any(id => SameId(r["StaffRequested"]?["Id"], id)));
            var valueCodeIds = call.All("valueCodeIds");
            if (valueCodeIds.Count > 0)
                list = list.Where(r => valueCodeIds.Any(id => SameId(r["ValueCodeId"], id)));
            var caseId = call.Get("caseId");
            if (!string.IsNullOrEmpty(caseId))
                list = list.Where(r => SameId(r["Case"]?["Id"], caseId));
            var other = call.Get(counterpart);
            if (!string.IsNullOrEmpty(other))
                list = list.Where(r => Contains(r[counterpart]?["FullName"], other));
            var party = call.Get("party");
            if (!string.IsNullOrEmpty(party))
                list = list.Where(r => Contains(r["Party"]?["FullName"], party));
            var amount = call.Get("amount");
            if (!string.IsNullOrEmpty(amount))
            {
                if (!decimal.TryParse(amount, NumberStyles.Number, CultureInfo.InvariantCulture, out var wanted))
                    throw new BadInput("Amount must be a number");
                list = list.Where(r => (decimal?)r["Amount"] == wanted);
            }
            var memo = call.Get("memo");
            if (!string.IsNullOrEmpty(memo))
                list = list.Where(r => Contains(r["Memo"], memo));

            var sortBy = call.Get("sortBy");
            Func<JObject, IComparable> key = (sortBy ?? "").ToLowerInvariant() switch
            {
                "companyid" => r => (string)r["Company"]?["CompanyName"] ?? "",
                "staffname" or "staffcode" => r => (string)r["StaffRequested"]?["StaffCode"] ?? "",
                "casenumber" => r => (long?)r["Case"]?["CaseNumber"] ?? 0,
                "altcase1" => r => (string)r["Case"]?["AlternateCaseNumber1"] ?? "",
                "altcase2" => r => (string)r["Case"]?["AlternateCaseNumber2"] ?? "",
                "valuecode" => r => (string)Find("valueCodes", (string)r["ValueCodeId"])?["Title"] ?? "",
                "payee" or "payor" => r => (string)r[counterpart]?["FullName"] ?? "",
                "party" => r => (string)r["Party"]?["FullName"] ?? "",
                "amount" => r => (decimal?)r["Amount"] ?? 0m,
                "memo" => r => (string)r["Memo"] ?? "",
                "creditaccount" => r => (string)r["CreditAccount"] ?? "",
                "debitaccount" => r => (string)r["DebitAccount"] ?? "",
                _ => r => (DateTime?)r["RequestedDate"] ?? DateTime.MinValue
            };
            var descending = string.Equals(call.Get("sortOrder"), "Desc", StringComparison.OrdinalIgnoreCase);
            return (descending ? list.OrderByDescending(key) : list.OrderBy(key)).ToList();
        }

        private Reply DeleteRequests(string collection, JArray ids)
        {
            foreach (var id in ids.Select(t => (string)t))
            {
                ParseGuid(id, "Request");
                if (Collection(collection).RemoveAll(r => SameId(r["Id"], id)) == 0)
                    return NotFound("Request " + id);
            }
            return Ok();
        }

        private Reply UpdateAccounts(string collection, JObject request, string idsField)
        {
            var ids = request[idsField] as JArray ?? throw new BadInput(idsField + " is required");
            foreach (var id in ids.Select(t => (string)t))
            {
                var record = Find(collection, id);
                if (record == null)
                    return NotFound("Request " + id);
                if (request["CreditAccount"]?.Type == JTokenType.String)
                    record["CreditAccount"] = request["CreditAccount"];
                if (request["DebitAccount"]?.Type == JTokenType.String)
                    record["DebitAccount"] = request["DebitAccount"];
            }
            return Ok();
        }

        /// <summary>Posted requests leave the Pending list.</summary>
        private Reply MarkPosted(string collection, IEnumerable<string> ids)
        {
            foreach (var id in ids)
            {
                var record = Find(collection, id);
                if (record == null)
                    return NotFound("Request " + id);
                Posted(record);
            }
            return Ok();
        }

        private static void Posted(JObject request)
        {
            request["Status"] = (int)RequestStatus.Posted;
            request["DateExported"] = DateTime.UtcNow;
        }

        private enum RequestStatus
        {
            Deleted,
            Pending,
            Posted
        }

        #endregion

        #region Cases, names and search

        /// <summary>One entry per case number found, with the case's first party, who is also billed.</summary>
        private Reply PreviewCases(JArray caseNumbers)
        {
            var result = new JArray();
            foreach (var number in caseNumbers.Select(t => (string)t))
            {
                var caseRecord = Collection("cases").FirstOrDefault(c => (string)c["CaseNumber"] == number?.Trim());
                var party = caseRecord?["Parties"]?.OfType<JObject>().FirstOrDefault();
                if (caseRecord == null)
                    continue;
                var partyMin = party == null ? null : PartyMin(party);
                var billTo = party == null ? null : Find("names", (string)party["BillToId"] ?? (string)party["NameId"]);
                result.Add(new JObject
                {
                    ["Case"] = CaseMin(caseRecord),
                    ["Party"] = partyMin,
                    ["BillTo"] = billTo == null ? null : NameMin(billTo)
                });
            }
            return Ok(result);
        }

        /// <summary>Bills whose case number and provider (a linked vendor) are known come back with case, provider, party and bill-to.</summary>
        private Reply PreviewExpenses(JObject request)
        {
            var company = (string)request["CompanyId"];
            var bills = request["Bills"] as JArray ?? throw new BadInput("Bills is required");
            var result = new JArray();
            foreach (var bill in bills.OfType<JObject>())
            {
                var caseRecord = Collection("cases").FirstOrDefault(c => (string)c["CaseNumber"] == ((string)bill["CaseNumber"])?.Trim());
                var providerLink = FindNameLinks((string)bill["ProviderExtId"], null, 2, company).FirstOrDefault();
                var provider = providerLink == null ? null : Find("names", (string)providerLink["NameId"]);
                // A bill line already posted as a value (linked by its TxnLineId) is not offered again.
                if (caseRecord == null || provider == null || FindValueLinks("valueItemExtLinks", new List<string> { (string)bill["TxnLineId"] }, new List<string>(), "ValueItemId").Any())
                    continue;
                var billToLink = FindNameLinks((string)bill["BillToExtId"], null, 1, company).FirstOrDefault();
                var parties = caseRecord["Parties"]?.OfType<JObject>().ToList() ?? new List<JObject>();
                var party = parties.FirstOrDefault(pt => billToLink != null && SameId(pt["NameId"], (string)billToLink["NameId"])) ?? parties.FirstOrDefault();
                var billTo = billToLink != null ? Find("names", (string)billToLink["NameId"]) : party == null ? null : Find("names", (string)party["NameId"]);
                result.Add(new JObject
                {
                    ["TxnLineId"] = bill["TxnLineId"],
                    ["Case"] = CaseMin(caseRecord),
                    ["Provider"] = ExpenseName(provider),
                    ["BillTo"] = billTo == null ? null : ExpenseName(billTo),
                    ["Party"] = party == null ? null : PartyMin(party)
                });
            }
            return Ok(result);
        }

        private JObject ExpenseName(JObject name)
        {
            var min = NameMin(name);
            min["ExtLinks"] = new JArray(FindNameLinks(null, (string)name["Id"], null, null)
                .Select(l => new JObject { ["ExtId"] = l["ExternalObjectId"], ["Company"] = l["ExtProgramId"] }));
            return min;
        }

        private Reply CasesOfName(string nameId, Call call)
        {
            if (Find("names", nameId) == null)
                return NotFound("Name");
            var cases = Collection("cases").Where(c => c["Parties"]?.Any(pt => SameId(pt["NameId"], nameId)) == true).Select(CaseMin);
            var top = int.TryParse(call.Get("top"), out var t) && t > 0 ? t : int.MaxValue;
            return Ok(new JArray(cases.Take(top)));
        }

        private Reply PartiesOfCase(string caseId, Call call)
        {
            var caseRecord = Find("cases", caseId);
            if (caseRecord == null)
                return NotFound("Case");
            var top = int.TryParse(call.Get("top"), out var t) && t > 0 ? t : int.MaxValue;
            var parties = caseRecord["Parties"]?.OfType<JObject>().Select(pt => Find("names", (string)pt["NameId"])).Where(n => n != null) ?? Enumerable.Empty<JObject>();
            return Ok(new JArray(parties.Take(top).Select(NameSearchItem)));
        }

        private Reply Search(string type, Call call)
        {
            var criteria = call.Get("searchCriteria") ?? "";
            if (type == "name")
            {
                var names = Collection("names").Where(n => Contains(FullName(n), criteria) || Contains(n["FirstEmail"], criteria) || Contains(n["FirstPhone"], criteria));
                return Ok(Page(names.Select(NameSearchItem), call));
            }
            if (type == "case")
            {
                var cases = Collection("cases").Where(c => Contains(c["CaseNumber"], criteria) || Contains(c["CaseName"], criteria)
                    || Contains(c["AlternateCaseNumber1"], criteria) || Contains(c["AlternateCaseNumber2"], criteria));
                return Ok(Page(cases.Select(CaseSearchItem), call));
            }
            throw new BadInput("Unknown search type " + type);
        }

        private JObject NameSearchItem(JObject name)
        {
            var caseCount = Collection("cases").Count(c => c["Parties"]?.Any(pt => SameId(pt["NameId"], (string)name["Id"])) == true);
            return new JObject
            {
                ["Id"] = name["Id"],
                ["ResultType"] = 1,
                ["Name"] = FullName(name),
                ["FirstName"] = name["FirstName"],
                ["MiddleName"] = name["MiddleName"],
                ["LastName"] = name["LastName"],
                ["DefaultPhoneNumber"] = name["FirstPhone"] == null ? null : new JObject { ["Number"] = name["FirstPhone"] },
                ["DefaultOnlineAccount"] = name["FirstEmail"],
                ["IsParty"] = caseCount > 0,
                ["PartyMetadata"] = new JObject { ["CaseCount"] = caseCount, ["IntakeCount"] = 0 }
            };
        }

        private JObject CaseSearchItem(JObject caseRecord)
        {
            var parties = caseRecord["Parties"]?.OfType<JObject>().ToList() ?? new List<JObject>();
            var first = parties.Count == 0 ? null : Find("names", (string)parties[0]["NameId"]);
            var item = CaseMin(caseRecord);
            item["ResultType"] = 0;
            item["FirstPartyName"] = FullName(first);
            item["Status"] = caseRecord["Status"];
            item["PartyCount"] = parties.Count;
            return item;
        }

        /// <summary>Name updates sent from accounting: the fields given replace the name's, the first address, phone and e-mail become its defaults.</summary>
        private Reply UpdateName(string listId, string companyName, JObject request)
        {
            var update = request["Name"] as JObject ?? throw new BadInput("Name is required");
            var name = Find("names", (string)update["Id"]);
            if (name == null)
                return NotFound("Name");
            if (!FindNameLinks(listId, (string)name["Id"], null, companyName).Any())
                return BadRequest($"Name {name["Id"]} is not linked to {listId}");

            foreach (var field in new[] { "FirstName", "MiddleName", "LastName", "IsPerson" })
                if (update[field] != null)
                    name[field] = update[field];
            name.Remove("FullName");
            if (update["Addresses"] is JArray addresses && addresses.FirstOrDefault() is JObject address)
                foreach (var field in new[] { "Address1", "Address2", "City", "State" })
                    name[field] = address[field];
            if (update["Addresses"]?.FirstOrDefault() is JObject zip)
                name["ZipCode"] = zip.GetValue("ZipCode", StringComparison.OrdinalIgnoreCase);
            if (update["Phones"] is JArray phones && phones.Count > 0)
                name["FirstPhone"] = phones[0]["Number"];
            if (update["OnlineAccounts"] is JArray accounts && accounts.Count > 0)
                name["FirstEmail"] = accounts[0]["Account"];
            return Ok();
        }

        #endregion

        #region Name links

        /// <summary>Links are kept as the client posts them (MdlNameExternalLink) and listed by external id, name, type and company.</summary>
        private Reply SaveNameLinks(JArray links)
        {
            if (links == null)
                throw new BadInput("No links given");
            foreach (var link in links.OfType<JObject>())
            {
                var nameId = (string)link["NameId"] ?? (string)link["LinkedEntityId"];
                if (Find("names", nameId) == null)
                    throw new BadInput($"Name '{nameId}' does not exist");
                if (string.IsNullOrEmpty((string)link["ExternalObjectId"]))
                    throw new BadInput("ExternalObjectId is required");

                var stored = Collection("nameLinks").FirstOrDefault(l => SameId(l["Id"], (string)link["Id"]))
                             ?? Collection("nameLinks").FirstOrDefault(l => SameId(l["NameId"], nameId) && (int?)l["LinkType"] == (int?)link["LinkType"]
                                                                           && string.Equals((string)l["ExtProgramId"], (string)link["ExtProgramId"], StringComparison.OrdinalIgnoreCase));
                if (stored == null)
                {
                    stored = new JObject { ["Id"] = Guid.NewGuid().ToString(), ["DateCreated"] = DateTime.UtcNow };
                    Collection("nameLinks").Add(stored);
                }
                foreach (var property in link.Properties().Where(pr => pr.Name != "Id" && pr.Name != "Name"))
                    stored[property.Name] = property.Value.DeepClone();
                stored["NameId"] = nameId;
                stored["LinkedEntityId"] = nameId;
                stored["DateModified"] = DateTime.UtcNow;
                // A linked name leaves the name queue.
                Collection("nameQueue").RemoveAll(q => SameId(q["NameId"], nameId));
            }
            return Ok();
        }

        private IEnumerable<JObject> FindNameLinks(string externalId, string nameId, int? linkType, string companyName) =>
            Collection("nameLinks").Where(l =>
                (string.IsNullOrEmpty(externalId) || string.Equals((string)l["ExternalObjectId"], externalId, StringComparison.OrdinalIgnoreCase))
                && (string.IsNullOrEmpty(nameId) || SameId(l["NameId"], nameId))
                && (linkType == null || (int?)l["LinkType"] == linkType)
                && (string.IsNullOrEmpty(companyName) || string.Equals((string)l["ExtProgramId"], companyName, StringComparison.OrdinalIgnoreCase))
                && ((int?)l["SyncStatus"] ?? 0) == 0);

        /// <summary>"QBCustomer", "QBVendor" or their numbers 1 and 2.</summary>
        private static int? LinkType(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            if (int.TryParse(text, out var number))
                return number;
            return text.ToLowerInvariant() switch
            {
                "qbcustomer" => 1,
                "qbvendor" => 2,
                "qbemployee" => 3,
                "qbdepartment" => 4,
                _ => throw new BadInput("Unknown linkType " + text)
            };
        }

        /// <summary>A stored link with the linked name's record as Name.</summary>
        private JObject NameLinkWithName(JObject link)
        {
            var view = (JObject)link.DeepClone();
            view["Name"] = Find("names", (string)link["NameId"]) is JObject name ? NameView(name) : null;
            return view;
        }

        private JObject NameExtLinkVm(JObject link)
        {
            var name = Find("names", (string)link["NameId"]);
            var view = (JObject)link.DeepClone();
            view["ExtLinkId"] = link["ExternalObjectId"];
            view["Name"] = name == null ? null : new JObject { ["Id"] = name["Id"], ["FullName"] = FullName(name) };
            view["CompanyInfo"] = new JObject { ["Name"] = link["ExtProgramId"], ["Type"] = link["ExtProgramType"] ?? 1, ["Active"] = true };
            return view;
        }

        private Reply DeleteNameLinks(JArray ids)
        {
            foreach (var id in ids.Select(t => (string)t))
                if (Collection("nameLinks").RemoveAll(l => SameId(l["Id"], id)) == 0)
                    return NotFound("Name link " + id);
            return Ok();
        }

        private Reply DeleteNameQueue(JArray nameIds)
        {
            foreach (var id in nameIds.Select(t => (string)t))
                Collection("nameQueue").RemoveAll(q => SameId(q["NameId"], id) || SameId(q["Id"], id));
            return Ok();
        }

        #endregion

        #region Times and values, payments and their links

        private Reply ListTimesAndValues(Call call)
        {
            IEnumerable<JObject> list = Collection("timesAndValues");
            foreach (var field in new[] { "caseId", "partyId", "providerId" })
            {
                var id = call.Get(field);
                var member = field.Substring(0, 1).ToUpperInvariant() + field.Substring(1, field.Length - 3);
                if (!string.IsNullOrEmpty(id))
                    list = list.Where(v => SameId(v[member]?["Id"], id));
            }
            var valueCodeIds = call.All("valueCodeIds");
            if (valueCodeIds.Count > 0)
                list = list.Where(v => valueCodeIds.Any(id => SameId(v["ValueCode"]?["Id"], id)));
            var approvals = call.All("approvalStatuses").Select(ApprovalStatus).ToList();
            if (approvals.Count > 0)
                list = list.Where(v => approvals.Contains((int?)v["ApprovalStatus"] ?? 0));
            if (bool.TryParse(call.Get("hasAmountDue"), out var hasDue))
                list = list.Where(v => ((decimal?)v["Due"] ?? 0m) != 0m == hasDue);

            var all = list.OrderByDescending(v => (DateTime?)v["DateCreated"]).ToList();
            var size = int.TryParse(call.Get("pageSize"), out var asked) && asked > 0 ? asked : PageSize;
            var index = int.TryParse(call.Get("pageIndex"), out var i) && i > 0 ? i : 0;
            return Ok(new JObject
            {
                ["Results"] = new JArray(all.Skip(index * size).Take(size)),
                ["TotalPages"] = (all.Count + size - 1) / size
            });
        }

        private static int ApprovalStatus(string text)
        {
            if (int.TryParse(text, out var number))
                return number;
            return text.ToLowerInvariant() switch
            {
                "na" => 0,
                "draft" => 1,
                "submitted" => 2,
                "approved" => 3,
                _ => throw new BadInput("Unknown approval status " + text)
            };
        }

        /// <summary>Creates a value item from TimeAndValueCreateVM and answers it with its ValueId.</summary>
        private Reply CreateValueItem(JObject request)
        {
            if (Find("valueCodes", (string)request["ValueCodeId"]) == null)
                throw new BadInput("ValueCodeId does not name a value code");
            if (Find("cases", (string)request["CaseId"]) == null)
                throw new BadInput("CaseId does not name a case");
            var item = NewValueItem(request, Guid.NewGuid().ToString());
            Collection("timesAndValues").Add(item);
            return Ok(item);
        }

        private JObject NewValueItem(JObject request, string valueId)
        {
            var valueCode = Find("valueCodes", (string)request["ValueCodeId"]);
            var caseRecord = Find("cases", (string)request["CaseId"]);
            JObject NameRef(string id) => Find("names", id) is JObject n ? new JObject { ["Id"] = n["Id"], ["FullName"] = FullName(n) } : null;
            // PartyId is the case party's own id, as the case preview gives it.
            var party = CaseParty(caseRecord, (string)request["PartyId"]);
            var staff = Find("staff", (string)request["StaffId"]);
            var total = (decimal?)request["TotalAmount"] ?? 0m;
            return new JObject
            {
                ["ValueId"] = valueId,
                ["Case"] = caseRecord == null ? null : CaseMin(caseRecord),
                ["ValueCode"] = valueCode == null ? null : new JObject
                {
                    ["Id"] = valueCode["Id"], ["Title"] = valueCode["Title"], ["CreditDebit"] = valueCode["CreditDebit"], ["Type"] = valueCode["Type"]
                },
                ["Provider"] = NameRef((string)request["ProviderId"]),
                ["Party"] = party == null ? null : PartyMin(party),
                ["BillTo"] = NameRef((string)request["BillToId"]) ?? NameRef((string)party?["NameId"]),
                ["Staff"] = staff == null ? null : new JObject { ["Id"] = staff["Id"], ["StaffCode"] = staff["StaffCode"] },
                ["Memo"] = request["Memo"],
                ["TotalAmount"] = total,
                ["Due"] = (decimal?)request["Due"] ?? total,
                ["StartDate"] = request["StartServiceDate"],
                ["StartServiceDate"] = request["StartServiceDate"],
                ["StopServiceDate"] = request["StopServiceDate"],
                ["Reference"] = request["Reference"],
                ["ApprovalStatus"] = 0,
                ["DateCreated"] = DateTime.UtcNow,
                ["DateModified"] = DateTime.UtcNow
            };
        }

        private Reply DeleteValueItems(JArray ids)
        {
            foreach (var id in ids.Select(t => (string)t))
            {
                if (Collection("timesAndValues").RemoveAll(v => SameId(v["ValueId"], id)) == 0)
                    return NotFound("Value item " + id);
                Collection("payments").RemoveAll(pm => SameId(pm["ValueId"], id));
            }
            return Ok();
        }

        /// <summary>Adds a payment (PaymentPatchRequest) to a value item; the item's Due drops by its amount.</summary>
        private Reply CreatePayment(string valueId, JObject request)
        {
            var item = Collection("timesAndValues").FirstOrDefault(v => SameId(v["ValueId"], valueId));
            if (item == null)
                return NotFound("Value item");
            var payment = NewPayment(valueId, request, Guid.NewGuid().ToString());
            Collection("payments").Add(payment);
            item["Due"] = ((decimal?)item["Due"] ?? 0m) - ((decimal?)payment["Amount"] ?? 0m);
            return Ok(payment);
        }

        private JObject NewPayment(string valueId, JObject request, string id)
        {
            var payment = new JObject { ["Id"] = id, ["ValueId"] = valueId };
            foreach (var property in request.Properties().Where(pr => pr.Name != "Id"))
                payment[property.Name] = property.Value.DeepClone();
            payment["PaidBy"] = DirectoryRef("paidBy", request["PaidBy"]);
            payment["PaidTo"] = DirectoryRef("paidTo", request["PaidTo"]);
            payment["PaymentStatus"] ??= 1;
            return payment;
        }

        /// <summary>PaidBy/PaidTo arrive as ids and are kept as directory entries {Id, Title}.</summary>
        private JObject DirectoryRef(string collection, JToken value)
        {
            if (value == null || value.Type == JTokenType.Null)
                return null;
            var id = value is JObject o ? (string)o["Id"] : (string)value;
            var entry = Find(collection, id) ?? throw new BadInput($"'{id}' is not in the {collection} directory");
            return new JObject { ["Id"] = entry["Id"], ["Title"] = entry["Title"] };
        }

        /// <summary>JSON-Patch: replace (and add) ops set the member the path names.</summary>
        private Reply PatchPayment(string id, JArray operations)
        {
            var payment = Find("payments", id);
            if (payment == null)
                return NotFound("Payment");
            var changed = (JObject)payment.DeepClone();
            foreach (var operation in operations.OfType<JObject>())
            {
                var op = ((string)operation["op"] ?? "").ToLowerInvariant();
                if (op != "replace" && op != "add")
                    throw new BadInput("Unsupported patch operation " + op);
                var member = ((string)operation["path"] ?? "").Trim('/');
                var existing = changed.Properties().FirstOrDefault(pr => string.Equals(pr.Name, member, StringComparison.OrdinalIgnoreCase));
                var name = existing?.Name ?? member;
                var value = operation["value"] ?? JValue.CreateNull();
                changed[name] = name.Equals("PaidBy", StringComparison.OrdinalIgnoreCase) ? DirectoryRef("paidBy", value)
                    : name.Equals("PaidTo", StringComparison.OrdinalIgnoreCase) ? DirectoryRef("paidTo", value)
                    : value.DeepClone();
            }
            Collection("payments")[Collection("payments").FindIndex(pm => SameId(pm["Id"], id))] = changed;
            return Ok();
        }

        private IEnumerable<JObject> FindValueLinks(string collection, List<string> externalIds, List<string> ownerIds, string ownerField) =>
            Collection(collection).Where(l =>
                (externalIds.Count == 0 || externalIds.Any(e => string.Equals((string)l["ExtLinkId"], e, StringComparison.OrdinalIgnoreCase)
                                                              || string.Equals((string)l["TxnLineId"], e, StringComparison.OrdinalIgnoreCase)))
                && (ownerIds.Count == 0 || ownerIds.Any(o => SameId(l[ownerField], o))));

        /// <summary>Stores ValuePaymentExtLinkVM links (one or a list); a linked payment's check or deposit request counts as posted.</summary>
        private Reply AddValuePaymentLinks(JToken body)
        {
            foreach (var link in Links(body))
            {
                var paymentId = (string)link["ValuePaymentId"];
                if (Find("payments", paymentId) == null)
                    throw new BadInput($"ValuePaymentId '{paymentId}' does not name a payment");
                link["Id"] = Guid.NewGuid().ToString();
                Collection("valuePaymentExtLinks").Add(link);
                foreach (var request in Collection("checkRequests").Concat(Collection("depositRequests")).Where(r => SameId(r["ValuePaymentId"], paymentId)))
                    Posted(request);
            }
            return Ok();
        }

        /// <summary>Stores ValueItemExtLinkVM links (one or a list).</summary>
        private Reply AddValueItemLinks(JToken body)
        {
            foreach (var link in Links(body))
            {
                var valueItemId = (string)link["ValueItemId"];
                if (!Collection("timesAndValues").Any(v => SameId(v["ValueId"], valueItemId)))
                    throw new BadInput($"ValueItemId '{valueItemId}' does not name a value item");
                link["Id"] = Guid.NewGuid().ToString();
                Collection("valueItemExtLinks").Add(link);
            }
            return Ok();
        }

        private static List<JObject> Links(JToken body)
        {
            var links = body is JArray array ? array.OfType<JObject>().ToList() : body is JObject one ? new List<JObject> { one } : null;
            if (links == null || links.Count == 0)
                throw new BadInput("A link is required");
            if (links.Any(l => string.IsNullOrEmpty((string)l["ExtLinkId"])))
                throw new BadInput("ExtLinkId is required");
            return links.Select(l => (JObject)l.DeepClone()).ToList();
        }

        #endregion
    }
}
