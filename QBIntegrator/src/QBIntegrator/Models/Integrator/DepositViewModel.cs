/*
 * A deposit row: every CheckDepositViewModel field plus payor name and a check number string.
 */
namespace QBIntegrator.Models.Integrator
{
    public class DepositViewModel : CheckDepositViewModel
    {
        public NameMinViewModel Payor { get; set; }
        public string CheckNo { get; set; }
    }
}
