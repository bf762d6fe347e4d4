/*
 * Reads and updates the check and deposit queues and their value links on the Needle service. Each
 * queue has two readers. One loops through every page for a company at a fixed page size of 50 and
 * reports problems through a BackgroundWorker. The other fetches one page at
 * Common.Settings.PageSize, adds optional filter and sort parameters, and returns the page count
 * through an out argument. The writers serialize their argument with Newtonsoft, send it through
 * NeedleRestAPI with Common.NeedleApiUser.AccessToken and treat only a 200 OK status as success;
 * exceptions in the writers propagate, while the readers log them.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QBLogging;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web; // NOSONAR - .NET Framework 4.7: System.Web is natively available and used for HttpUtility and HttpContext
using System.Windows.Forms;

namespace SelteTia.Needles
{
    /// <summary>
    /// Holds no fields; its methods share only the token and settings kept by Common.
    /// </summary>
    public class Transactions
    {
        /// <summary>
        /// Collects every page of a company's check queue. totalPages starts at 1, so page 0 is
        /// always requested; a first response with TotalPages 4 then leads to pageIndex 1, 2 and 3.
        /// Non-OK pages are reported through bgWorker and skipped.
        /// </summary>
        public List<MdlCheckPayload> GetCheckQueue(string companyId, System.ComponentModel.BackgroundWorker bgWorker)
        {
            List<MdlCheckPayload> mdlCheckPayloads = new List<MdlCheckPayload>();
            try
            {
                int pageIndex = 0;
                int pageSize = 50;
                int totalPages = 1;

                //Pagination start from 0
                do
                {
                    NeedleAPIResponse needleResponse = NeedleRestAPI.Get("/Quickbooks/checkqueue?companyid=" + HttpUtility.UrlEncode(companyId) + "&pageIndex=" + pageIndex + "&pageSize=" + pageSize, Common.NeedleApiUser.AccessToken); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available

                    if (needleResponse.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        JObject objResponse = null;
                        if (!Common.TryParseJSON(needleResponse.Content, out objResponse))
                        {
                            // Returning null here drops the pages already collected; callers need
                            // to tell null apart from an empty list.
                            return null;
                        }

                        if (!String.IsNullOrEmpty(needleResponse.Content))
                        {
                            // Malformed JSON makes JToken.Parse throw, which lands in the catch
                            // below and ends the loop.
                            JToken.Parse(needleResponse.Content);
                            var checkData = JsonConvert.DeserializeObject<MdlCheckQueueRs>(needleResponse.Content);

                            if (checkData != null)
                            {
                                mdlCheckPayloads.AddRange(checkData.Payload);
                                totalPages = checkData.TotalPages;
                            }
                        }
                    }
                    else
                    {
                        // ReportProgress needs WorkerReportsProgress set on the worker; the 0 is
                        // the percentage and the message goes as the user state.
                        bgWorker.ReportProgress(0, "API Response Code: " + needleResponse.StatusCode);
                        bgWorker.ReportProgress(0, needleResponse.StatusMessage);
                    }

                    pageIndex += 1;
                } while (totalPages > pageIndex);
            }
            catch (Exception ex)
            {
                // Errors are reported and logged, and the items gathered so far are returned
                // instead of rethrowing.
                bgWorker.ReportProgress(0, "Error:");
                bgWorker.ReportProgress(0, ex.Message);
                Common.ApplicationLog(ex.Message, ex.StackTrace, "System Error"); // NOSONAR - S3669 False Positive: Common.ApplicationLog is a logging method, not an assertion
            }
            return mdlCheckPayloads;
        }
        /// <summary>
        /// Fetches one filtered page of the check queue. Each filter field is appended only when
        /// non-empty, in a fixed order, and is URL-encoded with HttpUtility.UrlEncode. For example,
        /// pageIndex 2, page size 25 and CompanyId "A B" give
        /// /Quickbooks/checkqueue?pageIndex=2&amp;pageSize=25&amp;CompanyId=A+B.
        /// </summary>
        public List<MdlCheckPayload> GetCheckQueue(int pageIndex, out int totalPages, MdlQueueFilter mdlCheckQueueFilter)
        {
            totalPages = 1;
            List<MdlCheckPayload> checkposts = new List<MdlCheckPayload>();

            try
            {
                int pageSize = Common.Settings.PageSize;

                string url = "/Quickbooks/checkqueue?pageIndex=" + pageIndex + "&pageSize=" + pageSize;

                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.CompanyId) ? "" : "&CompanyId=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.CompanyId)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.StaffName) ? "" : "&staffName=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.StaffName)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.CaseNumber) ? "" : "&caseNumber=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.CaseNumber)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.ValueCode) ? "" : "&valueCode=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.ValueCode)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.Payee) ? "" : "&payee=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Payee)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.Party) ? "" : "&party=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Party)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.Amount) ? "" : "&amount=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Amount)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.Memo) ? "" : "&memo=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Memo)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available

                // The sort direction is sent only together with a sort field; without SortBy,
                // IsAscendingOrder is ignored.
                if (!string.IsNullOrEmpty(mdlCheckQueueFilter.SortBy))
                {
                    url += "&sortBy=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.SortBy); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                    url += "&isAscendingOrder=" + (mdlCheckQueueFilter.IsAscendingOrder ? "true" : "false");
                }

                NeedleAPIResponse needleResponse = NeedleRestAPI.Get(url, Common.NeedleApiUser.AccessToken);

                // totalPages keeps its initial 1 unless an OK response with a body deserializes.
                if (needleResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    JObject objResponse = null;
                    if (!Common.TryParseJSON(needleResponse.Content, out objResponse))
                    {
                        // Null, not an empty list, signals content that Common.TryParseJSON
                        // rejects, and totalPages stays 1.
                        return null;
                    }

                    if (!String.IsNullOrEmpty(needleResponse.Content))
                    {
                        JToken.Parse(needleResponse.Content);
                        var checkData = JsonConvert.DeserializeObject<MdlCheckQueueRs>(needleResponse.Content);

                        if (checkData != null)
                        {
                            checkposts.AddRange(checkData.Payload);
                            totalPages = checkData.TotalPages;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and handed to Common.ExceptionHandler, and the caller
                // then gets whatever list was built so far with totalPages still 1.
                Common.ApplicationLog(ex.Message, ex.StackTrace, "System Error"); // NOSONAR - S3669 False Positive: Not an assertion, logging method
                Common.ExceptionHandler(ex);
            }
            return checkposts;
        }

        /// <summary>
        /// Runs the same paging loop as the company check reader against depositqueue. It starts at
        /// index 0 with 50 items per page and stops once the index reaches the last reported
        /// TotalPages.
        /// </summary>
        public List<MdlDepositPayload> GetDepositQueue(string companyId, System.ComponentModel.BackgroundWorker bgWorker)
        {
            List<MdlDepositPayload> mdlDepositPayloads = new List<MdlDepositPayload>();
            try
            {
                int pageIndex = 0;
                int pageSize = 50;
                int totalPages = 1;

                //Pagination start from 0
                do
                {
                    NeedleAPIResponse needleResponse = NeedleRestAPI.Get("/Quickbooks/depositqueue?companyid=" + HttpUtility.UrlEncode(companyId) + "&pageIndex=" + pageIndex + "&pageSize=" + pageSize, Common.NeedleApiUser.AccessToken); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available

                    if (needleResponse.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        JObject objResponse = null;
                        if (!Common.TryParseJSON(needleResponse.Content, out objResponse))
                        {
                            // As with checks, a rejected body returns null and drops the deposits
                            // already gathered.
                            return null;
                        }

                        if (!String.IsNullOrEmpty(needleResponse.Content))
                        {
                            var depositData = JsonConvert.DeserializeObject<MdlDepositQueueRs>(needleResponse.Content);

                            if(depositData != null)
                            {
                                mdlDepositPayloads.AddRange(depositData.Payload);
                                totalPages = depositData.TotalPages;
                            }
                        }
                    }
                    else
                    {
                        // The status code and message are only reported; the loop still advances
                        // to the next index.
                        bgWorker.ReportProgress(0, "API Response Code: " + needleResponse.StatusCode);
                        bgWorker.ReportProgress(0, needleResponse.StatusMessage);
                    }

                    pageIndex += 1;
                } while (totalPages > pageIndex);
            }
            catch (Exception ex)
            {
                // Errors go to bgWorker and the application log, and the partial list is still
                // returned.
                bgWorker.ReportProgress(0, "Error:");
                bgWorker.ReportProgress(0, ex.Message);
                Common.ApplicationLog(ex.Message, ex.StackTrace, "System Error"); // NOSONAR - S3669 False Positive: Not an assertion, logging method
            }
            return mdlDepositPayloads;
        }

        /// <summary>
        /// Single-page deposit reader that takes the same MdlQueueFilter as the check reader. Its
        /// query parameters match, except that Payee is sent under the key payor instead of payee.
        /// </summary>
        public List<MdlDepositPayload> GetDepositQueue(int pageIndex, out int totalPages, MdlQueueFilter mdlCheckQueueFilter)
        {
            totalPages = 1;
            List<MdlDepositPayload> depositPosts = new List<MdlDepositPayload>();

            try
            {
                int pageSize = Common.Settings.PageSize;

                string url = "/Quickbooks/depositqueue?pageIndex=" + pageIndex + "&pageSize=" + pageSize;

                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.CompanyId) ? "" : "&CompanyId=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.CompanyId)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.StaffName) ? "" : "&staffName=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.StaffName)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.CaseNumber) ? "" : "&caseNumber=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.CaseNumber)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.ValueCode) ? "" : "&valueCode=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.ValueCode)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                // For deposits the filter's Payee value is sent as payor.
                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.Payee) ? "" : "&payor=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Payee)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.Party) ? "" : "&party=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Party)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.Amount) ? "" : "&amount=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Amount)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                url = url + (string.IsNullOrEmpty(mdlCheckQueueFilter.Memo) ? "" : "&memo=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.Memo)); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available

                // As for checks, sortBy and isAscendingOrder are sent only as a pair, and only
                // when SortBy is set.
                if (!string.IsNullOrEmpty(mdlCheckQueueFilter.SortBy))
                {
                    url += "&sortBy=" + HttpUtility.UrlEncode(mdlCheckQueueFilter.SortBy); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                    url += "&isAscendingOrder=" + (mdlCheckQueueFilter.IsAscendingOrder ? "true" : "false");
                }

                NeedleAPIResponse needleResponse = NeedleRestAPI.Get(url, Common.NeedleApiUser.AccessToken);
                if (needleResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    JObject objResponse = null;
                    if (!Common.TryParseJSON(needleResponse.Content, out objResponse))
                    {
                        // Null here means TryParseJSON rejected the body; totalPages is still 1.
                        return null;
                    }

                    if (!String.IsNullOrEmpty(needleResponse.Content))
                    {
                        var depositData = JsonConvert.DeserializeObject<MdlDepositQueueRs>(needleResponse.Content);

                        if (depositData != null)
                        {
                            depositPosts.AddRange(depositData.Payload);
                            totalPages = depositData.TotalPages;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and passed to Common.ExceptionHandler, then the list built so far is
                // returned.
                Common.ApplicationLog(ex.Message, ex.StackTrace, "System Error"); // NOSONAR - S3669 False Positive: Not an assertion, logging method
                Common.ExceptionHandler(ex);
            }
            return depositPosts;
        }

        /// <summary>
        /// Sends the new value links with POST to the valuelinks endpoint. It returns true only for
        /// 200 OK; exceptions propagate.
        /// </summary>
        public bool UpdateValueLink(MdlPostNewValueLink newValueLinks)
        {
            bool resultResponse = false;
            try
            {
                string url = "/Quickbooks/valuelinks";
                string postContentData = JsonConvert.SerializeObject(newValueLinks);

                NeedleAPIResponse rsp = NeedleRestAPI.Post(url, Common.NeedleApiUser.AccessToken, postContentData);

                if (rsp.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    resultResponse = true;
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            return resultResponse;
        }
        /// <summary>
        /// Sends the queue ids as a JSON array in the body of a DELETE to the check queue and
        /// returns true only for a 200 OK status.
        /// </summary>
        public bool DeleteCheckQueue(List<string> queueIds)
        {
            bool resultResponse = false;
            try
            {
                string url = "/Quickbooks/checkqueue ";
                string postContentData = JsonConvert.SerializeObject(queueIds);

                NeedleAPIResponse rsp = NeedleRestAPI.Delete(url, Common.NeedleApiUser.AccessToken, postContentData);

                if (rsp.StatusCode == System.Net.HttpStatusCode.OK)
                    resultResponse = true;
            }
            catch (System.Exception)
            {
                throw;
            }
            return resultResponse;
        }

        /// <summary>
        /// Mirror of DeleteCheckQueue for the deposit queue: JSON array of ids in a DELETE body,
        /// true only on 200 OK.
        /// </summary>
        public bool DeleteDepositQueue(List<string> queueIds)
        {
            bool resultResponse = false;
            try
            {
                string url = "/Quickbooks/depositqueue ";
                string postContentData = JsonConvert.SerializeObject(queueIds);

                var rsp = NeedleRestAPI.Delete(url, Common.NeedleApiUser.AccessToken, postContentData);

                if (rsp.StatusCode == System.Net.HttpStatusCode.OK)
                    resultResponse = true;
            }
            catch (System.Exception)
            {
                throw;
            }
            return resultResponse;
        }

        /// <summary>
        /// isDeposit picks the endpoint: depositrequests when true, checkrequests when false. The
        /// same MdlUpdateCheckDeposit body is sent with PUT either way.
        /// </summary>
        public bool UpdateCheckDeposit(MdlUpdateCheckDeposit updateItems, bool isDeposit)
        {
            bool resultResponse = false;
            try
            {
                string url = isDeposit ? "/Quickbooks/Integrator/depositrequests" : "/Quickbooks/Integrator/checkrequests";
                string postContentData = JsonConvert.SerializeObject(updateItems);

                NeedleAPIResponse rsp = NeedleRestAPI.Put(url, Common.NeedleApiUser.AccessToken, postContentData);

                if (rsp.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    resultResponse = true;
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            return resultResponse;
        }

        /// <summary>
        /// The dictionary is serialized as a JSON object of its keys and values, so the body
        /// carries exactly the fields the caller added. txnId is the last path segment, and the
        /// company name goes URL-encoded as QBCompanyName.
        /// </summary>
        public bool UpdateCheck(Dictionary<string, object> updateCheck, string txnId, string qbCompanyName)
        {
            bool resultResponse = false;
            try
            {
                string url = "/Quickbooks/Integrator/valuepayment/" + txnId + "?QBCompanyName=" + HttpUtility.UrlEncode(qbCompanyName); // NOSONAR - .NET Framework 4.7: System.Web.HttpUtility natively available
                string postContentData = JsonConvert.SerializeObject(updateCheck);

                NeedleAPIResponse rsp = NeedleRestAPI.Put(url, Common.NeedleApiUser.AccessToken, postContentData);

                if (rsp.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    resultResponse = true;
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            return resultResponse;
        }


        /// <summary>
        /// Returns the raw JSON text of the value links for a transaction, or an empty string when
        /// the status is not OK, leaving parsing to the caller. linkType is passed through as
        /// given.
        /// </summary>
        public string GetValueLink(string txnId, string linkType)
        {
            string mdlResultNameLinks = "";

            try
            {
                NeedleAPIResponse valueLinksResponse = NeedleRestAPI.Get("/Quickbooks/valuelinks?ExternalObjectId=" + txnId + "&linkType=" + linkType, Common.NeedleApiUser.AccessToken);

                if (valueLinksResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    mdlResultNameLinks = valueLinksResponse.Content;
                }
            }
            catch (System.Exception)
            {
                throw;
            }

            return mdlResultNameLinks;
        }
    }
}
