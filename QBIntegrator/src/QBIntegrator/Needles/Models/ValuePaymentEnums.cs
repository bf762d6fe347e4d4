/*
 * Holds enums for value payments and their external links. Several match enums elsewhere in names
 * and values but are distinct types, so a value moves between them only by cast or by name.
 */
namespace QBIntegrator.Needles.Models
{
    /// <summary>
    /// Unknown takes 0, so QuickBooksDesktop is 1 and QuickBooksOnline is 2, the same numbers as in
    /// ExternalProgramType.
    /// </summary>
    public enum ExtLinkProgramType
    {
        Unknown,
        QuickBooksDesktop,
        QuickBooksOnline,
        QuickBooksWindows,
        Juris,
        PCLaw,
        TimeSlips,
        Outlook,
        Sage50,
        IIF,
        LawPay,
        MailChimp,
        DigitalDisbursements
    }

    public enum ExtLinkSyncStatus
    {
        Active = 0,
        Delinked = 1,
        Deleted = 2
    }

    /// <summary>
    /// Values 0 to 5 match ValueLinkType member for member; values 6 to 12 have no counterpart
    /// there.
    /// </summary>
    public enum ExtLinkType
    {
        Undefined = 0,
        QBCustomer = 1,
        QBVendor = 2,
        QBCheck = 3,
        QBDeposit = 4,
        UndefinedCheck = 5,
        LawPayPerson = 6,
        LawPayOrganization = 7,
        LawPayTransaction = 8,
        MailChimpName = 9,
        DigitalDisbursementsProgram = 10,
        DigitalDisbursementsPayment = 11,
        DigitalDisbursementsAdjustment = 12
    }

    public enum ValuePaymentMethod
    {
        Check,
        CreditCard,
        Cash,
        ACH,
        Zelle,
        PayPal,
        Venmo,
        EMasterCard,
        PhysicalMasterCard,
        EPrepaidDebitCard,
        PhysicalDebitCard,
        Other
    }

    /// <summary>
    /// Implicit values run from Submitted 0 to Denied 9, so inserting a member renumbers every
    /// member after it.
    /// </summary>
    public enum ValuePaymentStatus
    {
        Submitted,
        Approved,
        NotApproved,
        Initiated,
        Successful,
        Partial,
        Unsuccessful,
        Expired,
        Locked,
        Denied
    }

    public enum ValueTransactionType
    {
        Payment,
        Adjustment
    }

    public enum CreditDebit
    {
        Credit,
        Debit
    }
}
