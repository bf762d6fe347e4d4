/*
 * Matches the first six members of ExtLinkType, values 0 to 5.
 */
namespace SelteTia.Needles
{
    public enum ValueLinkType
    {
        Undefined = 0,
        QBCustomer = 1,
        QBVendor = 2,
        QBCheck = 3,
        QBDeposit = 4,
        UndefinedCheck = 5
    }
}
