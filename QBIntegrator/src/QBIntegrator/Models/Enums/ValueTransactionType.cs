/*
 * Marks a value transaction as a payment (0) or an adjustment (1).
 */
namespace QBIntegrator.Models.Enums
{
    public enum ValueTransactionType
    {
        Payment = 0,
        Adjustment = 1,
    }
}
