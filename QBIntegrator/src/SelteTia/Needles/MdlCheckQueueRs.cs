/*
 * Holds the JSON shapes exchanged with the service for queued check requests and for the updates
 * sent back after export. A paged MdlCheckQueueRs carries MdlCheckPayload items, and each payload
 * wraps an MdlCheckRequest that nests payer, payee, party and name objects. MdlCheckView holds one
 * payload as flat string and number fields plus a reference to the payload itself.
 * MdlUpdateCheckDeposit groups MdlItemsToUpdate entries that carry per-item changes. The classes
 * hold no logic; every property is a public get/set that Newtonsoft.Json maps by name.
 */
using System.Collections.Generic;

namespace SelteTia.Needles
{
    using System;
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using QBIntegrator.Needles;
    public class MdlCheckQueueRs
    {
        /// <summary>
        /// Nothing initializes this list, so it stays null when the JSON has no Payload member.
        /// </summary>
        public List<MdlCheckPayload> Payload { get; set; }

        public int PageIndex { get; set; }

        public int PageSize { get; set; }

        public int TotalPages { get; set; }
    }
    public class MdlPaidBy
    {
        public string Id { get; set; }

        /// <summary>
        /// Held as a plain int; the code here gives its values no meaning.
        /// </summary>
        public int CreditDebit { get; set; }

        public string Title { get; set; }
    }
    public class MdlPaidTo
    {
        public string Id { get; set; }

        public string Title { get; set; }
    }
    public class MdlTransactionParty
    {
        public string Id { get; set; }
        public int AgeAtDateOfIncident { get; set; }
        /// <summary>
        /// Typed as object, so it accepts any JSON value; with Newtonsoft's default date handling,
        /// a date-like string arrives as a boxed DateTime, and a missing or null value leaves it
        /// null.
        /// </summary>
        public object DateOfMajority { get; set; }
        public string Incapacity { get; set; }
        public bool Selected { get; set; }
        public bool IsAMinor { get; set; }
        public bool IsIncapacitated { get; set; }
        public bool IsResponsibleForSomeoneElse { get; set; }
        public MdlTransactionNames Name { get; set; }
        public bool OurClient { get; set; }
        public string PCLawMatterId { get; set; }
        /// <summary>
        /// Free-form JSON object; nested objects and arrays inside it arrive as Newtonsoft JObject
        /// and JArray values rather than typed classes.
        /// </summary>
        public Dictionary<string, object> Role { get; set; }
    }
    public class MdlCheckRequest
    {
        public string Id { get; set; }

        /// <summary>
        /// Amount and CheckLimit are doubles, so a currency value such as 0.1 is held only
        /// approximately.
        /// </summary>
        public double Amount { get; set; }

        public double CheckLimit { get; set; }

        public string CreditAccount { get; set; }

        public string DebitAccount { get; set; }

        public string DebitAccountType { get; set; }

        public string Memo { get; set; }

        public MdlPaidBy PaidBy { get; set; }

        public MdlPaidTo PaidTo { get; set; }

        public MdlTransactionParty Party { get; set; }

        public MdlTransactionNames Payee { get; set; }

        public bool ReportIsPending { get; set; }

        /// <summary>
        /// Null when the JSON omits the date or sends null; the same holds for the other nullable
        /// dates below.
        /// </summary>
        public Nullable<System.DateTime> RequestedDate { get; set; }

        public StaffPerson StaffRequested { get; set; }

        public ValueCode ValueCode { get; set; }

        public ValueItem ValueItem { get; set; }

        public PaymentResponse ValuePayment { get; set; }
        public string QBPayeeFullName { get; set; }

        public string QBPartyFullName { get; set; }
        public string CaseNumber { get; set; }
    }
    public class MdlCheckPayload
    {
        public string Id { get; set; }

        public StaffPerson StaffPerson { get; set; }

        public string CompanyId { get; set; }

        public MdlCheckRequest CheckRequest { get; set; }

        public string CreditAccountCode { get; set; }

        public string Comments { get; set; }

        public Nullable<System.DateTime> DateExported { get; set; }

        public Nullable<System.DateTime> DateQueued { get; set; }

