/*
 * Lists, filters and posts the case-expense and check rows of the pending-transaction form. Each
 * tab builds a filter from its own controls, fetches one page from an orchestration helper,
 * appends it to a form-level list bound to the grid, and keeps the returned continuation token
 * with a loaded flag; the fill methods reset that list, token and flag before loading again.
 * Clicking a supported column header writes a sort key and direction into the sort combos and
 * reloads the rows from the service. Expense lines go to Valravik one at a time once their value
 * code resolves, while checks are posted to QuickBooks in batches, and account changes are sent to
 * the service before the local rows are updated. The two alternate-case-number columns of each
 * grid are created on first use, and a cached setting decides which one, if any, is shown.
 */
using QBIntegrator.Models.Integrator;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using QBIntegrator.Models.Valravik;
using DevExpress.XtraEditors.DXErrorProvider;
using QBIntegrator.Models;
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Valravik.CaseExpenses;
using QBIntegrator.Models.Valravik.Staff;
using SortDirection = System.Web.UI.WebControls.SortDirection;

namespace SelteTia.UserInterface
{
    public partial class FrmPendingTransaction : Form
    {
        /// <summary>
        /// Process Selected Expense Payment Transaction Lines.
        /// In This Function We Call The API To Syn. This EXpenses 
        /// With QuickBooks And Handles Different Types Of Validations.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCaseExpensePost_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // In a DevExpress grid, group rows and special rows have negative handles, so only a
            // real data row goes on to be posted.
            var rowHandle = gridViewCaseExpenseTab.FocusedRowHandle;
            if (rowHandle >= 0)
            {
                var rowData = gridViewCaseExpenseTab.GetRow(rowHandle) as QBIntegrator.Models.Integrator.ExpenseViewModel;
                if (rowData != null)
                {
                    // A blank value code stops the post here, before the cache is searched or the
                    // service is called.
                    if (string.IsNullOrWhiteSpace(rowData.ValueCode))
                    {
                        MessageBox.Show(NO_CASEEXPENSE_VALUE_CODE);
                        return;
                    }
                    ProcessExpenseLineItem(rowData);
                }
            }
        }

        /// <summary>
        /// Process the selected expenses cases items
        /// </summary>
        /// <param name="rowData"></param>
        private void ProcessExpenseLineItem(QBIntegrator.Models.Integrator.ExpenseViewModel rowData)
        {
            // The match ignores case on both sides, so a row holding "filing fee" resolves to a
            // cache entry titled "Filing Fee"; if titles repeat, the first entry wins.
            var valueCode = _applicationCache.ValueCodes.FirstOrDefault(a => a.Title.ToLower() == rowData.ValueCode.ToLower());
            if (valueCode == null)
            {
                MessageBox.Show("Invalid Value Code");
                return;
            }
            // The cache entry's Id is sent, not the title typed in the row; if this call throws,
            // the message and row removal below do not run.
            _expenseOrchestrationHelper.ProcessCaseExpenseLineToValravik(rowData, valueCode.Id);
            MessageBox.Show("Successfully created new Value item");
            // Removes the view's selected rows, not the focused handle read by the button handler,
            // and then redraws the remaining lines.
            gridViewCaseExpenseTab.DeleteSelectedRows();
            gridViewCaseExpenseTab.RefreshData();
        }

        /// <summary>
        /// Search case expenses based on the filters provided
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCaseExpensesTabSearch_Click(object sender, EventArgs e)
        {
            // A search always starts over from the first page with the filters now shown, because
            // FillExpensesGrid resets the list and the token.
            FillExpensesGrid();
        }

        /// <summary>
        /// Gets the value codes for case expenses only
        /// </summary>
        /// <returns></returns>
        private List<string> GetCaseExpenseTypeValueCodes()
        {
            // Only active codes of the case-expense type are kept, in cache order; the first one
            // becomes the default that SetDefaultValueCode gives to blank lines.
            return (from a in _applicationCache.ValueCodes
                    where a.Active && a.Type == ValueCodeType.CaseExpenses
                    select a.Title).ToList();
        }

        /// <summary>
        /// Clears all the filters and fills the expenses grid
        /// </summary>
        public void ClearAllFiltersAndFillExpensesGrid()
        {
            // Clearing comes first so that GetExpenseFilters, called during the fill, reads only
            // empty controls and sends no filter values.
            ClearAllExpenseTabFilters();
            FillExpensesGrid();
        }

