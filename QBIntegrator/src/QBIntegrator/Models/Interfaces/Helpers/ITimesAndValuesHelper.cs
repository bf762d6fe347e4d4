/*
 * Contract for reading times and values, creating value items and value payments, and linking both
 * to external records. GetTimesAndValues pages by index and returns the total page count through
 * its out parameter. The two link lookups page by continuation token instead, which defaults to an
 * empty string.
 */
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.TimesAndValues;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.Helpers
{
    public interface ITimesAndValuesHelper
    {
        List<TimesAndValuesVM> GetTimesAndValues(int pageIndex, out int totalPages, TimesAndValuesFilter timesAndValuesFilter);
        void AddNewValuePaymentLink(ValuePaymentExtLinkVM newValuePaymentLinks);
        TimesAndValuesVM CreateNewValueItem(TimeAndValueCreateVM valueItem);
        void AddNewValueLink(ValueItemExtLinkVM valueLinkModel);
        /// <summary>
        /// Attaches the payment to the existing value item identified by valueId.
        /// </summary>
        void CreateNewValuePayment(Guid valueId, PaymentPatchRequest valuePaymentModel);
        ListContinuationTokenModel<ValueItemExtLinkVM> GetLinkedValueLinks(List<string> externalIds, List<Guid> valueItemIds, string continuationToken = "");
        ListContinuationTokenModel<ValuePaymentExtLinkVM> GetLinkedValuePaymentLinks(List<string> depositLineIds, string continuationToken = "");
    }
}
