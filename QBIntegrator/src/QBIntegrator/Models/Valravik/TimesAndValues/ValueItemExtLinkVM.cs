using QBIntegrator.Models.Enums;
using System;

namespace QBIntegrator.Models.Valravik.TimesAndValues
{
    /// <summary>
    /// Links a value item to a record in an outside program by ExtLinkId, scoped by CompanyId.
    /// </summary>
    public class ValueItemExtLinkVM
    {
        public Guid Id { get; set; }
        public Guid ValueItemId { get; set; }
        public string ExternalProgramId { get; set; }
        public string ExtLinkId { get; set; }
        public ExtLinkProgramType ExtProgramType { get; set; }
        public ExtLinkSyncStatus SyncStatus { get; set; }
    }
}
