/*
 * Builds one page of times and values that are approved or not applicable and have an amount due,
 * as display rows made of text fields. GetValues asks ITimesAndValuesHelper for the page with that
 * filter and maps each item to a TimesAndValuesView.
 */
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.TimesAndValues;
using System.Collections.Generic;
using System.Linq;

namespace QBIntegrator.ClientHelpers
{
    public class ValueHelper : IValueHelper
    {
        private readonly ITimesAndValuesHelper _timesAndValuesHelper;

        public ValueHelper(ITimesAndValuesHelper timesAndValuesHelper)
        {
            _timesAndValuesHelper = timesAndValuesHelper;
        }

        /// <summary>
        /// Reads one page of approved times and values with an amount due and maps them to TimesAndValuesView
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="totalPages"></param>
        /// <returns>Page of TimesAndValuesView</returns>
        public PageResponseModel<TimesAndValuesView> GetValues(int pageIndex, int totalPages)
        {
            var response = new PageResponseModel<TimesAndValuesView>();
            var filter = new TimesAndValuesFilter
            {
                ApprovalStatuses = new List<ApprovalStatus> { ApprovalStatus.Approved, ApprovalStatus.NA },
                HasAmountDue = true
            };

            // The incoming totalPages is replaced by the helper's out value, which becomes the
            // response's TotalPages.
            var timesAndValues = _timesAndValuesHelper.GetTimesAndValues(pageIndex, out totalPages, filter);
            // A null or empty page returns the new response as it is, without TotalPages taken
            // from the helper.
            if (timesAndValues == null || !timesAndValues.Any())
            {
                return response;
            }

            // Numbers, dates and the status become text through ToString, a missing billable time
            // becomes an empty string, and the names come from the FullName of each related
            // record.
            response.Results = timesAndValues.Select(v => new TimesAndValuesView
            {
                Amount = v.TotalAmount.ToString(),
                BillableTime = v.BillableTime.HasValue ? v.BillableTime.ToString() : "",
                BillTo = v.BillTo.FullName,
                CaseNumber = v.Case.CaseNumber.ToString(),
                StartDate = v.StartDate,
                Due = v.Due.ToString(),
                Party = v.Party.FullName,
                Provider = v.Provider.FullName,
                Status = v.ApprovalStatus.ToString(),
                ValueCode = v.ValueCode.Title
            }).ToList();
            response.TotalPages = totalPages;

            return response;
        }
    }
}
