/*
 * A check row: every CheckDepositViewModel field plus the payee's name record.
 */
namespace QBIntegrator.Models.Integrator
{
    public class CheckViewModel : CheckDepositViewModel
    {
        public NameMinViewModel Payee { get; set; }
    }
}
