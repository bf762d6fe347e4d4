/*
 * Contract for reading QuickBooks bills page by page. Vendors, reference number and bill date are
 * all optional filters, and an iteratorId string is taken for paging.
 */
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Quickbooks;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.Repositories
{
    public interface IQBBillRepository
    {
        ListContinuationTokenModel<QBBill> GetQBBillsByFilter(List<string> vendors = null, string refNo = "", DateTime? billDate = null, string iteratorId = "");
    }
}
