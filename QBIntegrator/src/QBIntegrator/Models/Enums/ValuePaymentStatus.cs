/*
 * Names the states a value payment can be in, each pinned to an explicit integer from 0 to 9.
 */
namespace QBIntegrator.Models.Enums
{
    public enum ValuePaymentStatus
    {
        Submitted = 0,
        Approved = 1,
        NotApproved = 2,
        Initiated = 3,
        Successful = 4,
        Partial = 5,
        Unsuccessful = 6,
        Expired = 7,
        Locked = 8,
        Denied = 9,
    }
}
