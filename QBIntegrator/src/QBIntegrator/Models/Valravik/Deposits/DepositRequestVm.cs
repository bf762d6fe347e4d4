using QBIntegrator.Models.Valravik.Names;

namespace QBIntegrator.Models.Valravik.Deposits
{
    /// <summary>
    /// Deposit request with the payor and the number of the check received.
    /// </summary>
    public class DepositRequestVm : CheckDepositRequestBaseVm
    {
        public NameMinVm Payor { get; set; }
        public string CheckNumber { get; set; }
    }
}
