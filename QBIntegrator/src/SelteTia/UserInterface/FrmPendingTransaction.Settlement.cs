/*
 * Handles the Checks and Settlement tabs of the pending-transaction form: deleting a check row,
 * and querying, sorting and posting settlement deposits. On the Settlement tab, the filter
 * controls become a SettlementDepositsFilters object. That object goes to the settlement
 * orchestration helper together with a continuation token, and the results are appended to
 * settlementDepositsList, which is bound to the grid. FillSettlementGrid resets the paging state
 * (list, token and loaded flag) before loading the first page, so it must run before
 * LoadPageOfSettlementTab for a fresh query. Posting a row sends it, with its value code id, to
 * the helper and then removes it from the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using QBIntegrator.Controls;
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Orchestration.Interfaces;
using SelteTia.Logging;
using Common = SelteTia.Common;

namespace SelteTia.UserInterface
{
    public partial class FrmPendingTransaction : Form
    {
        #region *** Checks tab ***
        private void btnChkDebitAcct_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The lookup edits the row's "DebitAccount.FullName" path and passes
            // UpdateUserPreferenceAccountingLinks along as the handler for the chosen account.
            ShowEntityLookupAndHandleAccountForChecks("DebitAccount.FullName", UpdateUserPreferenceAccountingLinks);
        }

        private void btnChkDelete_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The focused row is null when no check row is focused, so the click does nothing.
            CheckViewModel checkViewModel = gridViewChecks.GetFocusedRow() as CheckViewModel;
            if (checkViewModel == null) { return; }

            if (MessageBox.Show("Do you want to delete selected record?", Common.ApplicationName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Cursor = Cursors.WaitCursor;
                // The delete request goes out first; the local list, the grid and the totals are
                // updated only after the call returns.
                _checkHelper.DeleteCheckRequest(new List<Guid> { checkViewModel.Id });
                listChecks.Remove(checkViewModel);
                grdChecks.RefreshDataSource();
                RefreshTotals();
                Cursor = Cursors.Default;
            }
        }
        #endregion

        #region *** Settlement Tab ***
        public void ClearFiltersAndFillSettlementGrid()
        {
            // Clearing first means the query runs with no filters and no sort.
            ClearAllSettlementFilters();
            FillSettlementGrid();
        }

        private void ClearAllSettlementFilters()
        {
            txtProviderSettlementTab.Text = string.Empty;
            txtCaseNoSettlementTab.Text = string.Empty;
            txtAmountSettlementTab.Text = string.Empty;
            txtMemoSettlementTab.Text = string.Empty;
            txtPartySettlementTab.Text = string.Empty;
            dateTimeTxnDateSettlementTab.SetEmpty();
            cmbSortOrderSettlementTab.SelectedItem = null;
            cmbSortBySettlementTab.SelectedItem = null;
        }

        private void btnSettlementDepositsTabSearch_Click(object sender, EventArgs e)
        {
            FillSettlementGrid();
        }

        private void GridViewSettlementTab_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicks on empty grid space are ignored before any header handling.
            GridHitInfo hi = gridViewSettlementTab.CalcHitInfo(e.Location);
            if (hi.HitTest == GridHitTest.EmptyRow) { return; }

            // Only header clicks on the date and provider columns re-sort; clicks on any other
            // column leave the current sorting unchanged.
            if (hi.InColumnPanel == true && hi.Column != null)
            {
                switch (hi.Column.Name)
                {
                    case "gridColumnTxnDateSettlementTab":
                        cmbSortBySettlementTab.Text = "Date";
                        break;
                    case "gridProviderColumnSettlementTab":
                        cmbSortBySettlementTab.Text = "Provider";
                        break;
                    default:
                        return;
                }

                // The direction is predicted from the column's current sort order, so repeated
                // clicks on the same header toggle between ascending and descending.
                SortDirection lastSortDirection = PredictNextSortDirection(hi.Column.SortOrder);

                // All existing sorting is cleared between BeginSort and EndSort, so only the
                // clicked column stays sorted and the grid re-sorts once.
                gridViewSettlementTab.BeginSort();
                gridViewSettlementTab.ClearSorting();
                hi.Column.SortOrder = lastSortDirection == SortDirection.Ascending ? ColumnSortOrder.Ascending : ColumnSortOrder.Descending;
                gridViewSettlementTab.EndSort();
                // The combo box mirrors the grid's new order as "ASC" or "DESC" before the grid is
                // refilled, so the server query uses the same sort.
                cmbSortOrderSettlementTab.Text = hi.Column.SortOrder == ColumnSortOrder.Ascending ? "ASC" : "DESC";
                FillSettlementGrid();
            }
        }

        private void InitializeAltCaseColumnsForSettlement()
        {
            // Both columns start hidden and read-only, with grouping, incremental search and
            // filtering off; ConfigureAltCaseColumnsForSettlement decides which one to show.
            colSettlementAltCase1 = new DevExpress.XtraGrid.Columns.GridColumn()
            {
                Caption = "Alt Case #1",
                FieldName = "Case.AlternateCaseNumber1",
                Name = "colSettlementAltCase1",
                Visible = false,
                VisibleIndex = 1,
                Width = 70
            };
            colSettlementAltCase1.OptionsColumn.AllowEdit = false;
            colSettlementAltCase1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            colSettlementAltCase1.OptionsColumn.AllowIncrementalSearch = false;
            colSettlementAltCase1.OptionsFilter.AllowFilter = false;

            colSettlementAltCase2 = new DevExpress.XtraGrid.Columns.GridColumn()
            {
                Caption = "Alt Case #2",
                FieldName = "Case.AlternateCaseNumber2",
                Name = "colSettlementAltCase2",
                Visible = false,
                VisibleIndex = 1,
                Width = 70
            };
            colSettlementAltCase2.OptionsColumn.AllowEdit = false;
            colSettlementAltCase2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            colSettlementAltCase2.OptionsColumn.AllowIncrementalSearch = false;
            colSettlementAltCase2.OptionsFilter.AllowFilter = false;

            // The Contains checks keep a column instance from being added to the view twice.
            if (!this.gridViewSettlementTab.Columns.Contains(colSettlementAltCase1))
            {
                this.gridViewSettlementTab.Columns.Add(colSettlementAltCase1);
            }

            if (!this.gridViewSettlementTab.Columns.Contains(colSettlementAltCase2))
            {
                this.gridViewSettlementTab.Columns.Add(colSettlementAltCase2);
            }
        }

        private void ConfigureAltCaseColumnsForSettlement()
        {
            // Creates the columns lazily on first use; after that, later calls only toggle their
            // visibility.
            if (colSettlementAltCase1 == null || colSettlementAltCase2 == null)
            {
                InitializeAltCaseColumnsForSettlement();
            }

            // At most one alternate column is shown. For example, with AltCaseNumber2 as the
            // default type, column 2 is visible and column 1 is hidden; any other type hides both.
            colSettlementAltCase1.Visible = _applicationCache.DefaultCaseNumberType == DefaultCaseNumberType.AltCaseNumber1;
            colSettlementAltCase2.Visible = _applicationCache.DefaultCaseNumberType == DefaultCaseNumberType.AltCaseNumber2;
        }

        public void FillSettlementGrid()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Clearing the list and token and resetting the loaded flag makes the next load
                // start from the first page instead of continuing an earlier query.
                this.settlementDepositsList.Clear();
                this.settlementTabLoaded = false;
                this.settlementContinuationToken = string.Empty;
                ConfigureAltCaseColumnsForSettlement();

                _globalLogger.Info("Get Page Of Settlement Tab");
                LoadPageOfSettlementTab();

                this.Cursor = Cursors.Default;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void LoadPageOfSettlementTab()
        {
            // An empty token together with a loaded tab means every page has already been fetched.
            // On the first call the flag is false, so the request goes out with an empty token.
            if ((string.IsNullOrWhiteSpace(this.settlementContinuationToken) && this.settlementTabLoaded))
            {
                return;
            }

            SettlementDepositsFilters filters = this.GetSettlementFilters();

            var queryResult = _settlementOrchestrationHelper.GetQBSettlementDepositsByFilter(filters, this.settlementContinuationToken);

            // Results are appended, so each later page adds to the rows already shown.
            this.settlementDepositsList.AddRange(queryResult.Results);

            // A blank token from the server is stored as empty, which makes the next call stop at
            // the guard above.
            if (!string.IsNullOrWhiteSpace(queryResult.ContinuationToken))
            {
                this.settlementContinuationToken = queryResult.ContinuationToken;
            }
            else
            {
                this.settlementContinuationToken = string.Empty;
            }

            // This call also binds the grid's data source, so it must run before the refresh.
            this.SetDefaultSettlementValueCode();

            this.gridViewSettlementTab.RefreshData();
            this.settlementTabLoaded = true;
        }

        private SettlementDepositsFilters GetSettlementFilters()
        {
            SettlementDepositsFilters filters = new SettlementDepositsFilters();
            // Convert.ToString turns an unselected item (null) into an empty string, so cleared
            // sort boxes send empty values.
            filters.SortOrder = Convert.ToString(cmbSortOrderSettlementTab.SelectedItem);
            filters.SortBy = Convert.ToString(cmbSortBySettlementTab.SelectedItem);

            if (!string.IsNullOrWhiteSpace(txtAmountSettlementTab.Text))
            {
                double amount;
                // Text that does not parse as a number is dropped silently, and the query runs
                // without an amount filter.
                if (double.TryParse(txtAmountSettlementTab.Text, out amount))
                {
                    filters.Amount = amount;
                }
            }

            if (!string.IsNullOrWhiteSpace(txtMemoSettlementTab.Text))
            {
                filters.Memo = txtMemoSettlementTab.Text;
            }

            if (!string.IsNullOrWhiteSpace(txtProviderSettlementTab.Text))
            {
                // Provider text is first resolved through GetCustomers. If nothing matches, the
                // raw text is sent as the only vendor name.
                var customers = GetCustomers(txtProviderSettlementTab.Text);
                if (customers != null && customers.Count > 0)
                {
                    filters.Vendors = customers;
                }
                else
                {
                    filters.Vendors = new List<string> { txtProviderSettlementTab.Text };
                }
            }

            if (!string.IsNullOrWhiteSpace(txtPartySettlementTab.Text))
            {
                filters.Customer = txtPartySettlementTab.Text;
            }

            if (!string.IsNullOrWhiteSpace(txtCaseNoSettlementTab.Text))
            {
                // The case number text is resolved the same way as the provider, but it fills
                // CustomerJobs.
                var customers = GetCustomers(txtCaseNoSettlementTab.Text);
                if (customers != null && customers.Count > 0)
                {
                    filters.CustomerJobs = customers;
                }
                else
                {
                    filters.CustomerJobs = new List<string> { txtCaseNoSettlementTab.Text };
                }
            }


            if (!dateTimeTxnDateSettlementTab.IsEmpty())
            {
                filters.TxnDate = dateTimeTxnDateSettlementTab.Value;
            }

            return filters;
        }

        private void SetDefaultSettlementValueCode()
        {
            // Returns the active settlement-amount value code titles, in cache order.
            List<string> itemList = this.GetSettlementAmountTypeValueCodes();
            if (itemList == null || itemList.Count == 0)
            {
                // With no such codes, the grid is still bound, but rows keep whatever ValueCode
                // they already had.
                this.grdSettlementTab.DataSource = this.settlementDepositsList;
                return;
            }

            // The grid's drop-down is filled only once; later page loads would otherwise add
            // duplicate entries.
            if (cmbValueCodeSettlementTabGrid.Items.Count == 0)
            {
                cmbValueCodeSettlementTabGrid.Items.AddRange(itemList);
            }
            this.grdSettlementTab.DataSource = this.settlementDepositsList;

            // Every bound row, including rows from earlier pages, is set to the first code, so a
            // code picked on an earlier row is reset on each page load.
            foreach (var item in this.gridViewSettlementTab.DataSource as IEnumerable<SettlementDepositsViewModel>)
            {
                item.ValueCode = itemList[0];
            }
        }

        private List<string> GetSettlementAmountTypeValueCodes()
        {
            return _applicationCache.ValueCodes
                                    .Where(a => a.Active && a.Type == ValueCodeType.SettlementAmount)
                                    .Select(a => a.Title)
                                    .ToList();
        }

        private void btnSettlementPost_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            int focusedRowHandle = gridViewSettlementTab.FocusedRowHandle;
            // A negative handle means no data row is focused, so nothing is posted.
            if (focusedRowHandle >= 0)
            {
                SettlementDepositsViewModel rowData = this.gridViewSettlementTab.GetRow(focusedRowHandle) as SettlementDepositsViewModel;
                if (rowData != null)
                {
                    // A row without a value code is rejected with a message before any lookup or
                    // server call.
                    if (string.IsNullOrWhiteSpace(rowData.ValueCode))
                    {
                        MessageBox.Show(this.NO_SETTLEMENT_VALUE_CODE);
                        return;
                    }
                    this.ProcessSettlementDepositLineItem(rowData);
                }
            }
        }

        private void ProcessSettlementDepositLineItem(SettlementDepositsViewModel rowData)
        {
            // The match ignores case, so "settlement fee" finds "Settlement Fee". It searches
            // every cached value code, not only the active settlement-amount ones, and takes the
            // first match.
            ValueCodeModel valueCode = this._applicationCache.ValueCodes.FirstOrDefault(a => a.Title.ToLower() == rowData.ValueCode.ToLower());
            if (valueCode == null)
            {
                MessageBox.Show("Invalid Value Code");
                return;
            }
            this._settlementOrchestrationHelper.ProcessSettlementDepositLineToValravik(rowData, valueCode.Id);

            MessageBox.Show("Successfully created new Value item");
            // The posted row is removed from the grid only after the helper call returns and the
            // success message is shown.
            this.gridViewSettlementTab.DeleteSelectedRows();
            this.gridViewSettlementTab.RefreshData();
        }
        #endregion
    }
}
