/*
 * Enumerations shared by the integrator's models. Most members take implicit ordinals in
 * declaration order, so inserting or reordering a member changes the numeric value of every member
 * after it. Description attributes hold display text that is separate from the member name.
 */
using System.ComponentModel;

namespace QBIntegrator.Models.Enums
{
    /// <summary>
    /// NA is 0, Draft 1, Submitted 2 and Approved 3.
    /// </summary>
    public enum ApprovalStatus
    {
        [Description("N/A")]
        NA,

        [Description("Draft")]
        Draft,

        [Description("Submitted")]
        Submitted,

        [Description("Approved")]
        Approved,
    }

    [System.Text.Json.Serialization.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum Billed
    {
        /// <summary>
        /// Implicit ordinals: NotApplicable is 0 and TrustPending is 4.
        /// </summary>
        NotApplicable,
        NotInvoiced,
        Pending,
        Invoiced,
        TrustPending
    }

    /// <summary>
    /// Deleted is 0, Pending 1 and Posted 2. The check and deposit helpers send the literal string
    /// Pending as a status filter, which matches this member's name.
    /// </summary>
    public enum CheckAndDepositStatus
    {
        /// <summary>
        /// Deleted / Rejected by the user by Approval Process
        /// </summary>
        [Description("Deleted ")]
        Deleted,

        /// <summary>
        /// Check/Deposit requests pending in Check register
        /// </summary>
        [Description("Pending")]
        Pending,

        /// <summary>
        /// Posted within checks & Deposit
        /// </summary>
        [Description("Posted")]
        Posted
    }

    public enum CreditDebit
    {
        /// <summary>
        /// Credit is 0 and Debit is 1.
        /// </summary>
        Credit,
        Debit,
    }

    /// <summary>
    /// CaseNumber is 0, AltCaseNumber1 is 1 and AltCaseNumber2 is 2.
    /// </summary>
    public enum DefaultCaseNumberType
    {
        CaseNumber,
        AltCaseNumber1,
        AltCaseNumber2
    }

    /// <summary>
    /// Unknown is 0 and is the default value of an unassigned field of this type;
    /// DigitalDisbursements is 12.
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
        // Should always match Valravik version
        Active,
        /// <summary>
        /// Active is 0, so a default-initialized value reads as Active.
        /// </summary>
        Delinked,
        Deleted,
    }

