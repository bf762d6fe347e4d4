using QBIntegrator.Models.Valravik.Names;

namespace QBIntegrator.Models.Valravik.Checks
{
    /// <summary>
    /// Check request with the payee the check is written to.
    /// </summary>
    public class CheckRequestVm : CheckDepositRequestBaseVm
    {
        public NameMinVm Payee { get; set; }
    }
}
