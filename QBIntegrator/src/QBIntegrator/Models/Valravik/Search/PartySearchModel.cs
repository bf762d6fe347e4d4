/*
 * Holds case and intake counts for a party search result.
 */
namespace QBIntegrator.Models.Valravik.Search
{
    public class PartySearchModel
    {
        public int CaseCount { get; set; }
        public int IntakeCount { get; set; }
    }
}
