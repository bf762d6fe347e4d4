/*
 * Helper members for the pending-transaction form. A scroll handler loads the next page for the
 * active tab once the grid's last row is visible. Account validation blocks processing and shows a
 * message box. Vendor, customer and case lookups are passed to injected helpers. A sort-direction
 * predictor and an in-memory sorter work on check and deposit view models, and disposal releases
 * the form's components.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Helpers;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using log4net;
using Ninject;
using Ninject.Parameters;
using QBIntegrator.Models;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Valravik.FirmPreferences;
using System;
using System.Collections.Generic;
using System.Linq;
using SortDirection = System.Web.UI.WebControls.SortDirection;
using System.Windows.Forms;

namespace SelteTia.UserInterface
{
    public partial class FrmPendingTransaction : Form
    {
        private void OnTopRowChanged(object sender, EventArgs e)
        {
            // Fires only once the last row is scrolled into view, then fetches the next page for
            // the active tab.
            if (sender is GridView grid && (grid.IsRowVisible(grid.GetVisibleRowHandle(grid.RowCount - 1)) == RowVisibleState.Visible))
            {
                // Tab index 0 loads checks, 1 deposits, 2 expenses and 3 settlements; any other
                // index loads nothing.
                if (selectedTabIndex == 0)
                {
                    LoadPageOfChecksFromAPI();
                }
                else if (selectedTabIndex == 1)
                {
                    LoadPageOfDepositsFromAPI();
                }
                else if (selectedTabIndex == 2)
                {
                    LoadPageOfExpenseTab();
                }
                else if (selectedTabIndex == 3)
                {
                    LoadPageOfSettlementTab();
                }
            }
        }

        private static bool ValidateAccounts(List<CheckDepositViewModel> checksToProcess)
        {
            bool result = true;

            // One message covers the whole selection: a single record missing either full name
            // makes the result false. An empty list passes, because both Any checks are false.
            if (checksToProcess.Any(a => string.IsNullOrEmpty(a.CreditAccount.FullName)) || checksToProcess.Any(a => string.IsNullOrEmpty(a.DebitAccount.FullName)))
            {
                MessageBox.Show("Credit/Debit Account Code is missing for selected records", Common.ApplicationName, MessageBoxButtons.OK);
                result = false;
            }

            return result;
        }

        private List<string> GetVendors(string text)
        {
            return _checkOrchestrationHelper.GetVendorListIdsByName(text);
        }

        private List<string> GetCustomers(string text)
        {
            return _checkOrchestrationHelper.GetCustomerListIdsByName(text);
        }

        /// <summary>
        /// Gives the direction the next header click should produce: None goes to Ascending,
        /// Ascending to Descending, and Descending back to Ascending. Repeated clicks therefore
        /// alternate between the two directions and never return to unsorted. Unrecognised values
        /// also give Ascending.
        /// </summary>
        private static SortDirection PredictNextSortDirection(ColumnSortOrder currentOrder)
        {
            switch (currentOrder)
            {
                case ColumnSortOrder.None:
                    return SortDirection.Ascending;
                case ColumnSortOrder.Ascending:
                    return SortDirection.Descending;
                case ColumnSortOrder.Descending:
                    return SortDirection.Ascending;
                default:
                    return SortDirection.Ascending;
            }
        }

        /// <summary>
        /// The value tab is supported only when firm preferences load and require invoicing
        /// approval; a null payload gives false.
        /// </summary>
        private bool IsValueTabSupported()
        {
            bool requireInvoicingApproval = false;
            FirmPreferencesPayload firmPreferences = _firmPreferencesHelper.GetFirmPreferencesTime();
            if (firmPreferences != null)
            {
                requireInvoicingApproval = firmPreferences.RequireInvoicingApproval;
            }
            return requireInvoicingApproval;
        }

        private Guid? GetCaseIdByCaseNumber(string caseNumber)
        {
            // Looks up one case number. The result is null when nothing comes back or when the
            // first entry has no case. If several entries come back, only the first is used.
            var caseDetails = _directoryHelper.GetCaseDetailsByCaseNumbers(new List<string> { caseNumber });
            if (caseDetails == null || caseDetails.Count == 0)
                return null;

            return caseDetails[0].Case?.Id;
        }

        private static IEnumerable<T> GetSorted<T>(IEnumerable<T> items, string sortByColumn) where T : CheckDepositViewModel
        {
            // The column match ignores case, so "CaseNumber" becomes "casenumber". Null text keys
            // sort as empty strings and come first. Payee keys apply only to CheckViewModel items
            // and payor keys only to DepositViewModel items; other items sort with an empty key.
            // Unknown columns fall back to request date, and every branch sorts ascending.
            return sortByColumn.ToLower() switch
            {
                "casenumber" => items.OrderBy(s => s.Case?.CaseNumber ?? string.Empty),
                "altcase1" => items.OrderBy(s => s.Case?.AlternateCaseNumber1 ?? string.Empty),
                "altcase2" => items.OrderBy(s => s.Case?.AlternateCaseNumber2 ?? string.Empty),
                "creditaccount" => items.OrderBy(s => s.CreditAccount.FullName ?? string.Empty),
                "debitaccount" => items.OrderBy(s => s.DebitAccount.FullName ?? string.Empty),
                "requestdate" => items.OrderBy(s => s.RequestedDate),
                "staffcode" => items.OrderBy(s => s.StaffRequested?.StaffCode ?? string.Empty),
                "valuecode" => items.OrderBy(s => s.ValueCode?.Title ?? string.Empty),
                "payee" => items.OrderBy(s => (s as CheckViewModel)?.Payee?.FullName ?? string.Empty),
                "payor" => items.OrderBy(s => (s as DepositViewModel)?.Payor?.FullName ?? string.Empty),
                _ => items.OrderBy(s => s.RequestedDate)
            };
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, before the base form cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
