/*
 * Declares the accounting-client operations for deposits and checks: paged, filtered reads;
 * posting the chosen rows; updating account codes on requests; and a feature check.
 */
using SelteTia.Needles;
using QBIntegrator.Models;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Orchestration
{
    public interface IQBClient
    {
        /// <summary>
        /// All twelve parameters are optional; a call that passes none sends an empty string for
        /// each of the nine text filters, 1 for sortOrder, 0 for pageIndex and 10 for totalPages.
        /// </summary>
        PageResponseModel<MdlDepositView> GetDespositsFromApi
        (
             String companyId = "",
            String staffName = "",
            String caseNumber = "",
            String valueCode = "",
            String payee = "",
            String party = "",
            String amount = "",
            String memo = "",
            String sortBy = "",
            int sortOrder = 1,
            int pageIndex = 0,
            int totalPages = 10
        );
        /// <summary>
        /// Takes the same parameters and defaults as GetDespositsFromApi but returns check views
        /// instead of deposit views.
        /// </summary>
        PageResponseModel<MdlCheckView> FillChecks
        (
             String companyId = "",
            String staffName = "",
            String caseNumber = "",
            String valueCode = "",
            String payee = "",
            String party = "",
            String amount = "",
            String memo = "",
            String sortBy = "",
            int sortOrder = 1,
            int pageIndex = 0,
            int totalPages = 10
        );
        void PostDepositsToQB(List<MdlDepositView> mdlDepositsToProcess, List<MdlDepositView> mdlDepositViews);
        /// <summary>
        /// Mirrors PostDepositsToQB, with an extra combinePayee flag between the two lists.
        /// </summary>
        void PostChecksToQB(List<MdlCheckView> mdlChecksToProcess, Boolean combinePayee, List<MdlCheckView> mdlCheckViews);
        void UpdateAccountCodesForCheckRequests(List<String> checkRequestIds, String creditAccountCode, String debitAccountCode);
        void UpdateAccountCodesForDepositRequests(List<String> depositRequestIds, String creditAccountCode, String debitAccountCode);
        bool IsValueTabSupported();
    }
}
