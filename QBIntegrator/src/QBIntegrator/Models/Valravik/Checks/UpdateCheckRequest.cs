using System.Collections.Generic;

namespace QBIntegrator.Models.Valravik.Checks
{
    /// <summary>
    /// New credit and debit accounts for the listed check requests.
    /// </summary>
    public class UpdateCheckRequest : UpdateCheckDepositBaseRequest
    {
        public List<string> CheckRequestIds { get; set; }
    }
}
