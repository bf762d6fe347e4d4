/*
 * Fetches one page of times-and-values records through ITimesAndValuesHelper with a fixed filter.
 * It flattens each record into a TimesAndValuesView of display strings and packs the rows with the
 * page count into a PageResponseModel.
 */
using QBIntegrator.Models;
using QBIntegrator.Needles;
using QBIntegrator.Needles.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace QBIntegrator.Buisness
{
    public class ValueHelper : IValueHelper
    {
        private readonly ITimesAndValuesHelper _timesAndValuesHelper;

        public ValueHelper(ITimesAndValuesHelper timesAndValuesHelper)
        {
            _timesAndValuesHelper = timesAndValuesHelper;
        }

        public PageResponseModel<TimesAndValuesView> GetValues(int pageIndex, int totalPages)
        {
            var values = new PageResponseModel<TimesAndValuesView>();

            // Keeps only Approved or NA records that still have an amount due; every other filter
            // member stays at its default.
            var filter = new TimesAndValuesFilter
            {
                ApprovalStatuses = new List<ApprovalStatus>() { ApprovalStatus.Approved, ApprovalStatus.NA },
                HasAmountDue = true,
            };

            // The out argument overwrites totalPages, so the value the caller passes in is never
            // read.
            var response = _timesAndValuesHelper.GetTimesAndValues(pageIndex, out totalPages, filter);

            // A null or empty result returns an empty Results list with TotalPages left at 0.
            if (response == null || !response.Any())
                return values;

            // A null BillableTime becomes an empty string; decimals and enums go through ToString,
            // and nested objects give their FullName, CaseNumber or Title.
            values.Results = response.Select(v => new TimesAndValuesView
            {
                Amount = v.TotalAmount.ToString(),
                BillableTime = v.BillableTime == null ? "" : v.BillableTime.ToString(),
                BillTo = v.BillTo.FullName,
                CaseNumber = v.Case.CaseNumber.ToString(),
                StartDate = v.StartDate,
                Due = v.Due.ToString(),
                Party = v.Party.FullName,
                Provider = v.Provider.FullName,
                Status = v.ApprovalStatus.ToString(),
                ValueCode = v.ValueCode.Title,
            }).ToList();

            values.TotalPages = totalPages;
            return values;
        }
    }
}
