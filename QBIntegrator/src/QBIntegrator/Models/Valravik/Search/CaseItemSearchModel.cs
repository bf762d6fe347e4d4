/*
 * Case search card extended with a party count.
 */
namespace QBIntegrator.Models.Valravik.Search
{
    public class CaseItemSearchModel : CaseItemSearchBaseModel
    {
        public int PartyCount { get; set; }
    }
}
