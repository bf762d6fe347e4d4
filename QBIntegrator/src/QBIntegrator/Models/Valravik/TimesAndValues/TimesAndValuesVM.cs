/*
 * Times-and-values record with one shape for both time entries and value entries, plus small
 * reference types it nests. ValueHelper reads only the case number, value code title, party,
 * provider, bill-to, amounts, billable time, start date and approval status, and turns them into
 * display strings.
 */
using System;
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Valravik.MiniDirectory;
using QBIntegrator.Models.Valravik.Staff;
using QBIntegrator.Needles;

namespace QBIntegrator.Models.Valravik.TimesAndValues
{
    public class TimesAndValuesVM
    {
        /// <summary>
        /// ValueHelper shows Case.CaseNumber as the row's case number, turning the int into a
        /// string.
        /// </summary>
        public CaseResponse Case { get; set; }

        // The staff member who's considered the case primary staff (today).
        public StaffModel CasePrimaryStaff { get; set; }
        public Guid? ValueId { get; set; }

        // For time items
        public Guid? TimeId { get; set; }

        // For value items
        public TimesAndValuesValueCodeModel ValueCode { get; set; }

        public ProviderResponse Provider { get; set; }

        public string Memo { get; set; }

        /// <summary>
        /// TotalAmount and Due are decimals; ValueHelper formats both with ToString for the Amount
        /// and Due columns.
        /// </summary>
        public decimal TotalAmount { get; set; }

        public decimal Due { get; set; }

        public bool HasLien { get; set; }

        public Billed Billed { get; set; }

        // For time items
        public StaffBasic Staff { get; set; }

        public DateTime? StartTime { get; set; }

        public DateTime? StopTime { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? StartServiceDate { get; set; }

        public DateTime? StopServiceDate { get; set; }

        public int? Duration { get; set; }

        public decimal? Rate { get; set; }

        /// <summary>
        /// Nullable; when null, ValueHelper shows an empty string rather than a number.
        /// </summary>
        public int? BillableTime { get; set; }

        public decimal? Increment { get; set; }

        public bool IsBillable { get; set; }

        /// <summary>
        /// ValueHelper shows only FullName here, as it does for Provider.
        /// </summary>
        public ProviderResponse BillTo { get; set; }

        public decimal Reduction { get; set; }

        public string SettlementMemo { get; set; }

        public ActiveDirectoryItemModel Category { get; set; }

        public UtbmsExpenseCode? UTBMSExpenseCode { get; set; }

        public string Reference { get; set; }

        public string Reference2 { get; set; }

        public NameListModel Party { get; set; }

        // Task Code
        public MiniDirectoryBaseWithUtbmsCodeViewModel Task { get; set; }

        // Activity Code
        public MiniDirectoryBaseWithUtbmsCodeViewModel UTBMSActivity { get; set; }

        public DateTime? DateSubmitted { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// ValueHelper's filter asks only for Approved and NA, and the view shows the enum name.
        /// </summary>
        public ApprovalStatus ApprovalStatus { get; set; }

        public TaskBilling TaskBilling { get; set; }

        public StaffModel StaffModified { get; set; }

        public StaffModel StaffCreated { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }

        public DateTime? BillDate { get; set; }
    }

    /// <summary>
    /// Id plus display name, used for both Provider and BillTo.
    /// </summary>
    public class ProviderResponse
    {
        public Guid Id { get; set; }

        public string FullName { get; set; }
    }

    public class NameListModel : IdBaseModel
    {
        public string FullName { get; set; }
    }

    /// <summary>
    /// Task or activity code entry that adds a UTBMS code, a description and an Immutable flag to
    /// the active, titled directory item.
    /// </summary>
    public class MiniDirectoryBaseWithUtbmsCodeViewModel : ActiveDirectoryItemModel
    {
        public string UtbmsCode { get; set; }

        public string Description { get; set; }

        public bool Immutable { get; set; }
    }

}

namespace QBIntegrator.Models.Valravik.MiniDirectory
{
    /// <summary>
    /// Declared in a second namespace in this file and imported at the top, so the classes above
    /// can use it as a base class and as the Category type.
    /// </summary>
    public class ActiveDirectoryItemModel : IdBaseModel
    {
        public bool Active { get; set; }

        public string Title { get; set; }
    }
}
