/*
 * Declares one paged read that returns TimesAndValuesView rows wrapped in a PageResponseModel.
 */
using QBIntegrator.Models;
using QBIntegrator.Needles;
using QBIntegrator.Needles.Interfaces;

namespace QBIntegrator.Buisness
{
    public interface IValueHelper
    {
        PageResponseModel<TimesAndValuesView> GetValues(int pageIndex, int totalPages);
    }
}
