using QBIntegrator.Models.Valravik.Names;

namespace QBIntegrator.Models.Valravik.Case
{
    /// <summary>
    /// A case with its party and the name billed, as the case-number preview returns them.
    /// </summary>
    public class CasePartyResponseModel
    {
        public CaseMinVm Case { get; set; }
        public PartyNameMinVm Party { get; set; }
        public NameMinVm BillTo { get; set; }
    }
}