    public enum ExtLinkType
    {
        // Should always match Valravik version
        Undefined,
        /// <summary>
        /// With Undefined at 0, QBCustomer is 1, QBVendor 2, QBCheck 3 and QBDeposit 4.
        /// </summary>
        QBCustomer,
        QBVendor,
        QBCheck,
        QBDeposit,
        UndefinedCheck,
        LawPayPerson,
        LawPayOrganization,
        LawPayTransaction,
        MailChimpName,
        DigitalDisbursementsProgram,
        DigitalDisbursementsPayment,
        DigitalDisbursementsAdjustment
    }

    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so a default value is Unknown.
        /// </summary>
        Unknown,
        Male,
        Female,
    }

    public enum OrderTimesAndValuesBy
    {
        /// <summary>
        /// Code is 0 and CasePrimaryStaff is the last member, at 33.
        /// </summary>
        Code,
        Provider,
        Memo,
        TotalAmount,
        Due,
        HasLien,
        Staff,
        Duration,
        StartDate,
        BillableTime,
        IsBillable,
        BillTo,
        Activity,
        Task,
        Rate,
        Comment,
        Increment,
        StartServiceDate,
        StopServiceDate,
        Reduction,
        SettlementMemo,
        Category,
        ExpenseCode,
        Reference,
        Reference2,
        Party,
        BillDate,
        StaffCreated,
        StaffModified,
        DateCreated,
        DateModified,
        Case,
        ApprovalStatus,
        CasePrimaryStaff
    }

    public enum SearchResponseType
    {
        /// <summary>
        /// Case is 0, Name 1 and Intake 2.
        /// </summary>
        Case,
        Name,
        Intake
    }

    public enum SortOrder
    {
        /// <summary>
        /// The check and deposit helpers send ToString() of this value, so the query carries "Asc"
        /// or "Desc".
        /// </summary>
        Asc,
        Desc,
    }

    public enum TaskBilling
    {
        /// <summary>
        /// Hour is 0 and Task is 1.
        /// </summary>
        Hour,
        Task
    }

    public enum TimesAndValuesType
    {
        /// <summary>
        /// Value is 0 and Time is 1.
        /// </summary>
        Value,
        Time
    }

    /// <summary>
    /// UTBMS code that can be applied on expenses as of 3/7/2022
    /// Only the name of the codes are to be used when submitting data to VALRAVIK
    /// Based on description, website will map to appropriate UTBMS code when exporting as LEDES
    /// </summary>
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum UtbmsExpenseCode
    {
        /// <summary>
        /// The Newtonsoft StringEnumConverter writes these by name, so X101 appears in JSON as
        /// "X101" rather than 1. Declaration order, not the code number, sets each ordinal: X309 is
        /// declared before X307, so X309 is 59 and X307 is 60.
        /// </summary>
        [Description("Expenses")]
        X100,
        [Description("Copies/Blowbacks/Printing-Black & White (Internal)")]
        X101,
        [Description("Copies/Blowbacks/Printing-Color (Internal)")]
        X102,
        [Description("Copy Service (External)")]
        X103,
        [Description("Special Handling Copying/Scanning/Imaging (Internal)")]
        X104,
        [Description("Word Processing")]
        X105,
        [Description("Facsimile")]
        X106,
        [Description("Telephone-Local")]
        X107,
        [Description("Telephone-Long Distance")]
        X108,
        [Description("Telephone-Mobile")]
        X109,
        [Description("Conference Call/Video Call/Webinar Charges")]
        X110,
        [Description("Online Legal Research")]
        X111,
        [Description("Delivery Services/Messengers")]
        X112,
        [Description("Postage")]
        X113,
        [Description("Local Travel")]
        X114,
        [Description("Out-of-Town Travel")]
        X115,
        [Description("Meals")]
        X116,
        [Description("Court and Governmental Agency Fees")]
        X117,
        [Description("Eviction Costs")]
        X118,
        [Description("Foreclosure Costs")]
        X119,
        [Description("Title Insurance Costs")]
        X120,
        [Description("Immigration Costs")]
        X121,
        [Description("Late Fees")]
        X122,
        [Description("Publication Costs")]
        X123,
        [Description("Publications/Books/Treatises")]
        X124,
        [Description("ATE Premiums/Insurance")]
        X125,
        [Description("Witness Fees")]
        X126,
        [Description("Deposition Transcripts")]
        X127,
        [Description("Trial Transcripts")]
        X128,
        [Description("Trial Exhibits")]
        X129,
        [Description("Medical Records Costs")]
        X130,
        [Description("Medical Records Analysis")]
        X131,
        [Description("Medical Record Service Provider Fees")]
        X132,
        [Description("Private Investigators, Investigative Reports and Investigation Fees")]
        X133,
        [Description("Arbitrators/Mediators")]
        X134,
        [Description("Local Counsel")]
        X135,
        [Description("Appraiser/Appraisal Fees")]
        X136,
        [Description("Experts, Consultants, Other Vendors and Professionals")]
        X137,
        [Description("Litigation Support Vendors")]
        X138,
        [Description("Translation")]
        X139,
        [Description("Special Purpose Location/Office Rental")]
        X140,
        [Description("Special Purpose Moving and Storage Fees")]
        X141,
        [Description("Settlement Costs")]
        X142,
        [Description("Bank Fees")]
        X143,
        [Description("Drawings")]
        X200,
        [Description("Patent and Trademark Records")]
        X201,
        [Description("Patent and Trademark Searching and Monitoring")]
        X202,
        [Description("Patent and Trademark Prosecution Application Official Fees, Excluding Prosecution Post-Issuance and Opposition Fees")]
        X203,
        [Description("Patent and Trademark Prosecution Post-Issuance (Patent Maintenance and Trademark Renewal) Fees, Excluding Prosecution Application and Opposition Fees")]
        X204,
        [Description("Official Fees, Patent and Trademark Opposition Fees, Excluding Prosecution (Application or Post-Issuance) Fees")]
        X205,
        [Description("IP Annuity Payments")]
        X206,
        [Description("IP Holdbacks")]
        X207,
        [Description("Discovery/eDiscovery Collection-Forensic")]
        X300,
        [Description("Discovery/eDiscovery Collection-Third Party")]
        X301,
        [Description("Discovery/eDiscovery Culling & Filtering")]
        X302,
        [Description("Bates Stamping/ Control Numbers")]
        X303,
        [Description("Discovery/eDiscovery Review and Analysis")]
        X304,
        [Description("Discovery/eDiscovery Privilege Review Culling and Log Creation")]
        X305,
        [Description("Discovery/eDiscovery Document Production Creation and Preparation")]
        X306,
        [Description("Discovery/eDiscovery Evidence/Exhibit Creation and Preparation")]
        X309,
        [Description("Electronic Media Cost")]
        X307,
        [Description("Discovery/eDiscovery Technical Services-Other")]
        X308,
        [Description("Software License/User Access Fee")]
        X400,
        [Description("Subscription Fee")]
        X401,
        [Description("Transaction Fee")]
        X402,
        [Description("Hardware Costs")]
        X403,
        [Description("Hosting Fees- Internal")]
        X404,
        [Description("Data Storage Fees- Internal")]
        X405,
        [Description("Other")]
        X999
    }

    public enum ValueCodeFilterType
    {
        /// <summary>
        /// None is 0, so a default value applies no filter category.
        /// </summary>
        None,
        Fees,
        Costs
    }

    /// <summary>
    /// LEDES Export value code types
    /// </summary>
    public enum ValueCodeType
    {
        /// <summary>
        /// Ordinals follow the declaration order: AttorneyFees is 0, CaseExpenses 1, and so on up
        /// to Trust at 16.
        /// </summary>
        AttorneyFees,
        CaseExpenses,
        ClientDisbursement,
        Damages,
        DebtPay,
        DueToFirm,
        Escrow,
        FixedFees,
        Insurance,
        Lien,
        Miscellaneous,
        Refund,
        SettlementAmount,
        Subrogation,
        Time,
        Travel,
        Trust
    }
}
