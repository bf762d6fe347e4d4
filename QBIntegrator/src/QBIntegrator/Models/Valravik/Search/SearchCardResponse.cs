/*
 * Base for search result cards, adding a result type to the inherited Guid Id.
 */
using QBIntegrator.Models.Enums;

namespace QBIntegrator.Models.Valravik.Search
{
    public class SearchCardResponse : IdBaseModel
    {
        public SearchResponseType ResultType { get; set; }
        public string CardTitle { get; }
    }
}
