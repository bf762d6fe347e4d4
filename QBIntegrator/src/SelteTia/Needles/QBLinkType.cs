namespace SelteTia.Needles
{
    /// <summary>
    /// Type of QuickBooks link to work on
    /// </summary>
    public enum QBLinkType
    {
        /// <summary>
        /// Undefined is zero, so an unset link type reads as Undefined.
        /// </summary>
        Undefined = 0,
        QBCustomer = 1,
        QBVendor = 2,
        QBCheck = 3,
        QBDeposit = 4
    }
}
