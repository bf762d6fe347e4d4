/*
 * Adds a payee text filter to the shared FiltersBase criteria.
 */
namespace QBIntegrator.Models.Integrator
{
    public class CheckFilter : FiltersBase
    {
        public string Payee { get; set; }
    }
}
