/*
 * Contract for finding value payment links by external id, loading payments by Guid, updating one
 * payment, and deleting value items by Guid.
 */
using QBIntegrator.Models.Valravik.TimesAndValues;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.Helpers
{
    public interface IValuePaymentHelper
    {
        List<ValuePaymentExtLinkVM> GetValuePaymentExtLinks(List<string> externalIds);
        List<ValuePayment> GetValuePaymentsByIds(List<Guid> ids);
        void UpdateValuePayment(ValuePayment payment);
        void DeleteValueItems(List<Guid> valueItemIds);
    }
}
