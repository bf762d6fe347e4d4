/*
 * Wraps the REST calls that read and clear the check and deposit queues, read and post value
 * links, and push check and deposit updates, each sending Common.NeedleApiUser.AccessToken through
 * NeedleRestAPI. Queue reads come in two shapes: a BackgroundWorker version that walks every page,
 * 50 at a time, for one company and reports failures as progress messages, and a single-page
 * version driven by a MdlQueueFilter and Common.Settings.PageSize that hands the page count back
 * to the caller. The bool-returning writes turn HTTP 200 into true and any other status into
 * false, rethrowing exceptions; the two /accounting writes return nothing and log before
 * rethrowing. Bodies are serialized and responses deserialized with Json.NET.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelteTia.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Web;

namespace SelteTia.Needles
{
    /// <summary>
    /// Holds no fields; every method reads the token and settings from Common at call time, so a
    /// token replaced there applies to the next call.
    /// </summary>
    public class ValravikApiTransactions : IValravikApiTransactions
    {
        /// <summary>
        /// Confirm exsitence of the check in the CheckQueue
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="bgWorker"></param>
        /// <returns></returns>
        public List<MdlCheckPayload> GetCheckQueue(string companyId, BackgroundWorker bgWorker)
        {
            // Collects payloads across all pages; if an exception stops the loop, whatever was
            // gathered so far is still returned.
            List<MdlCheckPayload> checkPayloadList = new List<MdlCheckPayload>();
            try
            {
                // totalPages starts at 1 so the do-while always makes the first request, and it is
                // replaced by the server's TotalPages after each good page.
                int pageIndex = 0;
                int pageSize = 50;
                int totalPages = 1;

                do
                {
                    // Page size is fixed at 50 here, unlike the filtered overload, which reads it
                    // from settings.
                    var response = NeedleRestAPI.Get("/Quickbooks/checkqueue?companyid=" + HttpUtility.UrlEncode(companyId) + "&pageIndex=" + pageIndex.ToString() + "&pageSize=" + pageSize.ToString(), Common.NeedleApiUser.AccessToken);

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject o = null;
                        // When Common.TryParseJSON reports failure, the method returns null rather
                        // than the list, dropping pages already read, so callers must handle null
                        // as well as an empty list.
                        if (!Common.TryParseJSON(response.Content, out o))
                        {
                            return null;
                        }
                        
                        if (!string.IsNullOrEmpty(response.Content))
                        {
                            JToken parsedJson = JToken.Parse(response.Content);
                            // The whole body is deserialized into MdlCheckQueueRs; a null Payload
                            // would make AddRange throw ArgumentNullException, which the catch
                            // below reports.
                            var checkQueueRs = JsonConvert.DeserializeObject<MdlCheckQueueRs>(response.Content);
                            if (checkQueueRs != null)
                            {
                                checkPayloadList.AddRange(checkQueueRs.Payload);
                                // The page count is re-read from every page, so the last good
                                // response decides when the loop stops.
                                totalPages = checkQueueRs.TotalPages;
                            }
                        }
                    }
                    else
                    {
                        // A non-200 page is reported and skipped: totalPages keeps its last value
                        // and the loop moves on to the next index.
                        bgWorker.ReportProgress(0, "API Response Code: " + response.StatusCode.ToString());
                        bgWorker.ReportProgress(0, response.StatusMessage);
                    }

                    // Worked example: with TotalPages 3, pages 0, 1 and 2 are requested, then
                    // pageIndex reaches 3 and 3 > 3 ends the loop; with TotalPages 0 or a failed
                    // first page, only page 0 is requested.
                    pageIndex++;
                } while (totalPages > pageIndex);
            }
            catch (Exception ex)
            {
                // The exception is reported to the worker and logged but not rethrown, so the
                // caller gets the partial list.
                bgWorker.ReportProgress(0, "Error:");
                bgWorker.ReportProgress(0, ex.Message);
                Common.ApplicationLog(ex.Message, ex.StackTrace, "System Error");
            }
            return checkPayloadList;
        }

        /// <summary>
        /// Returns one page of the CheckQueue matching the filter
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="totalPages"></param>
        /// <param name="mdlCheckQueueFilter"></param>
        /// <returns></returns>
        public List<MdlCheckPayload> GetCheckQueue(int pageIndex, out int totalPages, MdlQueueFilter mdlCheckQueueFilter)
        {
            // Assigned before the try so the out parameter has a value on every path, including
            // the null return and the catch.
            totalPages = 1;
            List<MdlCheckPayload> checkPayloadList = new List<MdlCheckPayload>();
            try
            {
                int pageSize = Common.Settings.PageSize;
                string url = "/Quickbooks/checkqueue?pageIndex=" + pageIndex.ToString() + "&pageSize=" + pageSize.ToString();
                // Each filter field is appended only when non-empty and is URL-encoded; for
                // example, Payee "A B" with SortBy "amount" and IsAscendingOrder false gives
                // "...&payee=A+B&sortBy=amount&isAscendingOrder=false".
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.CompanyId) ? "" : "&CompanyId=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.CompanyId);
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.StaffName) ? "" : "&staffName=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.StaffName);
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.CaseNumber) ? "" : "&caseNumber=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.CaseNumber);
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.ValueCode) ? "" : "&valueCode=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.ValueCode);
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.Payee) ? "" : "&payee=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Payee);
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.Party) ? "" : "&party=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Party);
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.Amount) ? "" : "&amount=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Amount);
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.Memo) ? "" : "&memo=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Memo);
                // IsAscendingOrder is sent only together with SortBy; without a sort column it is
                // ignored.
                if (!string.IsNullOrEmpty(mdlCheckQueueFilter.SortBy))
                {
                    url += "&sortBy=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.SortBy);
                    url += "&isAscendingOrder=" + (mdlCheckQueueFilter.IsAscendingOrder ? "true" : "false");
                }

                var response = NeedleRestAPI.Get(url, Common.NeedleApiUser.AccessToken);
                // A non-200 status falls through silently, returning an empty list with totalPages
                // left at 1.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject o = null;
                    // Invalid JSON returns null, while the out value stays 1.
                    if (!Common.TryParseJSON(response.Content, out o))
                    {
                        return null;
                    }

                    if (!string.IsNullOrEmpty(response.Content))
                    {
                        JToken parsedJson = JToken.Parse(response.Content);
                        var checkQueueRs = JsonConvert.DeserializeObject<MdlCheckQueueRs>(response.Content);
                        if (checkQueueRs != null)
                        {
                            checkPayloadList.AddRange(checkQueueRs.Payload);
                            // The caller uses this out value to know how many pages it can request
                            // next.
                            totalPages = checkQueueRs.TotalPages;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and handed to Common.ExceptionHandler, then the empty or
                // partly filled list is returned.
                Common.ApplicationLog(ex.Message, ex.StackTrace, "System Error");
                Common.ExceptionHandler(ex);
            }
            return checkPayloadList;
        }

        /// <summary>
        /// Confirm exsitence of the deposit in the DepositQueue
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="bgWorker"></param>
        /// <returns></returns>
        public List<MdlDepositPayload> GetDepositQueue(string companyId, BackgroundWorker bgWorker)
        {
            // Same paging pattern as the check queue overload, deserializing into
            // MdlDepositQueueRs instead.
            List<MdlDepositPayload> checkPayloadList = new List<MdlDepositPayload>();
            try
            {
                int pageIndex = 0;
                int pageSize = 50;
                int totalPages = 1;

                do
                {
                    // Page size is fixed at 50; companyId is URL-encoded.
                    var response = NeedleRestAPI.Get("/Quickbooks/depositqueue?companyid=" + HttpUtility.UrlEncode(companyId) + "&pageIndex=" + pageIndex.ToString() + "&pageSize=" + pageSize.ToString(), Common.NeedleApiUser.AccessToken);

                    // process response
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject o = null;
                        if (!Common.TryParseJSON(response.Content, out o))
                        {
                            // Returns null on unparseable content, discarding deposits already
                            // collected from earlier pages.
                            return null;
                        }

                        if (!string.IsNullOrEmpty(response.Content)) 
                        {
                            // A null Payload would make AddRange throw, which the catch below
                            // reports and logs.
                            var depositQueueRs = JsonConvert.DeserializeObject<MdlDepositQueueRs>(response.Content);
                            if (depositQueueRs != null)
                            {
                                checkPayloadList.AddRange(depositQueueRs.Payload);
                                totalPages = depositQueueRs.TotalPages;
                            }
                        }
                    }
                    else
                    {
                        // A failed page is reported and skipped, and paging continues with the
                        // previous totalPages.
                        bgWorker.ReportProgress(0, "API Response Code: " + response.StatusCode.ToString());
                        bgWorker.ReportProgress(0, response.StatusMessage );
                    }

                    // Worked example: TotalPages 2 requests pages 0 and 1, then 2 > 2 stops the
                    // loop.
                    pageIndex++;
                } while (totalPages > pageIndex);
            }
            catch (Exception ex)
            {
                // Reported and logged but not rethrown; the partial deposit list is returned.
                bgWorker.ReportProgress(0, "Error:");
                bgWorker.ReportProgress(0, ex.Message);
                Common.ApplicationLog(ex.Message, ex.StackTrace, "System Error");
            }
            return checkPayloadList;
        }

        /// <summary>
        /// Returns one page of the DepositQueue matching the filter
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="totalPages"></param>
        /// <param name="mdlCheckQueueFilter"></param>
        /// <returns></returns>
        public List<MdlDepositPayload> GetDepositQueue(int pageIndex, out int totalPages, MdlQueueFilter mdlCheckQueueFilter)
        {
            // Set first so the out parameter is assigned on every exit path.
            totalPages = 1;
            List<MdlDepositPayload> checkPayloadList = new List<MdlDepositPayload>();
            try
            {
                // The filter parameter is named for checks but is the same MdlQueueFilter type the
                // check overload takes.
                int pageSize = Common.Settings.PageSize;
                string url = "/Quickbooks/depositqueue?pageIndex=" + pageIndex.ToString() + "&pageSize=" + pageSize.ToString();
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.CompanyId) ? "" : "&CompanyId=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.CompanyId);
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.StaffName) ? "" : "&staffName=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.StaffName);
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.CaseNumber) ? "" : "&caseNumber=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.CaseNumber);
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.ValueCode) ? "" : "&valueCode=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.ValueCode);
                // For deposits the Payee filter field is sent under the query name "payor",
                // whereas the check queue uses "payee".
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.Payee) ? "" : "&payor=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Payee);
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.Party) ? "" : "&party=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Party);
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.Amount) ? "" : "&amount=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Amount);
                url += string.IsNullOrEmpty(mdlCheckQueueFilter.Memo) ? "" : "&memo=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Memo);
                // Sort direction is appended only when a sort column is given.
                if (!string.IsNullOrEmpty(mdlCheckQueueFilter.SortBy))
                {
                    url += "&sortBy=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.SortBy);
                    url += "&isAscendingOrder=" + (mdlCheckQueueFilter.IsAscendingOrder ? "true" : "false");
                }

                var response = NeedleRestAPI.Get(url, Common.NeedleApiUser.AccessToken);
                // Any non-200 status yields an empty list and totalPages of 1 without logging.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject o = null;
                    if (!Common.TryParseJSON(response.Content, out o))
                    {
                        return null;
                    }

                    if (!string.IsNullOrEmpty(response.Content))
                    {
                        var depositQueueRs = JsonConvert.DeserializeObject<MdlDepositQueueRs>(response.Content);
                        if (depositQueueRs != null)
                        {
                            checkPayloadList.AddRange(depositQueueRs.Payload);
                            totalPages = depositQueueRs.TotalPages;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and passed to Common.ExceptionHandler; the method still returns the list.
                Common.ApplicationLog(ex.Message, ex.StackTrace, "System Error");
                Common.ExceptionHandler(ex);
            }
            return checkPayloadList;
        }

        /// <summary>
        /// Post new Value Links
        /// </summary>
        /// <param name="newValueLinks"></param>
        /// <returns></returns>
        public bool UpdateValueLink(MdlPostNewValueLink newValueLinks)
        {
            // Stays false unless the server answers exactly 200.
            bool updated = false;
            try
            {
                string url = "/Quickbooks/valuelinks";
                // The whole MdlPostNewValueLink is sent as the JSON body of a POST.
                string data = JsonConvert.SerializeObject(newValueLinks);
                var response = NeedleRestAPI.Post(url, Common.NeedleApiUser.AccessToken, data);
                // Only 200 counts as success, so a 201 or 204 reply returns false.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    updated = true;
                }
            }
            catch (Exception)
            {
                // Rethrown with its stack trace intact; nothing is logged here, so the caller owns
                // error handling.
                throw;
            }
            return updated;
        }

        /// <summary>
        /// Remove processed check from Check Queue
        /// </summary>
        /// <param name="queueIds"></param>
        /// <returns></returns>
        public bool DeleteCheckQueue(List<string> queueIds)
        {
            bool updated = false;
            try
            {
                // The ids go in the body of a DELETE request rather than in the URL.
                string url = "/Quickbooks/checkqueue ";
 
                // Serializes to a JSON array of id strings, for example ["1","2"].
                string data = JsonConvert.SerializeObject(queueIds);
                // True only on 200; any other status returns false and leaves the queue entries to
                // the server's handling.
                var response = NeedleRestAPI.Delete(url, Common.NeedleApiUser.AccessToken, data);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    updated = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return updated;
        }

        /// <summary>
        /// Remove processed deposit from Deposit Queue
        /// </summary>
        /// <param name="queueIds"></param>
        /// <returns></returns>
        public bool DeleteDepositQueue(List<string> queueIds)
        {
            bool updated = false;
            try
            {
                // Same DELETE-with-body pattern as the check queue removal.
                string url = "/Quickbooks/depositqueue ";

                // Serializes to a JSON array of deposit queue id strings.
                string data = JsonConvert.SerializeObject(queueIds);
                var response = NeedleRestAPI.Delete(url, Common.NeedleApiUser.AccessToken, data);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    updated = true;
                }
            }
            catch (Exception)
            {
                // Rethrown unchanged, without logging.
                throw;
            }
            return updated;
        }

        /// <summary>
        /// Update the list of Checks and Deposits from the list
        /// </summary>
        /// <param name="updateItems"></param>
        /// <param name="isDeposit"></param>
        /// <returns></returns>
        public bool UpdateCheckDeposit(MdlUpdateCheckDeposit updateItems, bool isDeposit)
        {
            bool updated = false;
            try
            {
                // isDeposit picks the endpoint; the same MdlUpdateCheckDeposit body shape is sent
                // to either one.
                string url = isDeposit ? "/Quickbooks/Integrator/depositrequests" : "/Quickbooks/Integrator/checkrequests";
                string data = JsonConvert.SerializeObject(updateItems);
                // Sent as PUT; only a 200 reply returns true.
                var response = NeedleRestAPI.Put(url, Common.NeedleApiUser.AccessToken, data);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    updated = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return updated;
        }

        /// <summary>
        /// Update a Check or Deposit
        /// </summary>
        /// <param name="updateCheck"></param>
        /// <param name="txnId"></param>
        /// <param name="qbCompanyName"></param>
        /// <returns></returns>
        public bool UpdateCheck(Dictionary<string, object> updateCheck, string txnId, string qbCompanyName)
        {
            bool updated = false;
            try
            {
                // The transaction id becomes a path segment and the company name is URL-encoded
                // into the query string.
                string url = "/Quickbooks/Integrator/valuepayment/" + txnId + "?QBCompanyName=" + HttpUtility.UrlEncode(qbCompanyName);
                // Json.NET writes the dictionary as one JSON object whose keys are the dictionary
                // keys, so only the fields present are sent.
                string data = JsonConvert.SerializeObject(updateCheck);
                var response = NeedleRestAPI.Put(url, Common.NeedleApiUser.AccessToken, data);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    updated = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return updated;
        }

        /// <summary>
        /// Returns the Value Link for the passed in TXN
        /// </summary>
        /// <param name="txnId"></param>
        /// <param name="linkType"></param>
        /// <returns></returns>
        public string GetValueLink(string txnId, string linkType)
        {
            // Returned unchanged for any non-200 status, so callers see "" rather than an
            // exception for a failed lookup.
            string content = ""; 
            try
            {
                // txnId and linkType are appended to the query as given.
                string url = "/Quickbooks/valuelinks?ExternalObjectId=" + txnId + "&linkType=" + linkType;
                var response = NeedleRestAPI.Get(url, Common.NeedleApiUser.AccessToken);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The raw response body is returned; the caller does the deserializing.
                    content = response.Content;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return content;
        }

        /// <summary>
        /// Updates a batch of Checks with the "Exported To" account
        /// </summary>
        /// <param name="checkRequestIds"></param>
        /// <param name="creditAccountCode"></param>
        /// <param name="debitAccountCode"></param>
        public void UpdateCheckRequests(List<string> checkRequestIds, string creditAccountCode, string debitAccountCode)
        {
            try
            {
                // Only the ids and the two account codes are set; QboCompanyId is left unassigned
                // and AccountingIntegrationType keeps its default.
                updateCheckRequest request = new updateCheckRequest();
                request.CheckRequestIds = checkRequestIds;
                request.CreditAccount = creditAccountCode;
                request.DebitAccount = debitAccountCode;

                string url = "/accounting/checkrequests";
                string data = JsonConvert.SerializeObject(request);
                // The response status is not examined, so only thrown exceptions reach the caller.
                var response = NeedleRestAPI.Put(url, Common.NeedleApiUser.AccessToken, data);
            }
            catch (Exception ex)
            {
                // Logged as "API Error" and then rethrown, so the caller still sees the failure.
                Common.ApplicationLog(ex.Message, ex.StackTrace, "API Error");
                throw;
            }
        }

        /// <summary>
        /// Updates a batch of Deposits with the "Exported To" account
        /// </summary>
        /// <param name="depositRequestIds"></param>
        /// <param name="creditAccountCode"></param>
        /// <param name="debitAccountCode"></param>
        public void UpdateDepositRequests(List<string> depositRequestIds, string creditAccountCode, string debitAccountCode)
        {
            try
            {
                // Built the same way as the check request, with DepositRequestIds in place of
                // CheckRequestIds.
                updateDepositRequest request = new updateDepositRequest();
                request.DepositRequestIds = depositRequestIds;
                request.CreditAccount = creditAccountCode;
                request.DebitAccount = debitAccountCode;

                string url = "/accounting/depositrequests";
                string data = JsonConvert.SerializeObject(request);
                // As with checks, the status code is ignored and only exceptions surface.
                var response = NeedleRestAPI.Put(url, Common.NeedleApiUser.AccessToken, data);
            }
            catch (Exception ex)
            {
                // Logged and rethrown unchanged.
                Common.ApplicationLog(ex.Message, ex.StackTrace, "API Error");
                throw;
            }
        }

        /// <summary>
        /// Request body for the check PUT; Json.NET uses the property names as JSON keys, so
        /// renaming them changes the body sent.
        /// </summary>
        private class updateCheckRequest : UpdateBaseRequest
        {
            public List<string> CheckRequestIds { get; set; }
        }

        /// <summary>
        /// Request body for the deposit PUT, differing from the check body only in its id list
        /// name.
        /// </summary>
        private class updateDepositRequest : UpdateBaseRequest
        {
            public List<string> DepositRequestIds { get; set; }
        }

        /// <summary>
        /// Fields shared by both update bodies; it is nested and private, so it is used only within
        /// this class.
        /// </summary>
        private class UpdateBaseRequest
        {
            public string QboCompanyId { get; set; }
            public string CreditAccount { get; set; }
            public string DebitAccount { get; set; }
            /// <summary>
            /// The initializer gives every serialized update this value unless code overwrites it.
            /// </summary>
            public string AccountingIntegrationType { get; set; } = "QuickBooksDesktop";
        }
    }
}
