/*
 * Contract that returns one page of value views for a given page index and page count.
 */
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.TimesAndValues;

namespace QBIntegrator.Models.Interfaces.Helpers
{
    public interface IValueHelper
    {
        PageResponseModel<TimesAndValuesView> GetValues(int pageIndex, int totalPages);
    }
}
