/*
 * Name search card extended with a party flag, the party's case and intake counts, and the name's
 * external links.
 */
using QBIntegrator.Models.Valravik.Names;
using System.Collections.Generic;

namespace QBIntegrator.Models.Valravik.Search
{
    public class NameItemSearchModel : NameItemSearchBaseModel
    {
        public bool IsParty { get; set; }
        public PartySearchModel PartyMetadata { get; set; }
        public List<NameExtLinkVm> NameExtLinks { get; set; }
    }
}
