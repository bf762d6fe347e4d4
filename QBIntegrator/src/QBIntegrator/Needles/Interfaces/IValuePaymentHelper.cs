/*
 * Declares the value-payment calls that CheckHelper uses: find external links by external ids,
 * load payments by id, save one payment, and delete value items in a batch.
 */
using QBIntegrator.Configuration;
using QBIntegrator.Needles.Helpers;
using QBIntegrator.Needles.Models;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Needles.Interfaces
{
    public interface IValuePaymentHelper
    {
        List<ValuePaymentExtLinkVM> GetValuePaymentExtLinks(List<string> externalIds);
        List<ValuePayment> GetValuePaymentsByIds(List<Guid> ids);
        void UpdateValuePayment(ValuePayment payment);
        void DeleteValueItems(List<Guid> valueItemIds);
    }
}
