/*
 * Defines the enums for time and value entries: approval, billing state, sort field and direction,
 * UTBMS expense codes and value code kinds. Billed and UtbmsExpenseCode carry Newtonsoft's
 * StringEnumConverter, so in JSON they travel as member names. The other enums use Newtonsoft's
 * default numeric form unless serializer settings say otherwise. Description attributes attach
 * display text to some members.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel;

namespace QBIntegrator.Needles
{
    /// <summary>
    /// Each Description text equals its member name except NA, which shows as "N/A". Values run
    /// from NA 0 to Approved 3.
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
        Approved
    }

    /// <summary>
    /// With StringEnumConverter, TrustPending is written as "TrustPending" rather than 4. Renaming
    /// a member therefore changes the JSON, while reordering the members does not.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum Billed
    {
        NotApplicable,
        NotInvoiced,
        Pending,
        Invoiced,
        TrustPending
    }

    /// <summary>
    /// Matches QBIntegrator.Needles.Models.CreditDebit in names and values (Credit 0, Debit 1), but
    /// the two are separate types.
    /// </summary>
    public enum CreditDebit
    {
        Credit,
        Debit
    }

    /// <summary>
    /// Members take implicit values in declaration order, from Code 0 to CasePrimaryStaff 33.
    /// Appending a member keeps the existing numbers; inserting one shifts every later number.
    /// </summary>
    public enum OrderTimesAndValuesBy
    {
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

    /// <summary>
    /// Asc is 0 and Desc is 1.
    /// </summary>
    public enum SortOrder
    {
        Asc,
        Desc
    }

    public enum TaskBilling
    {
        Hour,
        Task
    }

    public enum TimesAndValuesType
    {
        Value,
        Time
    }

    /// <summary>
    /// The numbers are explicit and contiguous from 0 to 68, but they follow declaration order
    /// rather than the code. X309 is 59, which places it before X307 at 60 and X308 at 61, so code
    /// that sorts or maps by number sees X309 ahead of X307. The JSON converter writes names such
    /// as "X101", so the numbers matter where a value is stored or compared as an integer.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum UtbmsExpenseCode
    {
        /// <summary>
        /// X100 holds 0, which is also the value of any UtbmsExpenseCode field that is never set.
        /// </summary>
        [Description("Expenses")]
        X100 = 0,
        [Description("Copies/Blowbacks/Printing-Black & White (Internal)")]
        X101 = 1,
        [Description("Copies/Blowbacks/Printing-Color (Internal)")]
        X102 = 2,
        [Description("Copy Service (External)")]
        X103 = 3,
        [Description("Special Handling Copying/Scanning/Imaging (Internal)")]
        X104 = 4,
        [Description("Word Processing")]
        X105 = 5,
        [Description("Facsimile")]
        X106 = 6,
        [Description("Telephone-Local")]
        X107 = 7,
        [Description("Telephone-Long Distance")]
        X108 = 8,
        [Description("Telephone-Mobile")]
        X109 = 9,
        [Description("Conference Call/Video Call/Webinar Charges")]
        X110 = 10,
        [Description("Online Legal Research")]
        X111 = 11,
        [Description("Delivery Services/Messengers")]
        X112 = 12,
        [Description("Postage")]
        X113 = 13,
        [Description("Local Travel")]
        X114 = 14,
        [Description("Out-of-Town Travel")]
        X115 = 15,
        [Description("Meals")]
        X116 = 16,
        [Description("Court and Governmental Agency Fees")]
        X117 = 17,
        [Description("Eviction Costs")]
        X118 = 18,
        [Description("Foreclosure Costs")]
        X119 = 19,
        [Description("Title Insurance Costs")]
        X120 = 20,
        [Description("Immigration Costs")]
        X121 = 21,
        [Description("Late Fees")]
        X122 = 22,
        [Description("Publication Costs")]
        X123 = 23,
        [Description("Publications/Books/Treatises")]
        X124 = 24,
        [Description("ATE Premiums/Insurance")]
        X125 = 25,
        [Description("Witness Fees")]
        X126 = 26,
        [Description("Deposition Transcripts")]
        X127 = 27,
        [Description("Trial Transcripts")]
        X128 = 28,
        [Description("Trial Exhibits")]
        X129 = 29,
        [Description("Medical Records Costs")]
        X130 = 30,
        [Description("Medical Records Analysis")]
        X131 = 31,
        [Description("Medical Record Service Provider Fees")]
        X132 = 32,
        [Description("Private Investigators, Investigative Reports and Investigation Fees")]
        X133 = 33,
        [Description("Arbitrators/Mediators")]
        X134 = 34,
        [Description("Local Counsel")]
        X135 = 35,
        [Description("Appraiser/Appraisal Fees")]
        X136 = 36,
        [Description("Experts, Consultants, Other Vendors and Professionals")]
        X137 = 37,
        [Description("Litigation Support Vendors")]
        X138 = 38,
        [Description("Translation")]
        X139 = 39,
        [Description("Special Purpose Location/Office Rental")]
        X140 = 40,
        [Description("Special Purpose Moving and Storage Fees")]
        X141 = 41,
        [Description("Settlement Costs")]
        X142 = 42,
        [Description("Bank Fees")]
        X143 = 43,
        /// <summary>
        /// The 200 series starts at 44, directly after X143 at 43.
        /// </summary>
        [Description("Drawings")]
        X200 = 44,
        [Description("Patent and Trademark Records")]
        X201 = 45,
        [Description("Patent and Trademark Searching and Monitoring")]
        X202 = 46,
        [Description("Patent and Trademark Prosecution Application Official Fees, Excluding Prosecution Post-Issuance and Opposition Fees")]
        X203 = 47,
        [Description("Patent and Trademark Prosecution Post-Issuance (Patent Maintenance and Trademark Renewal) Fees, Excluding Prosecution Application and Opposition Fees")]
        X204 = 48,
        [Description("Official Fees, Patent and Trademark Opposition Fees, Excluding Prosecution (Application or Post-Issuance) Fees")]
        X205 = 49,
        [Description("IP Annuity Payments")]
        X206 = 50,
        [Description("IP Holdbacks")]
        X207 = 51,
        [Description("Discovery/eDiscovery Collection-Forensic")]
        X300 = 52,
        [Description("Discovery/eDiscovery Collection-Third Party")]
        X301 = 53,
        [Description("Discovery/eDiscovery Culling & Filtering")]
        X302 = 54,
        [Description("Bates Stamping/ Control Numbers")]
        X303 = 55,
        [Description("Discovery/eDiscovery Review and Analysis")]
        X304 = 56,
        [Description("Discovery/eDiscovery Privilege Review Culling and Log Creation")]
        X305 = 57,
        [Description("Discovery/eDiscovery Document Production Creation and Preparation")]
        X306 = 58,
        /// <summary>
        /// X309 sits out of numeric order here, so its value 59 is lower than X307's 60.
        /// </summary>
        [Description("Discovery/eDiscovery Evidence/Exhibit Creation and Preparation")]
        X309 = 59,
        [Description("Electronic Media Cost")]
        X307 = 60,
        [Description("Discovery/eDiscovery Technical Services-Other")]
        X308 = 61,
        [Description("Software License/User Access Fee")]
        X400 = 62,
        [Description("Subscription Fee")]
        X401 = 63,
        [Description("Transaction Fee")]
        X402 = 64,
        [Description("Hardware Costs")]
        X403 = 65,
        [Description("Hosting Fees- Internal")]
        X404 = 66,
        [Description("Data Storage Fees- Internal")]
        X405 = 67,
        /// <summary>
        /// X999 is last at 68, so a code added before it would renumber X999.
        /// </summary>
        [Description("Other")]
        X999 = 68
    }

    /// <summary>
    /// None is 0, so an unset field of this type reads as None.
    /// </summary>
    public enum ValueCodeFilterType
    {
        None,
        Fees,
        Costs
    }

    /// <summary>
    /// Members are listed alphabetically with implicit values from AttorneyFees 0 to Trust 16.
    /// Adding a member in its alphabetical place renumbers every member after it.
    /// </summary>
    public enum ValueCodeType
    {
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

    /// <summary>
    /// Has the same members and values as QBIntegrator.Needles.Models.ValueTransactionType (Payment
    /// 0, Adjustment 1), but as a separate type.
    /// </summary>
    public enum ValueTransactionType
    {
        Payment,
        Adjustment
    }
}
