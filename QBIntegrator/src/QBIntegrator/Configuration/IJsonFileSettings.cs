/*
 * Declares get and set accessors for the integrator's stored settings. These cover the sync
 * interval, the QuickBooks file and company, the company id, the auto-sync flags, the last-sync
 * timestamps, account links, page size and client key. Every getter has a setter of the same type.
 */
using SelteTia;
using SelteTia.Logging;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Configuration
{
    public interface IJsonFileSettings
    {
        #region Fields 
        int GetSyncTimeInterval();
        string GetQuickBooksFile();
        string GetQBCompanyName();
        bool GetQBSetupWizard();
        string GetVALRAVIKCompanyId();
        bool GetAutuSyncChecks();
        bool GetAutoSyncDeposit();
        bool GetAutoSyncNames();
        bool GetQBTransactionCombinePayee();
        /// <summary>
        /// DateTime is a non-nullable value type, so implementations must return some value even
        /// before any sync has been stored.
        /// </summary>
        DateTime GetLastCheckSync();
        DateTime GetLastNameSync();
        List<MdlAccount> GetAccountLinks();
        int GetPageSize();
        string GetClientKey();
        void SetSyncTimeInterval(int syncTimeInterval);
        void SetQuickBooksFile(string quickBooksFile);
        void SetQBCompanyName(string qBCompanyName);
        void SetQBSetupWizard(bool qBSetupWizard);
        void SetVALRAVIKCompanyId(string valraVikCompanyId);
        void SetAutuSyncChecks(bool autuSyncChecks);
        void SetAutoSyncDeposit(bool autoSyncDeposit);
        void SetAutoSyncNames(bool autoSyncNames);
        void SetQBTransactionCombinePayee(bool qBTransactionCombinePayee);
        void SetLastCheckSync(DateTime lastCheckSync);
        void SetLastNameSync(DateTime lastNameSync);
        void SetAccountLinks(List<MdlAccount> accountLinks);
        void SetPageSize(int pageSize);
        void SetClientKey(string clientKey);
        #endregion

    }
}