        /// <summary>
        /// Clears all the expense tab filters
        /// </summary>
        private void ClearAllExpenseTabFilters()
        {
            // Once the picker is empty, GetExpenseFilters leaves TxnDate unset.
            dateTimeTxnDateCaseExpensesTab.SetEmpty();
            // With no selection, Convert.ToString of a null SelectedItem gives an empty string, so
            // no sort order or sort key is sent.
            cmbSortOrderCaseExpensesTab.SelectedIndex = -1;
            cmbSortByCaseExpensesTab.SelectedIndex = -1;
            txtCheckNoCaseExpensesTab.Text = string.Empty;
            txtMemoCaseExpensesTab.Text = string.Empty;
            txtReferenceNoCaseExpensesTab.Text = string.Empty;
            txtAmountCaseExpensesTab.Text = string.Empty;
            txtPartyCaseExpensesTab.Text = string.Empty;
            txtProviderCaseExpensesTab.Text = string.Empty;
            txtCaseNoCaseExpensesTab.Text = string.Empty;
        }

        /// <summary>
        /// Sorts the grid when a column is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridViewCaseExpenseTab_MouseDown(object sender, MouseEventArgs e)
        {
            // Maps the mouse position to the grid element under it, so the handler can tell header
            // clicks from other clicks.
            GridHitInfo hitInfo = gridViewCaseExpenseTab.CalcHitInfo(e.Location);
            // A press on a column edge starts a resize, so it must not also trigger a re-sort and
            // a reload.
            if (hitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.ColumnEdge)
            {
                return;
            }
            if (hitInfo.InColumnPanel && hitInfo.Column != null)
            {
                // Only these three headers have a server sort key; any other column returns here
                // without changing the sort.
                switch (hitInfo.Column.Name)
                {
                    case "gridColumnTxnDateCaseExpenseTab":
                        cmbSortByCaseExpensesTab.Text = "Date";
                        break;
                    case "gridProviderColumnCaseExpenseTab":
                        cmbSortByCaseExpensesTab.Text = "Provider";
                        break;
                    case "gridReferenceColumnCaseExpenseTab":
                        cmbSortByCaseExpensesTab.Text = "Ref No";
                        break;
                    default:
                        return;
                }
                // The next direction is worked out from the column's current sort order, and the
                // result decides the order written below.
                SortDirection sortDirection = PredictNextSortDirection(hitInfo.Column.SortOrder);
                // ClearSorting inside BeginSort/EndSort removes the sort from every other column,
                // so only the clicked one stays sorted and the grid redraws once.
                gridViewCaseExpenseTab.BeginSort();
                gridViewCaseExpenseTab.ClearSorting();
                // Any direction other than Ascending becomes Descending.
                hitInfo.Column.SortOrder = sortDirection == SortDirection.Ascending ? ColumnSortOrder.Ascending : ColumnSortOrder.Descending;
                gridViewCaseExpenseTab.EndSort();
                // The combos now hold the header's sort, and FillExpensesGrid then reloads the
                // rows from the service.
                cmbSortOrderCaseExpensesTab.Text = hitInfo.Column.SortOrder == ColumnSortOrder.Ascending ? "ASC" : "DESC";
                FillExpensesGrid();
            }
        }