        public string CreditAccountType { get; set; }
    }
    public class MdlTransactionNames
    {
        public string Id { get; set; }

        /// <summary>
        /// Provider, Suffix and Prefix accept arbitrary JSON objects, while PrefixEntity,
        /// SuffixEntity and IdCode accept only values that convert to strings, such as strings and
        /// numbers; a nested object there makes deserialization throw.
        /// </summary>
        public Dictionary<string, object> Provider { get; set; }

        public Dictionary<string, object> Suffix { get; set; }

        public bool ShowSuffixWithPrefix { get; set; }

        public Dictionary<string, object> Prefix { get; set; }

        public string AKAFirstName { get; set; }

        public string AKALastName { get; set; }

        /// <summary>
        /// A non-nullable int, so a missing value reads as 0, while an explicit JSON null makes
        /// Newtonsoft throw.
        /// </summary>
        public int ReferenceID { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public bool IsPerson { get; set; }

        public string SSN { get; set; }

        public string FIN { get; set; }

        public bool HasAMinorParty { get; set; }

        public bool Deceased { get; set; }

        public string FullNameWithDeceasedMinor { get; set; }

        public MdlAddress DefaultAddress { get; set; }
        public List<Dictionary<string, object>> Parties { get; set; }

        public Dictionary<string, string> PrefixEntity { get; set; }

        public Dictionary<string, string> SuffixEntity { get; set; }

        public string AKACompanyName { get; set; }

        public Nullable<System.DateTime> DateOfBirth { get; set; }

        public Nullable<System.DateTime> DateOfDeath { get; set; }

        public Dictionary<string, string> IdCode { get; set; }

        public string IdCodeName { get; set; }

        public string FirstPhoneFormatNumber { get; set; }

        public string BusinessEmailAccount { get; set; }
        public string PersonalEmailAccount { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }

        public int MinorPartyCount { get; set; }

        public string FullName { get; set; }

        public string NameLastFirstMiddle { get; set; }

        public List<MdlAddress> Addresses { get; set; }
        public MdlNameExternalLink NameExternalLink { get; set; }
        public string BarNumber { get; set; }
        public int Gender { get; set; }
        public List<Dictionary<string, object>> OnlineAccounts { get; set; }
        public List<MdlPhone> Phones { get; set; }
        public MdlEmail FirstEmail { get; set; }
        public string LastFirstFullName { get; set; }
        public string LastFirstName { get; set; }
        /// <summary>
        /// Starts as an empty list, so it is not null after construction; Newtonsoft's default
        /// object-creation handling reuses this list and appends the JSON items to it.
        /// </summary>
        public List<MdlNameExternalLink> ExtLinks { get; set; } = new List<MdlNameExternalLink>();
    }
    public class MdlCheckView
    {
        public string Id { get; set; }
        public string CompanyId { get; set; }
        public string CreditAccount { get; set; }
        public string Payee { get; set; }
        public string CaseNumber { get; set; }
        public string CaseId { get; set; }
        public string ValueCode { get; set; }
        public string Memo { get; set; }
        public string DebitAccount { get; set; }
        public double Amount { get; set; }
        public string Party { get; set; }
        public string PostResponse { get; set; }
        /// <summary>
        /// PostResponse, IsSelected and IsPosted have no counterpart in MdlCheckPayload, so they
        /// carry per-row state that the payload JSON does not.
        /// </summary>
        public bool IsSelected { get; set; }
        public bool IsPosted { get; set; }
        public string StaffCode { get; set; }
        public string ValuePaymentId { get; set; }
        public Nullable<System.DateTime> RequestDate { get; set; }
        public MdlCheckPayload CheckPayload { get; set; }
    }
    public class MdlUpdateCheckDeposit
    {
        public List<MdlItemsToUpdate> ItemsToUpdate { get; set; }
    }
    public class MdlItemsToUpdate
    {
        public string Id { get; set; }
        /// <summary>
        /// Nullable, unlike the other amounts here; with default serializer settings, a null is
        /// written as JSON null rather than omitted.
        /// </summary>
        public double? Amount { get; set; }
        public string CreditAccount { get; set; }
        public string DebitAccount { get; set; }
        public string CompanyId { get; set; }
        public string CheckNum { get; set; }
    }
}
