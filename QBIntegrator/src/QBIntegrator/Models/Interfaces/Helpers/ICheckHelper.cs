/*
 * Contract for paging, deleting and updating check requests. Pages are read by filter plus a
 * continuation token, which defaults to null for the first page. Requests are identified by Guid
 * for deletion but by string for credit and debit account-code updates.
 */
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.Checks;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.Helpers
{
    public interface ICheckHelper
    {
        ListContinuationTokenModel<CheckRequestVm> GetCheckRequests(CheckFilter filters, string continuationToken = null);
        void DeleteCheckRequest(List<Guid> checkRequestIds);
        void UpdateCheckRequests(List<string> checkRequestIds, string creditAccountCode, string debitAccountCode);
    }
}
