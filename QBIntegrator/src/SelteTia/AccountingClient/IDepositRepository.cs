/*
 * Declares deposit creation and update, plus a lookup by id that returns a list.
 */
using SelteTia.Models;
using System.Collections.Generic;

namespace SelteTia.AccountingClient
{
    public interface IDepositRepository
    {
        List<QBDeposit> GetDepositById(string depositId);
        QBDeposit CreateDeposit(QBDeposit depositRequest);
        QBDeposit UpdateDeposit(QBDeposit depositRequest);
    }
}
