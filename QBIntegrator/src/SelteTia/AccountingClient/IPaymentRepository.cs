/*
 * Declares adding a payment method; the call returns a QBPaymentMethod.
 */
using SelteTia.Models;

namespace SelteTia.AccountingClient
{
    public interface IPaymentRepository
    {
        QBPaymentMethod AddPaymentMethod(QBPaymentMethod qBAccount);
    }
}
