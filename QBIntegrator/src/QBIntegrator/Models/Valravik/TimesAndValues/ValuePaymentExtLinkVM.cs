/*
 * Ties a value payment and its value item to an external record by ExtLinkId. It keeps the link
 * type, external program type, sync status, transaction line id and company id as plain values.
 */
using System;
using QBIntegrator.Models.Enums;

namespace QBIntegrator.Models.Valravik.TimesAndValues
{
    public class ValuePaymentExtLinkVM
    {
        public Guid Id { get; set; }

        public Guid ValuePaymentId { get; set; }

        public Guid ValueItemId { get; set; }

        public string ExtLinkId { get; set; }

        public ExtLinkType LinkType { get; set; }

        public ExtLinkProgramType ExtProgramType { get; set; }

        public ExtLinkSyncStatus SyncStatus { get; set; }

        public string TxnLineId { get; set; }

        public string CompanyId { get; set; }
    }
}
