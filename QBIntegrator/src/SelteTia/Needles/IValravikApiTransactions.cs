/*
 * Declares the Valravik API calls for check and deposit queues, value links, and account codes on
 * requests.
 */
using QBIntegrator.Needles.Models;
using SelteTia.Needles;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SelteTia.Needles
{
    public interface IValravikApiTransactions
    {
        /// <summary>
        /// Each queue has two overloads: one takes a company id and a BackgroundWorker; the other
        /// is paged, takes a filter and returns the page count through totalPages.
        /// </summary>
        List<MdlCheckPayload> GetCheckQueue(String companyId, BackgroundWorker bgWorker);
        List<MdlCheckPayload> GetCheckQueue(int pageIndex, out Int32 totalPages, MdlQueueFilter mdlCheckQueueFilter);
        List<MdlDepositPayload> GetDepositQueue(String companyId, BackgroundWorker bgWorker);
        List<MdlDepositPayload> GetDepositQueue(int pageIndex, out Int32 totalPages, MdlQueueFilter mdlCheckQueueFilter);
        Boolean UpdateValueLink(MdlPostNewValueLink newValueLinks);
        Boolean DeleteCheckQueue(List<String> queueIds);
        Boolean DeleteDepositQueue(List<String> queueIds);
        Boolean UpdateCheckDeposit(MdlUpdateCheckDeposit updateItems, Boolean isDeposit);
        /// <summary>
        /// Takes field values as a dictionary of names to objects, along with the transaction id
        /// and the company name.
        /// </summary>
        Boolean UpdateCheck(Dictionary<string, object> updateCheck, string txnId, string qbCompanyName);
        String GetValueLink(String txnId, String linkType);
        void UpdateCheckRequests(List<String> checkRequestIds, String creditAccountCode, String debitAccountCode);
        void UpdateDepositRequests(List<String> depositRequestIds, String creditAccountCode, String debitAccountCode);
    }
}
