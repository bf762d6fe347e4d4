/*
 * Wraps the Needle REST endpoints under /Quickbooks for party search, the name queue, name links
 * and name updates, plus the mini-directory lookup. Each method builds a relative URL and sends it
 * through NeedleRestAPI with Common.NeedleApiUser.AccessToken. It then either returns the raw
 * NeedleAPIResponse or deserializes its JSON with Newtonsoft into model lists. The paged readers
 * loop with a page index starting at 0 and use the TotalPages from each response to decide whether
 * to fetch again. The state they share is what Common holds: the access token and, for one
 * overload, the configured page size.
 */
using QBLogging;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web; // NOSONAR - .NET Framework 4.7: System.Web is natively available and used for HttpUtility and HttpContext
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace SelteTia.Needles
{
    /// <summary>
    /// Holds no fields, so any instance serves; every call reads the token from
    /// Common.NeedleApiUser at call time.
    /// </summary>
    public class Names
    {
        /// <summary>
        /// Fetches every page of a party search and flattens the results into one list of MdlParty.
        /// For searchType "case" it reads the parties nested under each case payload; for "name" it
        /// reads one party per payload. Any other value still sends the request but adds nothing
        /// and leaves totalPages at 1, so only page 0 is requested.
        /// </summary>
        public List<MdlParty> SearchProviders(string companyId, string searchType, string search)
        {
            List<MdlParty> mdlParties = new List<MdlParty>();
            try
            {
                // totalPages starts at 1 so the do-while body runs once before any count is known;
                // a first response with TotalPages 3 then leads to requests for pageIndex 0, 1 and
                // 2.
                int pageIndex = 0;
                int pageSize = 50;
                int totalPages = 1;

                //Pagination start from 0
                do
                {
                    // searchType goes into the path unencoded; search is escaped as a path segment.
                    string url = "/Quickbooks/search/" + searchType + "/" + Uri.EscapeDataString(search) + "?pageIndex=" + pageIndex + "&pageSize=" + pageSize;
                    // With a company id, the companyid parameter is placed ahead of the paging
                    // parameters; otherwise the URL built above is used unchanged.
                    if (!string.IsNullOrEmpty(companyId))
                    {
                        url = "/Quickbooks/search/" + searchType + "/" + Uri.EscapeDataString(search) + "?companyid=" + HttpUtility.UrlEncode(companyId) + "&pageIndex=" + pageIndex + "&pageSize=" + pageSize; // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                    }
                    NeedleAPIResponse needleResponse = NeedleRestAPI.Get(url, Common.NeedleApiUser.AccessToken);

                    // A non-OK status adds nothing and keeps the current totalPages, so the loop
                    // still moves on to the next index if earlier pages promised more.
                    if (needleResponse.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        JObject objResponse = null;
                        // When Common.TryParseJSON reports failure the method returns null instead
                        // of the partial list, so callers must handle null as well as an empty
                        // list; the parsed object itself is not used further.
                        if (!Common.TryParseJSON(needleResponse.Content, out objResponse))
                        {
                            return null;
                        }

                        if (!String.IsNullOrEmpty(needleResponse.Content))
                        {
                            if (searchType == "case")
                            {
                                var mdlSearchByCase = JsonConvert.DeserializeObject<MdlSearchByCaseRs>(needleResponse.Content);

                                if (mdlSearchByCase != null)
                                {
                                    // Each page overwrites TotalPages, so the last response read
                                    // decides when the loop ends.
                                    totalPages = mdlSearchByCase.TotalPages;
                                    foreach (var casePayload in mdlSearchByCase.Payload)
                                    {
                                        if (casePayload.PartyNames != null)
                                        {
                                            foreach (var party in casePayload.PartyNames)
                                            {
                                                // The party object from the response is extended in
                                                // place with the case-level external links before it
                                                // is added.
                                                MdlParty mdlPartyItem = party.PartyName;
                                                if (party.NameExternalLink != null && party.NameExternalLink.Count > 0)
                                                {
                                                    mdlPartyItem.NameExternalLink.AddRange(party.NameExternalLink);
                                                }
                                                mdlParties.Add(mdlPartyItem);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (searchType == "name")
                            {
                                var mdlSearchByName = JsonConvert.DeserializeObject<MdlSearchByNameRs>(needleResponse.Content);

                                if (mdlSearchByName != null)
                                {
                                    totalPages = mdlSearchByName.TotalPages;
                                    foreach (var namePayload in mdlSearchByName.Payload)
                                    {
                                        MdlParty mdlPartyItem = namePayload.NameBasicWithProvider;
                                        if (namePayload.NameExternalLinks != null && namePayload.NameExternalLinks.Count > 0)
                                        {
                                            mdlPartyItem.NameExternalLink.AddRange(namePayload.NameExternalLinks);
                                        }
                                        mdlParties.Add(mdlPartyItem);
                                    }
                                }
                            }
                        }
                    }

                    // The index advances even after a failed or empty page, so such a page is
                    // skipped, not retried.
                    pageIndex += 1;
                } while (totalPages > pageIndex);
            }
            catch (Exception)
            {
                // Exceptions reach the caller unchanged, unlike GetNameQueue, which reports them
                // and returns what it has.
                throw;
            }
            return mdlParties;
        }

        /// <summary>
        /// Reads every page of one company's name queue, 50 items per request, and reports non-OK
        /// statuses and errors through bgWorker instead of throwing. bgWorker must have
        /// WorkerReportsProgress enabled, since BackgroundWorker.ReportProgress throws otherwise.
        /// The 0 passed is the percentage, and the text travels as the user state.
        /// </summary>
        public List<MdlNameQueuePayload> GetNameQueue(string companyId, System.ComponentModel.BackgroundWorker bgWorker)
        {
            List<MdlNameQueuePayload> mdlNameQueuePayloads = new List<MdlNameQueuePayload>();
            try
            {
                int pageIndex = 0;
                int pageSize = 50;
                int totalPages = 1;

                //Pagination start from 0
                do
                {
                    NeedleAPIResponse needleResponse = NeedleRestAPI.Get("/Quickbooks/namequeue?companyid=" + HttpUtility.UrlEncode(companyId) + "&pageIndex=" + pageIndex + "&pageSize=" + pageSize, Common.NeedleApiUser.AccessToken); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available

                    if (needleResponse.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        JObject objResponse = null;
                        if (!Common.TryParseJSON(needleResponse.Content, out objResponse))
                        {
                            return null;
                        }

                        if (!String.IsNullOrEmpty(needleResponse.Content))
                        {
                            var nameData = JsonConvert.DeserializeObject<MdlNameQueueRs>(needleResponse.Content);

                            if (nameData != null)
                            {
                                mdlNameQueuePayloads.AddRange(nameData.Payload);
                                // The count from this page replaces the initial 1; a response with
                                // TotalPages 0 or 1 ends the loop after pageIndex 0.
                                totalPages = nameData.TotalPages;
                            }
                        }
                    }
                    else
                    {
                        bgWorker.ReportProgress(0, "API Response Code: " + needleResponse.StatusCode);
                        bgWorker.ReportProgress(0, needleResponse.StatusMessage); // NOSONAR - .NET Framework 4.7: HTML decoding not essential for log output
                    }

                    pageIndex += 1;
                } while (totalPages > pageIndex);
            }
            catch (Exception ex)
            {
                // After an exception the method still returns the items gathered from pages read
                // before the failure.
                bgWorker.ReportProgress(0, "Error:");
                bgWorker.ReportProgress(0, ex.Message);
                Common.ApplicationLog(ex.Message, ex.StackTrace, "System Error"); // NOSONAR - S3669 False Positive: Not an assertion, logging method
            }
            return mdlNameQueuePayloads;
        }

        /// <summary>
        /// Single-page overload for callers that do their own paging. It fetches pageIndex using
        /// Common.Settings.PageSize and hands back the server's TotalPages through totalPages.
        /// totalPages stays 1 when the status is not OK, the body is empty or an exception occurs.
        /// No company filter is sent.
        /// </summary>
        public List<MdlNameQueuePayload> GetNameQueue(int pageIndex, out int totalPages)
        {
            totalPages = 1;
            List<MdlNameQueuePayload> mdlNameQueuePayloads = new List<MdlNameQueuePayload>();

            try
            {
                int pageSize = Common.Settings.PageSize;
                string url = "/Quickbooks/namequeue?pageIndex=" + pageIndex + "&pageSize=" + pageSize;

                NeedleAPIResponse needleResponse = NeedleRestAPI.Get(url, 
                    Common.NeedleApiUser.AccessToken);

                if (needleResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    JObject objResponse = null;
                    if (!Common.TryParseJSON(needleResponse.Content, out objResponse))
                    {
                        // Returns null for content TryParseJSON rejects, with totalPages still 1.
                        return null;
                    }

                    if (!String.IsNullOrEmpty(needleResponse.Content))
                    {
                        var nameData = JsonConvert.DeserializeObject<MdlNameQueueRs>(needleResponse.Content);

                        if (nameData != null)
                        {
                            mdlNameQueuePayloads.AddRange(nameData.Payload);
                            totalPages = nameData.TotalPages;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and passed to Common.ExceptionHandler, and the caller
                // then receives the empty list.
                Common.ApplicationLog(ex.Message, ex.StackTrace, "System Error"); // NOSONAR - S3669 False Positive: Not an assertion, logging method
                Common.ExceptionHandler(ex);
            }
            return mdlNameQueuePayloads;
        }

        /// <summary>
        /// Returns the raw response for links to an external object, leaving status checks to the
        /// caller. linkType is 1 when isCustomer is true and 2 otherwise, so a customer list id 80
        /// gives ExternalObjectId=80&amp;linkType=1.
        /// </summary>
        public NeedleAPIResponse GetNameLink(string listId, bool isCustomer)
        {
            try
            {
                NeedleAPIResponse nameLinksResponse = NeedleRestAPI.Get("/Quickbooks/namelinks?ExternalObjectId=" + listId + "&linkType=" + (isCustomer ? 1 : 2), Common.NeedleApiUser.AccessToken);

                return nameLinksResponse;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Serializes the new link model with Newtonsoft and POSTs it to the namelinks endpoint;
        /// the response is returned without checking its status.
        /// </summary>
        public NeedleAPIResponse AddNameLink(MdlPostNewNameLink newNameLinks)
        {
            try
            {
                string url = "/Quickbooks/namelinks";
                string postContentData = JsonConvert.SerializeObject(newNameLinks);

                NeedleAPIResponse rsp = NeedleRestAPI.Post(url, Common.NeedleApiUser.AccessToken, postContentData);

                return rsp;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same endpoint as AddNameLink, but sent with PUT and carrying the update model.
        /// </summary>
        public NeedleAPIResponse UpdateNameLink(MdlPostUpdateNameLink updateNameLinks)
        {
            try
            {
                string url = "/Quickbooks/namelinks";
                string postContentData = JsonConvert.SerializeObject(updateNameLinks);

                NeedleAPIResponse rsp = NeedleRestAPI.Put(url, Common.NeedleApiUser.AccessToken, postContentData);

                return rsp;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// ListId forms the last path segment and the company name travels URL-encoded as
        /// ExtProgramId; the serialized MdlNameUpdate is sent with PUT.
        /// </summary>
        public NeedleAPIResponse UpdateName(MdlNameUpdate updateName, string ListId, string qbCompanyName)
        {
            try
            {
                string url = "/Quickbooks/Integrator/Name/" + ListId + "?ExtProgramId=" + HttpUtility.UrlEncode(qbCompanyName); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                string postContentData = JsonConvert.SerializeObject(updateName);

                NeedleAPIResponse rsp = NeedleRestAPI.Put(url, Common.NeedleApiUser.AccessToken, postContentData);

                return rsp;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public NeedleAPIResponse UnlinkName(string nameLinkId)
        {
            try
            {
                string url = "/Quickbooks/namelinks";
                // The body is built by hand and lists the single id under ItemsToDelete, rather
                // than serializing a model.
                var postContentData = "{\"ItemsToDelete\": [\"" + nameLinkId + "\"],}";

                NeedleAPIResponse rsp = NeedleRestAPI.Put(url, Common.NeedleApiUser.AccessToken, postContentData);

                return rsp;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Serializes the id list to a JSON array such as ["q1","q2"] and sends it as the body of a
        /// DELETE. It returns true only for a 200 OK status, so any other status, including other
        /// 2xx codes, gives false.
        /// </summary>
        public bool DeleteNameQueue(List<string> queueIds)
        {
            bool resultResponse = false;
            try
            {
                string url = "/Quickbooks/namequeue";
                string postContentData = JsonConvert.SerializeObject(queueIds);                

                NeedleAPIResponse rsp = NeedleRestAPI.Delete(url, Common.NeedleApiUser.AccessToken, postContentData);

                if (rsp.StatusCode == System.Net.HttpStatusCode.OK)
                    resultResponse = true;
            }
            catch (Exception)
            {
                throw;
            }
            return resultResponse;
        }


        /// <summary>
        /// Fetches the mini-directory list for the given entity. A non-OK status or an empty body
        /// yields an empty list, while exceptions propagate.
        /// </summary>
        public List<MdlPrefix> GetMiniDirectories(string entity)
        {
            List<MdlPrefix> prefixList = new List<MdlPrefix>();
            try
            {
                NeedleAPIResponse needleResponse = NeedleRestAPI.Get("/minidirectory/" + entity, Common.NeedleApiUser.AccessToken);

                if (needleResponse.StatusCode == System.Net.HttpStatusCode.OK && !String.IsNullOrEmpty(needleResponse.Content))
                {
                    prefixList = JsonConvert.DeserializeObject<List<MdlPrefix>>(needleResponse.Content);
                }

                return prefixList;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}   