        /// <summary>
        /// Method used to Call API to Get Expenses & Fill the Expense Grid 
        /// </summary>
        public void FillExpensesGrid()
        {
            // The finally block puts the cursor back even if the service call throws.
            try
            {
                Cursor = Cursors.WaitCursor;
                // The list is cleared, the loaded flag lowered and the token emptied, so
                // LoadPageOfExpenseTab skips its early return and starts again from the first
                // page.
                caseExpensesList.Clear();
                expenseTabLoaded = false;
                expensesContinuationToken = string.Empty;
                // Runs before the load so the alt-case columns exist and show the right visibility
                // when rows arrive.
                ConfigureAltCaseColumnsForExpenses();
                _globalLogger.Info("Get Page Of Expense Tab");
                // Only one page is fetched here; each later call to LoadPageOfExpenseTab appends
                // the next page while a token remains.
                LoadPageOfExpenseTab();
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Load the grid paging by paging. API is called to get list of expense lines which is then
        /// combined with the old list and filtered if any filters was provided
        /// </summary>
        private void LoadPageOfExpenseTab()
        {
            // An empty token after a load means the last page has been read. Before the first load
            // the flag is false, so the call goes ahead with an empty token.
            if (string.IsNullOrWhiteSpace(expensesContinuationToken) && expenseTabLoaded)
            {
                return;
            }
            var filter = GetExpenseFilters();
            // The filters are read from the controls again on each page call and sent with the
            // current token.
            var response = _expenseOrchestrationHelper.GetQBExpenseLinesByFilter(filter, expensesContinuationToken);
            // Pages are appended, not replaced: a first page of 50 lines with token "T" leaves 50
            // rows, and the call with "T" adds the next page after them.
            caseExpensesList.AddRange(response.Results);
            // A blank or whitespace token is stored as empty, so the end-of-data test at the top
            // of this method sees it.
            if (!string.IsNullOrWhiteSpace(response.ContinuationToken))
            {
                expensesContinuationToken = response.ContinuationToken;
            }
            else
            {
                expensesContinuationToken = string.Empty;
            }
            // Loaded lines without a value code get the first active case-expense value code;
            // codes already set, including ones picked by hand, are kept.
            SetDefaultValueCode();
            // Refreshed after the defaults are set, so new lines show their assigned value code.
            gridViewCaseExpenseTab.RefreshData();
            // The flag is raised last, so a call that throws leaves it false and the next call can
            // retry.
            expenseTabLoaded = true;
        }

        /// <summary>
        /// Set the value codes for expense grid
        /// </summary>
        private void SetDefaultValueCode()
        {
            var caseValueCodes = GetCaseExpenseTypeValueCodes();
            // With no case-expense codes, the list is still bound but lines keep whatever value
            // code they came with.
            if (caseValueCodes == null || caseValueCodes.Count == 0)
            {
                grdCaseExpenseTab.DataSource = caseExpensesList;
                return;
            }
            // The editor's items are added only while it is empty, so reloading does not add the
            // same codes twice.
            if (cmbValueCodeCaseExpenseGrid.Items.Count == 0)
                cmbValueCodeCaseExpenseGrid.Items.AddRange(caseValueCodes);
            grdCaseExpenseTab.DataSource = caseExpensesList;
            // After binding, the view's data source is caseExpensesList, so each line is changed
            // in place.
            foreach (var expenseLine in gridViewCaseExpenseTab.DataSource as IEnumerable<QBIntegrator.Models.Integrator.ExpenseViewModel>)
            {
                // Only blank lines are filled: with codes ["A", "B"], a blank line gets "A" and a
                // line already set to "B" keeps "B".
                if (string.IsNullOrWhiteSpace(expenseLine.ValueCode))
                    expenseLine.ValueCode = caseValueCodes[0];
            }
        }

        /// <summary>
        /// Gets the expense filter based on the data in the ui
        /// </summary>
        /// <returns></returns>
        private CaseExpenseFilters GetExpenseFilters()
        {
            // Text fields are sent as typed, even when empty; the sort fields come from
            // SelectedItem and become empty strings when nothing is selected.
            CaseExpenseFilters filter = new CaseExpenseFilters
            {
                Amount = txtAmountCaseExpensesTab.Text,
                RefNo = txtReferenceNoCaseExpensesTab.Text,
                Memo = txtMemoCaseExpensesTab.Text,
                CheckNo = txtCheckNoCaseExpensesTab.Text,
                SortOrder = Convert.ToString(cmbSortOrderCaseExpensesTab.SelectedItem),
                SortBy = Convert.ToString(cmbSortByCaseExpensesTab.SelectedItem),
            };
            if (!string.IsNullOrWhiteSpace(txtProviderCaseExpensesTab.Text))
            {
                // If GetVendors returns any names, they replace the typed provider text; otherwise
                // the raw text is sent as the only vendor.
                var vendors = GetVendors(txtProviderCaseExpensesTab.Text);
                if (vendors != null && vendors.Count > 0)
                {
                    filter.Vendors = vendors;
                }
                else
                {
                    filter.Vendors = new List<string> { txtProviderCaseExpensesTab.Text };
                }
            }
            // Party and case-number text are set only when not blank; otherwise those filter
            // fields keep their defaults.
            if (!string.IsNullOrWhiteSpace(txtPartyCaseExpensesTab.Text))
            {
                filter.Customer = txtPartyCaseExpensesTab.Text;
            }
            if (!string.IsNullOrWhiteSpace(txtCaseNoCaseExpensesTab.Text))
            {
                filter.CustomerJob = txtCaseNoCaseExpensesTab.Text;
            }
            if (!dateTimeTxnDateCaseExpensesTab.IsEmpty())
            {
                filter.TxnDate = dateTimeTxnDateCaseExpensesTab.Value;
            }
            return filter;
        }

        /// <summary>
        /// Initializes the Alt Case Number columns for the expense grid.
        /// </summary>
        private void InitializeAltCaseColumnsForExpenses()
        {
            // Both columns start hidden and bind through the nested Case property path;
            // ConfigureAltCaseColumnsForExpenses shows at most one of them.
            colExpenseAltCase1 = new GridColumn
            {
                Caption = "Alt Case #1",
                FieldName = "Case.AlternateCaseNumber1",
                Name = "colExpenseAltCase1",
                Visible = false,
                VisibleIndex = 1,
                Width = 70
            };
            // The column is read-only and can't be used for grouping, incremental search or
            // filtering.
            colExpenseAltCase1.OptionsColumn.AllowEdit = false;
            colExpenseAltCase1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            colExpenseAltCase1.OptionsColumn.AllowIncrementalSearch = false;
            colExpenseAltCase1.OptionsFilter.AllowFilter = false;

            colExpenseAltCase2 = new GridColumn
            {
                Caption = "Alt Case #2",
                FieldName = "Case.AlternateCaseNumber2",
                Name = "colExpenseAltCase2",
                Visible = false,
                VisibleIndex = 1,
                Width = 70
            };
            colExpenseAltCase2.OptionsColumn.AllowEdit = false;
            colExpenseAltCase2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            colExpenseAltCase2.OptionsColumn.AllowIncrementalSearch = false;
            colExpenseAltCase2.OptionsFilter.AllowFilter = false;

            // The Contains checks keep a column from being added twice if this method runs again.
            if (!gridViewCaseExpenseTab.Columns.Contains(colExpenseAltCase1)) gridViewCaseExpenseTab.Columns.Add(colExpenseAltCase1);
            if (!gridViewCaseExpenseTab.Columns.Contains(colExpenseAltCase2)) gridViewCaseExpenseTab.Columns.Add(colExpenseAltCase2);
        }

        /// <summary>
        /// Sets the visibility of the Alt Case Number columns based on the cache setting.
        /// </summary>
        private void ConfigureAltCaseColumnsForExpenses()
        {
            // Either column being null rebuilds both, so both always exist before their Visible
            // flags are set.
            if (colExpenseAltCase1 == null || colExpenseAltCase2 == null)
            {
                InitializeAltCaseColumnsForExpenses();
            }
            // The setting holds one value, so at most one column is visible; with any other
            // setting both stay hidden.
            colExpenseAltCase1.Visible = _applicationCache.DefaultCaseNumberType == QBIntegrator.Models.Enums.DefaultCaseNumberType.AltCaseNumber1;
            colExpenseAltCase2.Visible = _applicationCache.DefaultCaseNumberType == QBIntegrator.Models.Enums.DefaultCaseNumberType.AltCaseNumber2;
        }

        /// <summary>
        /// Initializes the Alt Case Number columns for the checks grid.
        /// </summary>
        private void InitializeAltCaseColumnsForChecks()
        {
            // Mirrors the expense-tab columns but targets the checks grid at index 4; again only
            // ConfigureAltCaseColumnsForChecks makes one visible.
            colChkAltCase1 = new GridColumn
            {
                Caption = "Alt Case #1",
                FieldName = "Case.AlternateCaseNumber1",
                Name = "colChkAltCase1",
                Visible = false,
                VisibleIndex = 4,
                Width = 70
            };
            colChkAltCase1.OptionsColumn.AllowEdit = false;
            colChkAltCase1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            colChkAltCase1.OptionsColumn.AllowIncrementalSearch = false;
            colChkAltCase1.OptionsFilter.AllowFilter = false;

            colChkAltCase2 = new GridColumn
            {
                Caption = "Alt Case #2",
                FieldName = "Case.AlternateCaseNumber2",
                Name = "colChkAltCase2",
                Visible = false,
                VisibleIndex = 4,
                Width = 70
            };
            colChkAltCase2.OptionsColumn.AllowEdit = false;
            colChkAltCase2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            colChkAltCase2.OptionsColumn.AllowIncrementalSearch = false;
            colChkAltCase2.OptionsFilter.AllowFilter = false;

            if (!gridViewChecks.Columns.Contains(colChkAltCase1)) gridViewChecks.Columns.Add(colChkAltCase1);
            if (!gridViewChecks.Columns.Contains(colChkAltCase2)) gridViewChecks.Columns.Add(colChkAltCase2);
        }

        /// <summary>
        /// Sets the visibility of the Alt Case Number columns based on the cache setting.
        /// </summary>
        private void ConfigureAltCaseColumnsForChecks()
        {
            // Builds the columns on first use, then sets visibility from the cached case-number
            // setting on every load.
            if (colChkAltCase1 == null || colChkAltCase2 == null)
            {
                InitializeAltCaseColumnsForChecks();
            }
            colChkAltCase1.Visible = _applicationCache.DefaultCaseNumberType == QBIntegrator.Models.Enums.DefaultCaseNumberType.AltCaseNumber1;
            colChkAltCase2.Visible = _applicationCache.DefaultCaseNumberType == QBIntegrator.Models.Enums.DefaultCaseNumberType.AltCaseNumber2;
        }

        /// <summary>
        /// Sorts the grid when a column is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridViewChecks_OnMouseDown(object sender, MouseEventArgs e)
        {
            GridHitInfo hitInfo = gridViewChecks.CalcHitInfo(e.Location);
            if (hitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.ColumnEdge)
            {
                return;
            }
            if (hitInfo.InColumnPanel && hitInfo.Column != null)
            {
                // Each header name maps to the sort key sent with the check filter; unlike the
                // expense tab, the alt-case columns can be sorted here.
                switch (hitInfo.Column.Name)
                {
                    case "colChkCompany":
                        cmbChkSortBy.Text = "CompanyId";
                        break;
                    case "colChkStaffCode":
                        cmbChkSortBy.Text = "StaffName";
                        break;
                    case "colChkCaseNo":
                        cmbChkSortBy.Text = "CaseNumber";
                        break;
                    case "colChkAltCase1":
                        cmbChkSortBy.Text = "AlternateCaseNumber1";
                        break;
                    case "colChkAltCase2":
                        cmbChkSortBy.Text = "AlternateCaseNumber2";
                        break;
                    case "colChkValueCode":
                        cmbChkSortBy.Text = "ValueCode";
                        break;
                    case "colChkPayee":
                        cmbChkSortBy.Text = "Payee";
                        break;
                    case "colChkParty":
                        cmbChkSortBy.Text = "Party";
                        break;
                    case "colChkAmount":
                        cmbChkSortBy.Text = "Amount";
                        break;
                    case "colChkMemo":
                        cmbChkSortBy.Text = "Memo";
                        break;
                    case "colChkReqDate":
                        cmbChkSortBy.Text = "RequestedDate";
                        break;
                    default:
                        return;
                }
                SortDirection sortDirection = PredictNextSortDirection(hitInfo.Column.SortOrder);
                gridViewChecks.BeginSort();
                gridViewChecks.ClearSorting();
                hitInfo.Column.SortOrder = sortDirection == SortDirection.Ascending ? ColumnSortOrder.Ascending : ColumnSortOrder.Descending;
                gridViewChecks.EndSort();
                cmbChkSortOrder.Text = hitInfo.Column.SortOrder == ColumnSortOrder.Ascending ? "ASC" : "DESC";
                // false keeps the filters and the sort combos just set; the default true would
                // reset them before the reload.
                FillChecksTab(false);
            }
        }

        /// <summary>
        /// Fills Grid With Checks Which Are In
        /// "Pending Transaction (Request Open)" Status.
        /// </summary>
        private void FillChecksTab(bool resetFilters=true)
        {
            Cursor = Cursors.WaitCursor;
            // The label shows a loading message while the page is fetched and is blanked once the
            // load ends.
            lblCheckTotal.Text = "Loading Checks..........";


            if (resetFilters)
            {
                ResetCheckFilters();
            }

            // The loaded flag, token and a new list are reset so LoadPageOfChecksFromAPI fetches
            // the first page and rebinds the grid to the new list.
            checkTabDataLoaded = false;
            listChecks = new List<CheckViewModel>();
            checkTabContiniousToken = string.Empty;
            ConfigureAltCaseColumnsForChecks();
            LoadPageOfChecksFromAPI();
            // Both totals are blanked after each reload, including the selected-amount total.
            lblCheckTotal.Text = "";
            lblCheckSelectedTotalAmount.Text = "";
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Method will reset all check filters
        /// </summary>
        private void ResetCheckFilters()
        {
            FillStaffComboData(cmbChkStaffName);
            FillValueCodeComboData(cmbChkValueCode);
            txtChkCompany.Text = "";
            // The Tag holds the chosen case's Guid; clearing it makes GetCheckFilters send
            // Guid.Empty as CaseId.
            txtChkCaseNo.Tag = null;
            txtChkCaseNo.Text = "";
            txtChkPayee.Text = "";
            txtChkParty.Text = "";
            txtChkAmount.Text = "";
            txtChkMemo.Text = "";
            // Both Text and SelectedIndex are cleared, so SortBy is sent empty and
            // GetCheckTabSortOrder returns null.
            cmbChkSortBy.Text = "";
            cmbChkSortBy.SelectedIndex = -1;
            cmbChkSortOrder.Text = "";
            cmbChkSortOrder.SelectedIndex = -1;
        }

        /// <summary>
        ///  This function loads the page of checks.
        /// </summary>
        private void LoadPageOfChecksFromAPI()
        {
            // Same end-of-data rule as the expense tab: an empty token after a load means nothing
            // more to fetch.
            if (string.IsNullOrWhiteSpace(checkTabContiniousToken) && checkTabDataLoaded)
            {
                return;
            }
            var filter = GetCheckFilters();
            var response = _checkOrchestrationHelper.GetChecks(filter, checkTabContiniousToken);
            listChecks.AddRange(response.Results);
            if (!string.IsNullOrWhiteSpace(response.ContinuationToken))
            {
                checkTabContiniousToken = response.ContinuationToken;
            }
            else
            {
                checkTabContiniousToken = string.Empty;
            }
            // The grid is rebound and refreshed after each page so the appended checks appear.
            grdChecks.DataSource = listChecks;
            grdChecks.RefreshDataSource();
            checkTabDataLoaded = true;
        }

        /// <summary>
        /// This function gets the filters on checks
        /// </summary>
        /// <returns>a list of <see cref="CheckFilter"/></returns>
        private CheckFilter GetCheckFilters()
        {
            // Staff text counts only when an item is selected, and it is matched exactly on
            // StaffCode; only the Id is sent, and no match leaves StaffIds null.
            var staffFilterText = cmbChkStaffName.SelectedItem != null ? cmbChkStaffName.Text : null;
            var staffId = _applicationCache.StaffDirectory.FirstOrDefault(x => x.StaffCode == staffFilterText)?.Id;
            var valueFilterText = cmbChkValueCode.SelectedItem != null ? cmbChkValueCode.Text : null;
            // Value codes are matched on Title with exact case here, unlike the case-insensitive
            // match used when posting an expense.
            var valueId = _applicationCache.ValueCodes.FirstOrDefault(x => x.Title == valueFilterText)?.Id;
            // SortBy is taken from the combo's Text, so a sort key set by a header click is sent
            // as written.
            var filter = new CheckFilter()
            {
                CompanyName = txtChkCompany.Text,
                CaseId = txtChkCaseNo.Tag != null ? (Guid)txtChkCaseNo.Tag : Guid.Empty,
                Payee = txtChkPayee.Text,
                Party = txtChkParty.Text,
                Amount = txtChkAmount.Text,
                Memo = txtChkMemo.Text,
                SortBy = cmbChkSortBy.Text,
                ValueCodeIds = valueId == null ? null : new List<Guid> { valueId.Value },
                StaffIds = staffId == null ? null : new List<Guid> { staffId.Value },
                SortOrder = GetCheckTabSortOrder(),
            };
            return filter;
        }

        /// <summary>
        /// Gets the sort order
        /// </summary>
        /// <returns></returns>
        public QBIntegrator.Models.Enums.SortOrder? GetCheckTabSortOrder()
        {
            // Blank text gives null, "ASC" gives Asc, and any other text gives Desc; for example,
            // "asc" in lower case sorts descending.
            if (string.IsNullOrWhiteSpace(cmbChkSortOrder.Text))
            {
                return null;
            }
            return cmbChkSortOrder.Text == "ASC" ? QBIntegrator.Models.Enums.SortOrder.Asc : QBIntegrator.Models.Enums.SortOrder.Desc;
        }

        /// <summary>
        /// Process selected checks which can be sorted by requested date or by another column
        /// provided
        /// </summary>
        /// <param name="sortByColumn"></param>
        private void ProcessSelectedChecks(string sortByColumn)
        {
            // Only checks ticked in the loaded list are processed.
            var checks = listChecks.Where(x => x.IsSelected);
            // With no column given, checks are ordered by RequestedDate ascending; otherwise
            // GetSorted orders them by the named column.
            var sortedData = string.IsNullOrEmpty(sortByColumn) ? checks.OrderBy(s => s.RequestedDate).ToList()
                              : GetSortedChecks(checks, sortByColumn).ToList();
            // Each check is cast to CheckDepositViewModel for account validation, and nothing is
            // posted unless ValidateAccounts returns true.
            if (!ValidateAccounts(sortedData.Cast<CheckDepositViewModel>().ToList()))
                return;
            // The list is posted with false, where the auto-sync path passes true.
            _checkOrchestrationHelper.PostValravikChecksToQuickBooks(sortedData.ToList(), false);
        }

        /// <summary>
        /// Sorts checks on provided column
        /// </summary>
        /// <param name="checks"></param>
        /// <param name="sortByColumn"></param>
        /// <returns></returns>
        private static IEnumerable<CheckViewModel> GetSortedChecks(IEnumerable<CheckViewModel> checks, string sortByColumn) => GetSorted(checks, sortByColumn);

        /// <summary>
        /// Posts the checks of the current QuickBooks company to QuickBooks page by page
        /// and marks the matching checks in the grid as posted.
        /// </summary>
        private void AutoSyncChecksWithQBCompany()
        {
            // Progress is reported at 0 before the first page and at 100 after each posted page.
            bgWorkerTimer.ReportProgress(0, "Syncing Checks");
            var continuationToken = string.Empty;
            // Each pass requests the next page with the returned token; the loop ends only when a
            // response carries no continuation token.
            do
            {
                // Each page asks only for checks of the company named in the settings, with no
                // other filter.
                CheckFilter checkFilter = new CheckFilter { CompanyName = Common.Settings.QBCompanyName };
                var checkData = _checkOrchestrationHelper.GetChecks(checkFilter, continuationToken);
                // The token is saved first, so the loop test uses the token of the page just
                // fetched.
                continuationToken = checkData.ContinuationToken;
                var checks = checkData.Results;
                _checkOrchestrationHelper.PostValravikChecksToQuickBooks(checks, true);
                // Ids are compared as strings, and matching loaded checks are marked posted and
                // unticked so a later manual post skips them.
                var checkIds = checks.Select(a => a.Id.ToString()).ToList();
                listChecks.Where(a => checkIds.Contains(a.Id.ToString())).ToList().ForEach(a =>
                {
                    a.IsPosted = true;
                    a.IsSelected = false;
                });
                // A page of 25 checks reports "25 Checks Posted To QuickBooks."
                bgWorkerTimer.ReportProgress(100, $"{checks.Count} Checks Posted To QuickBooks.");
            } while (!string.IsNullOrWhiteSpace(continuationToken));
        }

        /// <summary>
        /// This function updates the account code that was selected for the checks
        /// and is then updated to quickbooks.
        /// </summary>
        /// <param name="accountType"></param>
        /// <param name="account"></param>
        /// <param name="updateUserPreferenceAccountingLinks"></param>
        private void UpdateAccountsForChecks(string accountType, AccountViewModel account, Action<string, string, string> updateUserPreferenceAccountingLinks)
        {
            // The picked name is written into the focused row first, so the credit and debit names
            // read back below already include it.
            gridViewChecks.SetFocusedRowCellValue(accountType, account.FullName);
            // The answer is kept in the UpdateUserPreference field and decides both the preference
            // update and how many checks change.
            UpdateUserPreference = MessageBox.Show(_accountChangeMessage, Common.ApplicationName, MessageBoxButtons.YesNo)
                == DialogResult.Yes;

            // Null unless the row's ValueCode cell holds a ValueCodeModel; a null code limits the
            // change to the focused check.
            var selectedValueCode = gridViewChecks.GetFocusedRowCellValue("ValueCode") as ValueCodeModel;
            var updatedCreditAccountFullName = Convert.ToString(gridViewChecks.GetFocusedRowCellValue("CreditAccount.FullName"));
            var updatedDebitAccountFullName = Convert.ToString(gridViewChecks.GetFocusedRowCellValue("DebitAccount.FullName"));
            // The preference callback runs only when the user agreed, AccountLinks exists and the
            // row has a value code; it gets the title and both account names.
            if (UpdateUserPreference && Common.Settings.AccountLinks != null && selectedValueCode != null)
            {
                updateUserPreferenceAccountingLinks(selectedValueCode.Title, updatedCreditAccountFullName, updatedDebitAccountFullName);
            }

            var selectedId = Convert.ToString(gridViewChecks.GetFocusedRowCellValue("Id"));
            // Answering No, or a row without a value code, updates only the focused check;
            // answering Yes updates every loaded check whose value code has the same title, such
            // as all three checks titled "X".
            var checks = !UpdateUserPreference || selectedValueCode == null ?
                listChecks.Where(a => a.Id == Guid.Parse(selectedId)).ToList() : listChecks.Where(a => a.ValueCode != null && a.ValueCode.Title == selectedValueCode.Title).ToList();
            var checkIds = checks.Select(a => a.Id.ToString()).ToList();
            // The service is updated by check Id before any local row changes, so the grid
            // reflects only what was sent.
            _checkOrchestrationHelper.UpdateAccountCodesForCheckRequests(checkIds, updatedCreditAccountFullName, updatedDebitAccountFullName);
            // The focused check supplies the ListID for the side that was not picked.
            var focusedCheck = listChecks.FirstOrDefault(a => a.Id == Guid.Parse(selectedId));
            foreach (var check in checks)
            {
                // The accountType string decides which side gets the picked account: anything other
                // than the debit field name updates the credit account. The other side gets the
                // focused check's account, as the service now holds it.
                if (accountType == "DebitAccount.FullName")
                {
                    check.DebitAccount = account;
                    check.CreditAccount = new AccountViewModel { ListID = focusedCheck?.CreditAccount?.ListID, FullName = updatedCreditAccountFullName };
                }
                else
                {
                    check.CreditAccount = account;
                    check.DebitAccount = new AccountViewModel { ListID = focusedCheck?.DebitAccount?.ListID, FullName = updatedDebitAccountFullName };
                }
            }

            // Redraws the grid so the new account names show on every changed row.
            grdChecks.RefreshDataSource();
        }

        /// <summary>
        /// This function shows the account lookup and updates the credit or debit account for the check.
        /// </summary>
        /// <param name="accountType"></param>
        /// <param name="updateUserPreferenceAccountingLinks"></param>
        private void ShowEntityLookupAndHandleAccountForChecks(string accountType, Action<string, string, string> updateUserPreferenceAccountingLinks)
        {
            // Opens the entity lookup with QBType 3 and no search word.
            var uiFrm = _formFactory.CreateForm<FrmQBEntityLookup>();
            uiFrm.QBType = 3;
            uiFrm.SearchWord = string.Empty;
            // Only credit-side lookups pass "atBank" as the search type; debit lookups pass an
            // empty string.
            uiFrm.SearchType = accountType == "CreditAccount.FullName" ? "atBank" : string.Empty;
            // Cancelling, or closing without a selected record, leaves every check unchanged.
            if (uiFrm.ShowDialog() == DialogResult.OK && uiFrm.SelectedRecord != null)
            {
                var account = new AccountViewModel { ListID = uiFrm.SelectedRecord.ListId, FullName = uiFrm.SelectedRecord.FullName };
                UpdateAccountsForChecks(accountType, account, updateUserPreferenceAccountingLinks);
            }
        }

        /// <summary>
        /// The credit button opens the account lookup for the credit side and passes
        /// UpdateUserPreferenceAccountingLinks as the callback that saves the preference.
        /// </summary>
        private void btnChkCreditAcct_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ShowEntityLookupAndHandleAccountForChecks("CreditAccount.FullName", UpdateUserPreferenceAccountingLinks);
        }
    }
}
