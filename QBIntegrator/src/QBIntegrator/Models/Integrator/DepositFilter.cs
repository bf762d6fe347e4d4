/*
 * Adds a payor text filter to the shared FiltersBase criteria.
 */
namespace QBIntegrator.Models.Integrator
{
    public class DepositFilter : FiltersBase
    {
        public string Payor { get; set; }
    }
}
