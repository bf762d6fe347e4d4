/*
 * Contract that adds a QuickBooks payment method and returns a QBPaymentMethod.
 */
using SelteTia.Models.Quickbooks;

namespace QBIntegrator.Models.Interfaces.Repositories
{
    public interface IPaymentRepository
    {
        QBPaymentMethod AddPaymentMethod(QBPaymentMethod qBAccount);
    }
}
