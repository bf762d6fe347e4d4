/*
 * Runs the deposits tab of the pending-transaction window. It shows deposit requests fetched page
 * by page through the deposit orchestration helper and lets the user sort them by clicking column
 * headers. It also lets the user pick new credit or debit accounts through a lookup dialog.
 * FillDepositsTab resets the list, the continuation token and the loaded flag, then loads only the
 * first page; LoadPageOfDepositsFromAPI appends later pages until the service returns no token. An
 * account choice flows from a grid button through ShowEntityLookupAndHandleAccount to
 * UpdateAccount, which sends the pair to the service and then patches the loaded models so the
 * grid matches without a reload.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using QBIntegrator.Controls;
using QBIntegrator.Extensions;
using QBIntegrator.Models;
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.TimesAndValues;
using QBIntegrator.Orchestration.Interfaces;
using QBIntegrator.Properties;
using SelteTia.Helpers;
using SelteTia.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Web.UI;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;
using SortDirection = System.Web.UI.WebControls.SortDirection;

namespace SelteTia.UserInterface
{
    public partial class FrmPendingTransaction : Form
    {
        private List<TimesAndValuesView> lstValues;
        private readonly IFormFactory _formFactory;
        private readonly ICheckHelper _checkHelper;
        private readonly IValueHelper _valueHelper;
        private readonly IApplicationCache _applicationCache;
        private readonly IExpenseOrchestrationHelper _expenseOrchestrationHelper;
        private readonly ISettlementOrchestrationHelper _settlementOrchestrationHelper;
        private readonly IDepositOrchestrationHelper _depositOrchestrationHelper;
        private readonly ICheckOrchestrationHelper _checkOrchestrationHelper;
        private readonly IAccountHelper _accountHelper;
        private readonly IDirectoryHelper _directoryHelper;
        private readonly IFirmPreferencesHelper _firmPreferencesHelper;
        private IGlobalLogger _globalLogger;
        private QBIntegrator.ClientHelpers.Valravik.IValravikLogin _valravikLogin;
        private int selectedTabIndex;
        /// <summary>
        /// Set by UpdateAccount from the user's Yes/No answer. Yes saves the account links for the
        /// value code and widens the change to every loaded request sharing that value code; No
        /// limits it to the focused request.
        /// </summary>
        private bool UpdateUserPreference;
        /// <summary>
        /// Shown by UpdateAccount before the account change is applied; the answer decides the
        /// scope of the change.
        /// </summary>
        private const string _accountChangeMessage = "Would you like to change the Credit/Debit accounts for all requests under this value code?";
        private int valuesPageIndex;
        private int valuesTotalPages;
        private System.Windows.Forms.Timer timer;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl tbMain;
        private System.Windows.Forms.TabPage tbPgChecks;
        private System.Windows.Forms.TabPage tabPageDeposits;
        private System.Windows.Forms.TabPage tabPageCaseExpenses;
        private System.Windows.Forms.TabPage tabPageSettlementDeposits;
        private System.ComponentModel.BackgroundWorker bgWorkerQBPost;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Label lblCheckTotal;
        private System.Windows.Forms.Label lblNamesTotal;
        private System.Windows.Forms.PictureBox picIcon;
        private DevExpress.XtraGrid.GridControl grdChecks;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewChecks;
        private DevExpress.XtraGrid.Columns.GridColumn colChkCompany;
        private DevExpress.XtraGrid.Columns.GridColumn colChkCaseNo;
        private DevExpress.XtraGrid.Columns.GridColumn colChkValueCode;
        private DevExpress.XtraGrid.Columns.GridColumn colChkCreditAcct;
        private DevExpress.XtraGrid.Columns.GridColumn colChkPayee;
        private DevExpress.XtraGrid.Columns.GridColumn colChkDebitAcct;
        private DevExpress.XtraGrid.Columns.GridColumn colChkParty;
        private DevExpress.XtraGrid.Columns.GridColumn colChkAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colChkMemo;
        private DevExpress.XtraGrid.Columns.GridColumn colChkPostResponse;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnChkCreditAcct;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnChkDebitAcct;
        private System.Windows.Forms.TabPage tbPgValues;
        private System.Windows.Forms.Button btnValuesPrev;
        private System.Windows.Forms.Button btnValuesNext;
        private DevExpress.XtraGrid.GridControl grdValues;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewValues;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnValuesStartDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnValuesCaseNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnValuesValueCode;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnValuesParty;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnValuesProvider;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnValuesBillTo;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnValuesAmount;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnValuesDue;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnValuesBillableTime;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnValuesStatus;
        private System.Windows.Forms.Label lblValuesTotal;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit4;
        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton tsbtnClose;
        private System.Windows.Forms.ToolStripButton tsBtnPost;
        private System.Windows.Forms.ToolStripButton tsBtnSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsBtnRefresh;
        private System.Windows.Forms.ToolStripButton tsBtnLink;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.BackgroundWorker bgWorkerTimer;
        private System.ComponentModel.BackgroundWorker bgWorker;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnNamePrev;
        private System.Windows.Forms.Button btnNameNext;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraGrid.Columns.GridColumn colChkStaffCode;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkSelectItemCheckEdit;
        private System.Windows.Forms.Label lblCheckSelectedTotalAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colChkDelete;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnChkDelete;
        private DevExpress.XtraGrid.Columns.GridColumn colChkReqDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit chkCaseHyperLink;
        private System.Windows.Forms.ComboBox cmbChkSortOrder;
        private System.Windows.Forms.ComboBox cmbChkSortBy;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtChkMemo;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtChkAmount;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtChkPayee;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtChkParty;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbChkValueCode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtChkCaseNo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbChkStaffName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnChkSearch;
        private System.Windows.Forms.TextBox txtChkCompany;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button btnSearchDeposit;
        private System.Windows.Forms.TextBox txtCompanyDeposit;
        private System.Windows.Forms.Label labelCompanyDepositsTab;
        private System.Windows.Forms.ComboBox cmbSortOrderDeposit;
        private System.Windows.Forms.ComboBox cmbSortByDeposit;
        private System.Windows.Forms.Label labelSortByDepositsTab;
        private System.Windows.Forms.TextBox txtMemoDeposit;
        private System.Windows.Forms.Label labelMemoDepositsTab;
        private System.Windows.Forms.TextBox txtAmountDeposit;
        private System.Windows.Forms.Label labelAmountDepositsTab;
        private System.Windows.Forms.TextBox txtPayeeDeposit;
        private System.Windows.Forms.Label labelPartyDepositsTab;
        private System.Windows.Forms.TextBox txtPartyDeposit;
        private System.Windows.Forms.Label labelPayorDepositsTab;
        private System.Windows.Forms.ComboBox cmbValueCodeDeposit;
        private System.Windows.Forms.Label labelValueCodeDepositsTab;
        private System.Windows.Forms.TextBox txtCaseNoDeposit;
        private System.Windows.Forms.Label labelCaseNoDepositsTab;
        private System.Windows.Forms.ComboBox cmbStaffNameDeposit;
        private System.Windows.Forms.Label labelStaffNameDepositsTab;
        private System.Windows.Forms.Label labelDepositsTabSelectedTotalAmount;
        private DevExpress.XtraGrid.GridControl grdDepositsTab;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDepositsTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridCompanyColumnDepositsTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridStaffNameColumnDepositsTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridCaseNumberColumnDepositsTab;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit DepositsTabCaseHyperLink;
        private DevExpress.XtraGrid.Columns.GridColumn gridValueCodeColumnDepositsTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridDebitAccountColumnDepositsTab;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnDepositDebitAcct;
        private DevExpress.XtraGrid.Columns.GridColumn gridPayorColumnDepositsTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridPartyColumnDepositsTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridCreditAccountColumnDepositsTab;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnDepositCreditAcct;
        private DevExpress.XtraGrid.Columns.GridColumn gridCheckNoColumnDepositsTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridAmountColumnDepositsTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMemoDepositsTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStatusDepositsTab;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit depositsTabSelectItemCheckEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRequestDateDepositsTab;
        private System.Windows.Forms.Label labelDepositsTotal;
        private System.Windows.Forms.ToolStrip toolStripSyncOption;
        private System.Windows.Forms.ToolStripLabel toolStripLabelValravikQB;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabelQBValravik;
        private QBIntegrator.Controls.CustomDateTimePicker dateTimeTxnDateCaseExpensesTab;
        private System.Windows.Forms.ComboBox cmbSortOrderCaseExpensesTab;
        private System.Windows.Forms.ComboBox cmbSortByCaseExpensesTab;
        private System.Windows.Forms.TextBox txtCheckNoCaseExpensesTab;
        private System.Windows.Forms.TextBox txtMemoCaseExpensesTab;
        private System.Windows.Forms.TextBox txtReferenceNoCaseExpensesTab;
        private System.Windows.Forms.TextBox txtAmountCaseExpensesTab;
        private System.Windows.Forms.TextBox txtPartyCaseExpensesTab;
        private System.Windows.Forms.TextBox txtCaseNoCaseExpensesTab;
        private System.Windows.Forms.Button btnSearchCaseExpensesTab;
        private System.Windows.Forms.Label labelTxnDateCaseExpensesTab;
        private System.Windows.Forms.Label labelCheckNoCaseExpensesTab;
        private System.Windows.Forms.Label labelMemoCaseExpensesTab;
        private System.Windows.Forms.Label labelReferenceNoCaseExpensesTab;
        private System.Windows.Forms.Label labelSortByCaseExpensesTab;
        private System.Windows.Forms.Label labelAmountCaseExpensesTab;
        private System.Windows.Forms.Label labelPartyCaseExpensesTab;
        private System.Windows.Forms.Label labelCaseNoCaseExpensesTab;
        private System.Windows.Forms.TextBox txtProviderCaseExpensesTab;
        private System.Windows.Forms.Label labelProviderCaseExpensesTab;
        private DevExpress.XtraGrid.GridControl grdCaseExpenseTab;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewCaseExpenseTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridCaseNumberColumnCaseExpenseTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTxnDateCaseExpenseTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridValueCodeColumnCaseExpenseTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridProviderColumnCaseExpenseTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridPartyColumnCaseExpenseTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridAmountColumnCaseExpenseTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMemoCaseExpenseTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridCheckNoColumnCaseExpenseTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridReferenceColumnCaseExpenseTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPostToValravikCaseExpenseTab;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnPostToValravikCaseExpenseTab;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmbValueCodeCaseExpenseGrid;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit CaseExpenseTabCaseHyperLink;
        private QBIntegrator.Controls.CustomDateTimePicker dateTimeTxnDateSettlementTab;
        private System.Windows.Forms.ComboBox cmbSortOrderSettlementTab;
        private System.Windows.Forms.ComboBox cmbSortBySettlementTab;
        private System.Windows.Forms.TextBox txtMemoSettlementTab;
        private System.Windows.Forms.TextBox txtAmountSettlementTab;
        private System.Windows.Forms.TextBox txtPartySettlementTab;
        private System.Windows.Forms.TextBox txtCaseNoSettlementTab;
        private System.Windows.Forms.Button btnSearchSettlementTab;
        private System.Windows.Forms.Label labelTxnDateSettlementTab;
        private System.Windows.Forms.Label labelMemoSettlementTab;
        private System.Windows.Forms.Label labelSortBySettlementTab;
        private System.Windows.Forms.Label labelAmountSettlementTab;
        private System.Windows.Forms.Label labelPartySettlementTab;
        private System.Windows.Forms.Label labelCaseNoSettlementTab;
        private System.Windows.Forms.TextBox txtProviderSettlementTab;
        private System.Windows.Forms.Label labelProviderSettlementTab;
        private DevExpress.XtraGrid.GridControl grdSettlementTab;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSettlementTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridCaseNumberColumnSettlementTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTxnDateSettlementTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridValueCodeColumnSettlementTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridProviderColumnSettlementTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridPartyColumnSettlementTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridAmountColumnSettlementTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMemoSettlementTab;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPostToValravikSettlementTab;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnPostToValravikSettlementTab;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmbValueCodeSettlementTabGrid;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit SettlementTabCaseHyperLink;
        private bool expenseTabLoaded;
        private GridColumn colExpenseAltCase1;
        private GridColumn colExpenseAltCase2;
        private bool checkTabDataLoaded;
        private GridColumn colChkAltCase1;
        private GridColumn colChkAltCase2;
        private bool settlementTabLoaded;
        private GridColumn colSettlementAltCase1;
        private GridColumn colSettlementAltCase2;

        #region Deposit Tab

        /// <summary>
        /// Works together with the continuation token. It is false until a page has been fetched,
        /// so the first call to LoadPageOfDepositsFromAPI goes through even though the token is
        /// empty.
        /// </summary>
        private bool depositTabDataLoaded = false;

        /// <summary>
        /// These columns are built at run time by InitializeAltCaseColumnsForDeposits rather than
        /// with the other grid columns, and stay null until ConfigureAltCaseColumnsForDeposits
        /// first runs.
        /// </summary>
        private GridColumn colDepositAltCase1;
        private GridColumn colDepositAltCase2;

        /// <summary>
        /// Creates both alternate case number columns, hidden, and adds them to the deposits view.
        /// The dotted FieldName binds each column to a nested property of the row's Case. Both
        /// columns ask for VisibleIndex 4, and at most one of them is made visible later.
        /// </summary>
        private void InitializeAltCaseColumnsForDeposits()
        {
            // Alt Case Number 1 Column
            colDepositAltCase1 = new GridColumn()
            {
                Caption = "Alt Case #1",
                FieldName = "Case.AlternateCaseNumber1",
                Name = "colDepositAltCase1",
                Visible = false,
                VisibleIndex = 4,
                Width = 70
            };
            // The column is display-only: no editing, grouping, incremental search or filter.
            // Sorting stays possible and is driven by GridViewDepositsTab_MouseDown.
            colDepositAltCase1.OptionsColumn.AllowEdit = false;
            colDepositAltCase1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            colDepositAltCase1.OptionsColumn.AllowIncrementalSearch = false;
            colDepositAltCase1.OptionsFilter.AllowFilter = false;

            // Alt Case Number 2 Column
            colDepositAltCase2 = new GridColumn()
            {
                Caption = "Alt Case #2",
                FieldName = "Case.AlternateCaseNumber2",
                Name = "colDepositAltCase2",
                Visible = false,
                VisibleIndex = 4,
                Width = 70
            };
            colDepositAltCase2.OptionsColumn.AllowEdit = false;
            colDepositAltCase2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            colDepositAltCase2.OptionsColumn.AllowIncrementalSearch = false;
            colDepositAltCase2.OptionsFilter.AllowFilter = false;


            // The columns must belong to the view's column collection before
            // ConfigureAltCaseColumnsForDeposits can toggle their Visible flags.
            if (
                !this.gridViewDepositsTab.Columns.Contains(
                    this.colDepositAltCase1))
            {

                this.gridViewDepositsTab.Columns.Add(this.colDepositAltCase1);
            }
            if (
                !this.gridViewDepositsTab.Columns.Contains(
                    this.colDepositAltCase2))
            {

                this.gridViewDepositsTab.Columns.Add(this.colDepositAltCase2);
            }
        }
        /// <summary>
        /// Builds the columns on first use, when either field is still null, then shows the column
        /// that matches the cached default case number type. For AltCaseNumber2, column 1 is hidden
        /// and column 2 is shown. For any other type, both stay hidden.
        /// </summary>
        private void ConfigureAltCaseColumnsForDeposits()
        {
            if (colDepositAltCase1 == null || colDepositAltCase2 == null)
            {
                InitializeAltCaseColumnsForDeposits();
            }
            colDepositAltCase1.Visible = _applicationCache.DefaultCaseNumberType ==
                                           DefaultCaseNumberType.AltCaseNumber1;

            colDepositAltCase2.Visible = _applicationCache.DefaultCaseNumberType ==
                                         DefaultCaseNumberType.AltCaseNumber2;
        }

        /// <summary>
        /// Turns a click on a column header into a server-side re-sort. The sort-by and sort-order
        /// combos are updated first, then the tab reloads while keeping the user's filters.
        /// </summary>
        private void GridViewDepositsTab_MouseDown(object sender, MouseEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi = gridViewDepositsTab.CalcHitInfo(e.Location);
            // A click on a column edge starts a resize, so it must not also change the sort.
            if (hi.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.ColumnEdge)
            {
                return;
            }
            // Only clicks in the header panel on an actual column count; clicks on cells or empty
            // header space are ignored.
            if ((hi.InColumnPanel) && (hi.Column != null))
            {
                string colName = hi.Column.Name;
                // Maps the clicked column's Name to the sort key written into the sort-by combo.
                // Columns missing from this list, such as check number, status and the two account
                // columns, fall to default and return without any sorting.
                switch (colName)
                {
                    case "gridCompanyColumnDepositsTab":
                        cmbSortByDeposit.Text = "CompanyId";
                        break;
                    case "gridStaffNameColumnDepositsTab":
                        cmbSortByDeposit.Text = "StaffName";
                        break;
                    case "gridCaseNumberColumnDepositsTab":
                        cmbSortByDeposit.Text = "CaseNumber";
                        break;
                    case "colDepositAltCase1":
                        cmbSortByDeposit.Text = "AlternateCaseNumber1";
                        break;
                    case "colDepositAltCase2":
                        cmbSortByDeposit.Text = "AlternateCaseNumber2";
                        break;
                    case "gridValueCodeColumnDepositsTab":
                        cmbSortByDeposit.Text = "ValueCode";
                        break;
                    case "gridPayorColumnDepositsTab":
                        cmbSortByDeposit.Text = "Payor";
                        break;
                    case "gridPartyColumnDepositsTab":
                        cmbSortByDeposit.Text = "Party";
                        break;
                    case "gridAmountColumnDepositsTab":
                        cmbSortByDeposit.Text = "Amount";
                        break;
                    case "gridColumnMemoDepositsTab":
                        cmbSortByDeposit.Text = "Memo";
                        break;
                    case "gridColumnRequestDateDepositsTab":
                        cmbSortByDeposit.Text = "RequestedDate";
                        break;
                    default:
                        return;
                }
                // PredictNextSortDirection gets the column's current order and returns the next
                // direction as a SortDirection. That value is then translated to a DevExpress
                // ColumnSortOrder.
                var SortDirection = PredictNextSortDirection(hi.Column.SortOrder);
                // BeginSort and EndSort batch the two changes, so the view re-sorts once.
                // ClearSorting makes the clicked column the only sorted one.
                gridViewDepositsTab.BeginSort();
                gridViewDepositsTab.ClearSorting();
                hi.Column.SortOrder = SortDirection == SortDirection.Ascending ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.Descending;
                gridViewDepositsTab.EndSort();
                // Mirrors the new order into the sort-order combo as "ASC" or "DESC".
                // FillDepositsTab(false) skips ResetDepositFilters, which would otherwise blank
                // both sort combos and drop this choice.
                cmbSortOrderDeposit.Text = hi.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending ? "ASC" : "DESC";
                this.FillDepositsTab(false);
            }
        }

        /// <summary>
        /// Writes the chosen account into the focused row, then applies the row's credit/debit pair
        /// to one request or to every loaded request with the same value code. The focused row must
        /// carry a Guid-formatted "Id"; without a ValueCodeModel under "ValueCode" only that row
        /// changes, as for the checks.
        /// </summary>
        private void UpdateAccount(string accountType, AccountViewModel account, Action<string, string, string> updateUserPreferenceAccountingLinks)
        {
            // The new name is written into the focused cell first, so the credit and debit names
            // read back below already include the user's choice.
            gridViewDepositsTab.SetFocusedRowCellValue(accountType, account.FullName);
            UpdateUserPreference = MessageBox.Show(_accountChangeMessage, Common.ApplicationName,
                    MessageBoxButtons.YesNo) == DialogResult.Yes;
            // A row whose ValueCode is not a ValueCodeModel yields null here. That blocks both the
            // preference save and the wide scope below.
            ValueCodeModel selectedValueCode = gridViewDepositsTab.GetFocusedRowCellValue("ValueCode") as ValueCodeModel;
            string creditAccountName = Convert.ToString(gridViewDepositsTab.GetFocusedRowCellValue("CreditAccount.FullName"));
            string debitAccountName = Convert.ToString(gridViewDepositsTab.GetFocusedRowCellValue("DebitAccount.FullName"));
            // Preference links are saved only when all three hold: the user answered Yes, the
            // settings have an AccountLinks collection, and the row has a value code. They are
            // keyed by the value code's Title.
            if (UpdateUserPreference &&
                Common.Settings.AccountLinks != null && selectedValueCode != null)
            {
                updateUserPreferenceAccountingLinks(selectedValueCode.Title, creditAccountName, debitAccountName);
            }

            string selectedId = Convert.ToString(gridViewDepositsTab.GetFocusedRowCellValue("Id"));
            // Chooses which requests change. With Yes and a value code titled "X", every loaded
            // deposit whose ValueCode.Title is "X" is included, the focused one among them. With
            // No, only the deposit whose Id matches the focused row is included. Requests on pages
            // not yet fetched are never part of this list.
            var entryTypes = UpdateUserPreference && selectedValueCode != null
                    ? listDeposits.Where(a => a.ValueCode != null && a.ValueCode.Title == selectedValueCode.Title).ToList()
                    : listDeposits.Where(a => a.Id == Guid.Parse(selectedId) ).ToList();
            // The service takes request ids as strings, so the Guid ids are converted here.
            var transactionIds = entryTypes.Select(a => a.Id.ToString()).ToList();
            // The service receives both account names for each request, not only the side that
            // changed. The local models below are then updated on both sides, so the grid
            // matches without reloading.
            _depositOrchestrationHelper.UpdateAccountCodesForDepositRequests(transactionIds, creditAccountName, debitAccountName);
            // The focused request supplies the ListID for the side that did not change, because
            // the grid cell only carries the account's name.
            var focusedItem = listDeposits.FirstOrDefault(a => a.Id == Guid.Parse(selectedId));
            foreach (var requestItem in entryTypes)
            {
                // Choosing a debit account puts the chosen AccountViewModel instance on every
                // matched request. Each request then gets its own new credit model, built from the
                // focused request's ListID and the name read from the grid. The credit branch
                // mirrors this.
                if (accountType == "DebitAccount.FullName")
                {
                    requestItem.DebitAccount = account;
                    requestItem.CreditAccount = new AccountViewModel { ListID = focusedItem?.CreditAccount?.ListID, FullName = creditAccountName };
                }
                else
                {
                    requestItem.CreditAccount = account;
                    requestItem.DebitAccount = new AccountViewModel { ListID = focusedItem?.DebitAccount?.ListID, FullName = debitAccountName };
                }
            }
            // The models were changed in place, so the grid is told to redraw from its current
            // data source.
            grdDepositsTab.RefreshDataSource();
        }

        /// <summary>
        /// Opens the entity lookup and passes a chosen record to UpdateAccount as an
        /// AccountViewModel. If the dialog is cancelled or nothing is selected, nothing changes.
        /// Only the debit lookup is narrowed with the "atBank" search type; the credit lookup has
        /// no search type.
        /// </summary>
        private void ShowEntityLookupAndHandleAccount(string accountType, Action<string, string, string> updateUserPreferenceAccountingLinks)
        {
            var formEntityLookup = _formFactory.CreateForm<FrmQBEntityLookup>();
            formEntityLookup.QBType = 3;
            formEntityLookup.SearchWord = string.Empty;
            formEntityLookup.SearchType = accountType == "DebitAccount.FullName" ? "atBank" : string.Empty;

            if (formEntityLookup.ShowDialog() == DialogResult.OK && formEntityLookup.SelectedRecord != null)
            {
                var accountViewModel = new AccountViewModel
                {
                    ListID = formEntityLookup.SelectedRecord.ListId,
                    FullName = formEntityLookup.SelectedRecord.FullName
                };

                UpdateAccount(accountType, accountViewModel, updateUserPreferenceAccountingLinks);
            }
        }

        /// <summary>
        /// The field name passed in does three jobs: it names the cell to write, decides which side
        /// of the pair is replaced, and sets the lookup's search type.
        /// </summary>
        private void btnDepositsTabDebitAcct_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            ShowEntityLookupAndHandleAccount("DebitAccount.FullName", UpdateUserPreferenceAccountingLinks);
        }

        /// <summary>
        /// Same flow as the debit button, but for the credit side; its lookup carries no search
        /// type.
        /// </summary>
        private void btnDepositsTabCreditAcct_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            ShowEntityLookupAndHandleAccount("CreditAccount.FullName", UpdateUserPreferenceAccountingLinks);
        }

        /// <summary>
        /// Reloads the tab from its first page. With the default true, the staff and value code
        /// combos are refilled and every filter box is blanked. Header sorting passes false so the
        /// current filters and sort survive. The list, the token and the loaded flag are all reset
        /// here, so LoadPageOfDepositsFromAPI starts over instead of appending to old rows.
        /// </summary>
        private void FillDepositsTab(bool resetFilters = true)
        {
            Cursor = Cursors.WaitCursor;

            labelDepositsTotal.Text = "Loading Deposits..........";
            
            if (resetFilters)
            {
                ResetDepositFilters();
            }

            // The flag must be false before the load below. Otherwise the empty token left by a
            // finished earlier load would make LoadPageOfDepositsFromAPI return without fetching
            // anything.
            depositTabDataLoaded = false;
            this.listDeposits = new List<DepositViewModel>();
            depositTabContiniousToken = string.Empty;
            // Column visibility is set again on each fill, so a change to the cached default case
            // number type is picked up on the next reload.
            ConfigureAltCaseColumnsForDeposits();
            LoadPageOfDepositsFromAPI();
            // The loading text is cleared once the first page is in. The selected-amount label is
            // also blanked, since the earlier selection belonged to the discarded list.
            labelDepositsTotal.Text = "";
            labelDepositsTabSelectedTotalAmount.Text = "";
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Fetches one page with the current filters and the stored continuation token, appends it,
        /// and saves the next token. After a fill, the first call runs with an empty token. If it
        /// returns token "T", the next call sends "T". Once a page comes back with a blank token,
        /// the token is stored empty and the flag set, so every later call returns at the guard.
        /// </summary>
        private void LoadPageOfDepositsFromAPI()
        {
            // An empty token together with a finished load means every page has already been
            // fetched.
            if (string.IsNullOrWhiteSpace(depositTabContiniousToken) && depositTabDataLoaded)
            {
                return;
            }

            var filters = GetDepositFilters();
            var result = _depositOrchestrationHelper.GetDeposits(filters, depositTabContiniousToken);
            // Pages accumulate in the same list, so the grid shows every page fetched so far, not
            // only the latest one.
            listDeposits.AddRange(result.Results);
            // A blank or whitespace token from the service is stored as empty, so the guard above
            // sees a single "no more pages" value.
            if (!string.IsNullOrWhiteSpace(result.ContinuationToken))
            {
                depositTabContiniousToken = result.ContinuationToken;
            }
            else
            {
                depositTabContiniousToken = string.Empty;
            }
            // The data source is set again to the same list and refreshed, so rows appended to it
            // become visible in the grid.
            grdDepositsTab.DataSource = listDeposits;
            grdDepositsTab.RefreshDataSource();
            depositTabDataLoaded = true;
        }

        /// <summary>
        /// Puts every deposit filter back to its empty state before a fresh load. The staff and
        /// value code combos are refilled, not just cleared.
        /// </summary>
        private void ResetDepositFilters()
        {
            FillStaffComboData(cmbStaffNameDeposit);
            FillValueCodeComboData(cmbValueCodeDeposit);

            txtCompanyDeposit.Text = string.Empty;
            // The case number box's Tag is cleared along with its Text, so no value stored on the
            // control outlives the reset.
            txtCaseNoDeposit.Tag = null;
            txtCaseNoDeposit.Text = string.Empty;
            txtPayeeDeposit.Text = string.Empty;
            txtPartyDeposit.Text = string.Empty;
            txtAmountDeposit.Text = string.Empty;
            txtMemoDeposit.Text = string.Empty;

            // Both Text and SelectedIndex are cleared, because a combo can hold typed text while
            // no list item is selected; header sorting sets Text directly.
            cmbSortByDeposit.Text = string.Empty;
            cmbSortByDeposit.SelectedIndex = -1;
            cmbSortOrderDeposit.Text = string.Empty;
            cmbSortOrderDeposit.SelectedIndex = -1;
        }

        #endregion
    }
}
