using System.Collections.Generic;

namespace QBIntegrator.Models.Valravik.Deposits
{
    /// <summary>
    /// New credit and debit accounts for the listed deposit requests.
    /// </summary>
    public class UpdateDepositRequest : UpdateCheckDepositBaseRequest
    {
        public List<string> DepositRequestIds { get; set; }
    }
}
