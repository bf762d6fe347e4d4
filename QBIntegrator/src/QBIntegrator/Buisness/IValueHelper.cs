/*
 * Contract for fetching one page of times-and-values rows as display views.
 */
using QBIntegrator.Models;
using QBIntegrator.Needles;

namespace QBIntegrator.Buisness
{
    public interface IValueHelper
    {
        PageResponseModel<TimesAndValuesView> GetValues(int pageIndex, int totalPages);
    }
}
