/*
 * Contract for managing links between names and QuickBooks records. It adds and updates links and
 * clears queue entries by id. It also searches names, and reads a name together with up to a given
 * count of its cases.
 */
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.Case;
using QBIntegrator.Models.Valravik.Names;
using SelteTia.Needles;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.Helpers
{
    public interface INameHelper
    {
        void AddNameLink(MdlPostNewNameLink newNameLinks);
        void UpdateNameLink(MdlPostUpdateNameLink updateNameLinks);
        void DeleteNameQueue(List<string> queueIds);
        ListContinuationTokenModel<NameLinkGridVm> SearchNames(string companyId, string searchType, string searchCriteria, string continuationToken);
        /// <summary>
        /// Returns a ListContinuationTokenModel but takes no continuation token. SearchNames and
        /// GetLinkedNamesByQBCompany do take one, so callers can request the following pages.
        /// </summary>
        ListContinuationTokenModel<NameExtLinkVm> GetNameExtLink(Guid nameId, QBLinkType linkType, string qBCompanyName);
        ListContinuationTokenModel<NameExtLinkVm> GetLinkedNamesByQBCompany(string qBCompanyName, string continuationToken = "");
        NameBasicViewModel GetNameById(Guid nameId);
        List<CaseMinVm> GetCasesByNameId(Guid nameId, int count);
    }
}
