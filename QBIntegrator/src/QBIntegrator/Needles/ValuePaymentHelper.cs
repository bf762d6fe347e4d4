/*
 * Reads value payments and their external-id links from the API in batches, patches payment
 * fields, and deletes value items. Both list readers split their ids with ChunkBy into groups of
 * batchSize. Each group becomes one GET whose query carries all of its ids through AddParameters,
 * and the results are appended in group order.
 */
using QBIntegrator.ClientHelpers.ApiService;
using QBIntegrator.Extensions;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Valravik.TimesAndValues;
using System;
using System.Collections.Generic;

namespace QBIntegrator.Needles
{
    public class ValuePaymentHelper : IValuePaymentHelper
    {
        private readonly IValravikAPIService _valravikAPIService;
        /// <summary>
        /// Group size passed to ChunkBy; each group costs one request.
        /// </summary>
        private readonly int batchSize = 20;
        private readonly string GetValuePaymentExtLinksUrl = "accounting/valuepaymentextlink";
        private readonly string GetValuePaymentUrl = "payments";
        private readonly string PatchValuePaymentUrl = "payments";
        private readonly string TimesAndValuesUrl = "timesandvalues";

        public ValuePaymentHelper(IValravikAPIService valravikAPIService)
        {
            _valravikAPIService = valravikAPIService;
        }

        public List<ValuePaymentExtLinkVM> GetValuePaymentExtLinks(List<string> externalIds)
        {
            var extLinks = new List<ValuePaymentExtLinkVM>();
            foreach (var idChunk in externalIds.ChunkBy(batchSize))
            {
                extLinks.AddRange(GetValuePaymentExtLinkBatch(idChunk));
            }
            return extLinks;
        }

        public void UpdateValuePayment(ValuePayment payment)
        {
            // Builds a JSON Patch with one replace each for Amount, PaidBy, PaidTo and Reference,
            // so every call writes all four fields even when only one has changed.
            var patchDocument = new Microsoft.AspNetCore.JsonPatch.JsonPatchDocument<PaymentPatchRequest>();
            Guid? paidBy = null;
            Guid? paidTo = null;

            // A missing party is sent as a null value rather than left out of the patch.
            if (payment.PaidBy != null)
            {
                paidBy = payment.PaidBy.Id;
            }

            if (payment.PaidTo != null)
            {
                paidTo = payment.PaidTo.Id;
            }

            patchDocument.Replace(x => x.Amount, payment.Amount);
            patchDocument.Replace(x => x.PaidBy, paidBy);
            patchDocument.Replace(x => x.PaidTo, paidTo);
            patchDocument.Replace(x => x.Reference, payment.Reference);

            var url = $"{PatchValuePaymentUrl}/{payment.Id}";

            _valravikAPIService.PatchDataToApi(url, patchDocument);
        }

        public void DeleteValueItems(List<Guid> valueItemIds)
        {
            // All ids go to the single timesandvalues endpoint in one call.
            _valravikAPIService.DeleteDataToApi(TimesAndValuesUrl, valueItemIds);
        } 
        
        public List<ValuePayment> GetValuePaymentsByIds(List<Guid> ids)
        {
            var extLinks = new List<ValuePayment>();
            foreach (var idChunk in ids.ChunkBy(batchSize))
            {
                extLinks.AddRange(GetValuePaymentBatch(idChunk));
            }
            return extLinks;
        }

        /// <summary>
        /// Returns only the Results of one response; no continuation token is followed, and an
        /// empty result gives an empty list.
        /// </summary>
        List<ValuePayment> GetValuePaymentBatch(List<Guid> ids)
        {
            var urlById = GetValuePaymentUrl.AddParameters("ids", ids);
            var map = new List<ValuePayment>();

            var valueItems = _valravikAPIService.GetDataFromAPI<Models.Valravik.ListContinuationTokenModel<ValuePayment>>(urlById);
            if (valueItems.Results.Count > 0)
            {
                map.AddRange(valueItems.Results);
            }

            return map;
        }

        /// <summary>
        /// Same pattern for links keyed by external id; the Results are copied into a new list.
        /// </summary>
        private List<ValuePaymentExtLinkVM> GetValuePaymentExtLinkBatch(List<string> externalIds)
        {
            var map = new List<ValuePaymentExtLinkVM>();

            var urlByQbTid = GetValuePaymentExtLinksUrl.AddParameters("externalId", externalIds);

            var linkedItems = _valravikAPIService.GetDataFromAPI<Models.Valravik.ListContinuationTokenModel<ValuePaymentExtLinkVM>>(urlByQbTid);
            map.AddRange(linkedItems.Results);

            return map;
        }
    }
}
