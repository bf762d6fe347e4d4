/*
 * Loads, filters and posts the form's deposit and check rows, and runs the timer-driven deposit
 * sync to QuickBooks. On load the form either starts the sync timer and the background initial
 * load or shows the company setup wizard, and exits when settings are missing or the wizard is
 * cancelled. Each timer tick may start bgWorkerTimer, and AutoSyncDepositsWtihQBCompany pages
 * through the company's deposits and posts the valid ones. Manual posting goes through
 * bgWorkerQBPost: Sync opens a QuickBooks session and processes the selected checks or deposits
 * for the current tab, then the completion handler drops the posted rows. The handlers share
 * selectedTabIndex, the per-tab row lists and Common.Settings.AccountLinks.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QBIntegrator.ClientHelpers.Valravik;
using QBIntegrator.ClientHelpers.QuickBooks;
using QBIntegrator.Extensions;
using QBIntegrator.Models;
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Orchestration.Interfaces;
using QBIntegrator.Properties;
using SelteTia.QuickBooks;
using QBIntegrator.UserInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SortOrder = QBIntegrator.Models.Enums.SortOrder;

namespace SelteTia.UserInterface
{
    public partial class FrmPendingTransaction : Form
    {
        /// <summary>
        /// Rows bound to the deposits grid; their IsSelected flags choose what is posted manually,
        /// and rows marked IsPosted are removed once the post worker completes.
        /// </summary>
        private List<DepositViewModel> listDeposits = new List<DepositViewModel>();
        private string depositTabContiniousToken = string.Empty;

        List<ExpenseViewModel> caseExpensesList = new List<ExpenseViewModel>();
        private string expensesContinuationToken = string.Empty;
        private string NO_CASEEXPENSE_VALUE_CODE = "No Value code with the type \"Case Expenses\" in Valravik. Go to Settings → Mini Directories → Value Codes and assign the proper value code with the type \"Case Expenses\"";

        List<CheckViewModel> listChecks = new List<CheckViewModel>();
        private string checkTabContiniousToken = string.Empty;

        private List<SettlementDepositsViewModel> settlementDepositsList = new List<SettlementDepositsViewModel>();

        private string settlementContinuationToken = string.Empty;
        private string NO_SETTLEMENT_VALUE_CODE = "No Value code with the type \"Settlement Amount\" in Valravik. Go to Settings → Mini Directories → Value Codes and assign the proper value code with the type \"Settlement Amount\"";

        DepositFilter GetDepositFilters()
        {
            // A staff filter applies only when an item is actually selected in the combo; typed
            // text with no selection gives null, and a code missing from the cached staff
            // directory also leaves StaffIds null.
            string staffFilterText = cmbStaffNameDeposit.SelectedItem != null ? cmbStaffNameDeposit.Text : null;
            Guid? staffCodeFilterId = _applicationCache.StaffDirectory.FirstOrDefault(x => x.StaffCode == staffFilterText)?.Id;
            string valueFilterText = cmbValueCodeDeposit.SelectedItem != null ? cmbValueCodeDeposit.Text : null;
            Guid? valueFilterId = _applicationCache.ValueCodes.FirstOrDefault(x => x.Title == valueFilterText)?.Id;

            // CaseId expects the case textbox Tag to hold a Guid when it is set, since it is
            // unboxed directly; with no Tag the filter carries Guid.Empty.
            var depositFilter = new DepositFilter
            {
                CompanyName = txtCompanyDeposit.Text,
                CaseId = txtCaseNoDeposit.Tag != null ? (Guid)txtCaseNoDeposit.Tag : Guid.Empty,
                Payor = txtPayeeDeposit.Text,
                Party = txtPartyDeposit.Text,
                Amount = txtAmountDeposit.Text,
                Memo = txtMemoDeposit.Text,
                ValueCodeIds = valueFilterId == null ? null : new List<Guid>() { (Guid)valueFilterId },
                StaffIds = staffCodeFilterId == null ? null : new List<Guid>() { (Guid)staffCodeFilterId },
                SortBy = cmbSortByDeposit.Text,
                SortOrder = GetDepositTabSortOrder()
            };

            return depositFilter;
        }

        public SortOrder? GetDepositTabSortOrder()
        {
            // Blank sort-order text means no sort order is sent.
            if (string.IsNullOrWhiteSpace(cmbSortOrderDeposit.Text))
            {
                return null;
            }
            // Only the exact text "ASC" gives ascending; any other non-blank text, "asc" included,
            // gives descending.
            return cmbSortOrderDeposit.Text == "ASC" ? SortOrder.Asc : SortOrder.Desc;
        }

        /// <summary>
        /// Runs on the UI thread through Sync. Account links are updated in memory before
        /// validation, so they change even if validation then aborts; settings are saved only after
        /// the post call returns.
        /// </summary>
        private void ProcessSelectedDeposits(string sortByColumn)
        {
            var selectedDeposits = GetSelectedDeposits();
            var depositsToProcess = SortDeposits(selectedDeposits, sortByColumn);
            UpdateValueCodeCreditDebitAccounts(depositsToProcess);

            // The cast requires every deposit to be a CheckDepositViewModel; ValidateAccounts
            // returning false stops the post entirely, not just for the failing rows.
            if (!ValidateAccounts(depositsToProcess.Cast<CheckDepositViewModel>().ToList()))
            {
                return;
            }

            // The manual path passes false as the second argument, while the timer sync passes
            // true.
            _depositOrchestrationHelper.PostValravikDepositsToQuickBooks(depositsToProcess, false);
            AppSettings.SaveSettings();
        }

        private IEnumerable<DepositViewModel> GetSelectedDeposits()
        {
            // Lazy query over listDeposits; SortDeposits materializes it into a list.
            return listDeposits.Where(st => st.IsSelected);
        }

        private static List<DepositViewModel> SortDeposits(IEnumerable<DepositViewModel> selectedDeposits, string sortByColumn)
        {
            if (string.IsNullOrEmpty(sortByColumn))
            {
                // With no sort column, deposits are ordered by value code title, a missing value
                // code counting as an empty title; titles "Fees", none and "Costs" come out as
                // none, "Costs", "Fees".
                return selectedDeposits.OrderBy(s => s.ValueCode?.Title ?? string.Empty).ToList();
            }
            return GetSortedDeposits(selectedDeposits, sortByColumn).ToList();
        }

        private static IEnumerable<DepositViewModel> GetSortedDeposits(IEnumerable<DepositViewModel> deposits, string sortByColumn)
        {
            return GetSorted(deposits, sortByColumn);
        }

        private void UpdateValueCodeCreditDebitAccounts(IEnumerable<DepositViewModel> depositsToProcess)
        {
            // Nothing is recorded unless UpdateUserPreference is set and the link list exists.
            // Each deposit must have its ValueCode, CreditAccount and DebitAccount set, since all
            // three are dereferenced.
            if (UpdateUserPreference && Common.Settings.AccountLinks != null)
            {
                foreach (var dptRow in depositsToProcess)
                {
                    // Links are matched on the exact value code title. If two deposits share a
                    // title, the later one's accounts overwrite the earlier one's on the same
                    // link.
                    var accountLink = Common.Settings.AccountLinks.FirstOrDefault(st => st.ValueCode == dptRow.ValueCode.Title);
                    if (accountLink != null)
                    {
                        accountLink.CreditAccount = dptRow.CreditAccount.FullName;
                        accountLink.DebitAccount = dptRow.DebitAccount.FullName;
                    }
                    else
                    {

                        // A value code with no link yet gets a new entry, so the next deposit with
                        // that code updates this entry instead of adding another.
                        Common.Settings.AccountLinks.Add(new MdlAccount
                        {
                            ValueCode = dptRow.ValueCode.Title,
                            CreditAccount = dptRow.CreditAccount.FullName,
                            DebitAccount = dptRow.DebitAccount.FullName
                        });
                    }
                }
            }
        }






        /// <summary>
        /// Timer-driven sync that filters only on the configured QuickBooks company name, posts
        /// each page before asking for the next, and reports progress through bgWorkerTimer.
        /// </summary>
        private void AutoSyncDepositsWtihQBCompany()
        {
            bgWorkerTimer.ReportProgress(0, "Syncing Deposits");

            string continousToken = null;
            // Each page is fetched with the same filter and the continuation token read back from
            // the previous page.
            do
            {
                var filter = new DepositFilter
                {
                    CompanyName = Common.Settings.QBCompanyName
                };
                // A null token requests the first page; the loop ends when the returned token is
                // null, empty or whitespace.
                var deposits = _depositOrchestrationHelper.GetDeposits(filter, continousToken);
                continousToken = deposits.ContinuationToken;
                AutoSyncDepositRequests(deposits.Results, bgWorkerTimer);


            } while (!string.IsNullOrWhiteSpace(continousToken));

        }

        private void AutoSyncDepositRequests(List<DepositViewModel> depositsToProcess, BackgroundWorker bgWorkerTimer)
        {

            // An empty page reports "There is no record." at 0 percent and posts nothing; the
            // outer loop still continues while a token comes back.
            if (depositsToProcess.Count == 0)
            {
                bgWorkerTimer.ReportProgress(0, "There is no record.");
                return;
            }
            // Only deposits that pass IsValidDeposit are posted, and their accounts may have been
            // replaced from the saved account links.
            var results = GetDepositsToPost(depositsToProcess);
            _depositOrchestrationHelper.PostValravikDepositsToQuickBooks(results, true);

            // Ids are compared as strings to mark the matching grid rows posted and unselected, so
            // the grid reflects this sync without a reload.
            var depositIds = results.Select(a => a.Id.ToString()).ToList();
            listDeposits.Where(a => depositIds.Contains(a.Id.ToString())).ToList().ForEach(a =>
            {
                a.IsPosted = true;
                a.IsSelected = false;
            });

            // The reported count is the number of valid deposits sent, for example "3 Deposits
            // Posted To QuickBooks." when three of five passed validation.
            bgWorkerTimer.ReportProgress(100, string.Format("{0} Deposits Posted To QuickBooks.", results.Count));
        }


        /// <summary>
        /// Filters one page to the deposits IsValidDeposit accepts, keeping their original order
        /// and dropping null entries.
        /// </summary>
        private List<DepositViewModel> GetDepositsToPost(List<DepositViewModel> depositsToProcess)
        {
            var results = new List<DepositViewModel>();

            foreach (var depositReq in depositsToProcess)
            {
                DepositViewModel updateDeposit;
                if (IsValidDeposit(depositReq, out updateDeposit))
                {

                    results.Add(updateDeposit);
                }
            }
            return results;
        }


        /// <summary>
        /// Returns the same deposit object through updatedDeposit, so any account replacement below
        /// also changes the caller's row. A deposit is accepted when, after replacement, its credit
        /// account, debit account and payor all have non-empty full names. ValueCode must not be
        /// null for a non-null deposit.
        /// </summary>
        private bool IsValidDeposit(DepositViewModel depositReq, out DepositViewModel updatedDeposit)
        {
            updatedDeposit = depositReq;

            if (depositReq == null)
            {
                return false;
            }

            var debitAccount = depositReq.DebitAccount;
            var creditAccount = depositReq.CreditAccount;
            var payerName = depositReq.Payor?.FullName;
            var isPosted = depositReq.ValuePaymentId.ToString() ?? string.Empty;

            // A saved link for the deposit's value code overrides whatever accounts the deposit
            // carried; for example a deposit with an empty debit account becomes valid if its code
            // has a link naming both accounts.
            if (!string.IsNullOrWhiteSpace(depositReq.ValueCode.Title) && Common.Settings.AccountLinks != null)
            {
                var accountLink = Common.Settings.AccountLinks.FirstOrDefault(st => st.ValueCode == depositReq.ValueCode.Title);
                if (accountLink != null)
                {
                    // The replacements are new AccountViewModel objects holding only FullName.
                    creditAccount = depositReq.CreditAccount = new AccountViewModel { FullName = accountLink.CreditAccount };
                    debitAccount = depositReq.DebitAccount = new AccountViewModel { FullName = accountLink.DebitAccount };
                }
            }

            return !string.IsNullOrEmpty(isPosted)
                && !string.IsNullOrEmpty(creditAccount.FullName)
                && !string.IsNullOrEmpty(payerName)
                && !string.IsNullOrEmpty(debitAccount.FullName);
        }



        /// <summary>
        /// Dependencies are stored after the designer setup and glyph buttons are configured; the
        /// timer is created here, but its Tick handler is only attached by StartTimer.
        /// </summary>
        public FrmPendingTransaction(IFormFactory formFactory,
            Logging.IGlobalLogger globalLogger,
            IValravikLogin valravikLogin,
            ICheckHelper checkHelper,
            IValueHelper valueHelper,
            IApplicationCache applicationCache,
            IExpenseOrchestrationHelper expenseOrchestrationHelper,
            ISettlementOrchestrationHelper settlementOrchestrationHelper,
            IAccountHelper accountHelper,
            IDepositOrchestrationHelper depositOrchestrationHelper,
            ICheckOrchestrationHelper checkOrchestrationHelper,
            IDirectoryHelper directoryHelper,
            IFirmPreferencesHelper firmPreferencesHelper)
        {
            InitializeComponent();
            Text = Common.ApplicationName + " Ver " + Common.CurrentVersion;

            btnChkDelete.Buttons[0].Kind = ButtonPredefines.Glyph;
            btnChkDelete.Buttons[0].Image = Resources.Trash_16;
            btnPostToValravikCaseExpenseTab.Buttons[0].Kind = ButtonPredefines.Glyph;
            btnPostToValravikCaseExpenseTab.Buttons[0].Image = Resources.Export_16;

            btnPostToValravikSettlementTab.Buttons[0].Kind = ButtonPredefines.Glyph;
            btnPostToValravikSettlementTab.Buttons[0].Image = Resources.Export_16;


            timer = new Timer();

            _formFactory = formFactory;
            _globalLogger = globalLogger;
            _valravikLogin = valravikLogin;
            _checkHelper = checkHelper;
            _valueHelper = valueHelper;
            this._applicationCache = applicationCache;
            this._expenseOrchestrationHelper = expenseOrchestrationHelper;
            this._settlementOrchestrationHelper = settlementOrchestrationHelper;
            this._accountHelper = accountHelper;
            this._depositOrchestrationHelper = depositOrchestrationHelper;
            this._checkOrchestrationHelper = checkOrchestrationHelper;
            this._directoryHelper = directoryHelper;
            this._firmPreferencesHelper = firmPreferencesHelper;

            // All four grids share the one OnTopRowChanged handler.
            gridViewChecks.TopRowChanged += OnTopRowChanged;
            gridViewDepositsTab.TopRowChanged += OnTopRowChanged;
            gridViewCaseExpenseTab.TopRowChanged += OnTopRowChanged;
            gridViewSettlementTab.TopRowChanged += OnTopRowChanged;
        }

        /// <summary>
        /// Records the tab index that Refresh, Search and the post worker rely on, and fills a tab
        /// only the first time it is shown or when its list is empty. The checks tab is not filled
        /// here.
        /// </summary>
        private void tbMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                selectedTabIndex = tbMain.SelectedIndex;
                Cursor = Cursors.WaitCursor;


                if (tbMain.SelectedTab == tabPageDeposits)
                {
                    if (listDeposits == null || !listDeposits.Any())
                        FillDepositsTab();
                }

                if (tbMain.SelectedTab == tabPageCaseExpenses)
                {
                    if (caseExpensesList == null || !caseExpensesList.Any())
                        FillExpensesGrid();
                }

                if (tbMain.SelectedTab == tabPageSettlementDeposits)
                {
                    if (settlementDepositsList == null || !settlementDepositsList.Any())
                        FillSettlementGrid();
                }

                if (tbMain.SelectedTab == tbPgValues)
                {
                    if (lstValues == null || !lstValues.Any())
                        FillValuesGrid();
                }
            }
            finally
            {
                // The wait cursor is reset in finally so a failing fill does not leave it showing.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// IsValueTabSupported decides whether the values tab is shown and loaded or removed with
        /// its list cleared. The current page index and known total pages go to the request, and
        /// the total pages are updated from the response.
        /// </summary>
        private void FillValuesGrid()
        {
            if (IsValueTabSupported())
            {
                ShowTabPageValues();
                var response = _valueHelper.GetValues(valuesPageIndex, valuesTotalPages);
                lstValues = response.Results;
                valuesTotalPages = response.TotalPages;
                grdValues.DataSource = lstValues;
                SetValuesNavigation();
            }
            else
            {
                HideTabPageValues();
                lstValues?.Clear();
            }
        }

        private void ShowTabPageValues()
        {
            if (!tbMain.TabPages.Contains(tbPgValues))
            {
                tbMain.PerformSafely(() =>
                {
                    tbMain.Controls.Add(tbPgValues);
                });
            }
        }

        private void HideTabPageValues()
        {
            if (tbMain.TabPages.Contains(tbPgValues))
            {
                tbMain.PerformSafely(() =>
                {
                    tbMain.Controls.Remove(tbPgValues);
                });
            }
        }

        private void frmPendingTransaction_Load(object sender, EventArgs e)
        {
            // Without loaded settings the application exits before anything else runs.
            if (Common.Settings == null)
            {
                DisableNotifyIconAndExit();
                return;
            }

            // With the setup wizard already completed, the values paging is reset and the timer
            // and the initial background load start; otherwise the wizard is shown first.
            if (Common.Settings.QBSetupWizard)
            {
                valuesPageIndex = 0;
                valuesTotalPages = 1;
                ToolTip obj = new ToolTip
                {
                    Active = true,
                    AutoPopDelay = 4000,
                    InitialDelay = 600,
                    IsBalloon = true
                };
                obj.Show("Name should start with Capital letter", this, 30);

                StartTimer();
                Cursor = Cursors.WaitCursor;
                lblCheckTotal.Text = "Initializing application..........";
                // The worker starts once the handle's creation has finished, so that it marshals
                // its work onto this thread (under Mono, Load runs before the handle's thread is
                // recorded, and the worker then ran the load, grid changes included, on its own).
                BeginInvoke(new Action(bgWorker.RunWorkerAsync));
            }
            else
            {
                ShowQBCompanySetupWizard();
            }

            // Runs on both paths, after the wizard too, so it shows the company name as it then
            // stands in settings.
            lblFileName.Text = "Connected To : " + Common.Settings.QBCompanyName;
        }
       
        /// <summary>
        /// A confirmed wizard starts the timer; cancelling it exits the application.
        /// </summary>
        private void ShowQBCompanySetupWizard()
        {
            if (_formFactory.CreateForm<FrmSetupWizard>().ShowDialog() == DialogResult.OK)
            {
                StartTimer();
            }
            else
            {
                DisableNotifyIconAndExit();
            }
        }

        /// <summary>
        /// Adds the Tick handler on each call, so it is meant to run once per form. The setting is
        /// in minutes, for example 5 gives 300000 ms; zero or less leaves the timer stopped with
        /// the handler attached.
        /// </summary>
        private void StartTimer()
        {
            timer.Tick += new EventHandler(timer_Tick);
            if (Common.Settings.SyncTimeInterval > 0)
            {
                timer.Interval = 60000 * Common.Settings.SyncTimeInterval;
                timer.Enabled = true;
                timer.Start();
            }
        }

        /// <summary>
        /// Application.Exit closes forms through a running message loop; when none is running the
        /// process is ended directly with exit code 0.
        /// </summary>
        private void DisableNotifyIconAndExit()
        {
            notifyIcon1.Visible = false;
            if (Application.MessageLoop)
            {
                Application.Exit();
            }
            else
            {
                Environment.Exit(0);
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // A tick is skipped while the previous sync is still running, when the user is not
                // authenticated, or when auto-sync is stopped.
                if (!bgWorkerTimer.IsBusy && Common.NeedleApiUser.IsAuthenticated && !Common.StopAutoSync)
                {
                    bgWorkerTimer.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                // Any failure stops the timer; saving settings from the settings dialog restarts
                // it.
                Cursor = Cursors.Default;
                _globalLogger.Error(ex.Message, ex);
                timer.Stop();
            }
        }

        private void bgWorkerQBPost_DoWork(object sender, DoWorkEventArgs e)
        {
            Sync(e);
        }

        /// <summary>
        /// The progress percentage is used as a row index into the current tab's list, and the
        /// message in UserState is appended as a new line to that row's PostResponse; the index
        /// must be within the list.
        /// </summary>
        private void bgWorkerQBPost_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var rowIndex = e.ProgressPercentage;

            if (selectedTabIndex == 0)
            {
                CheckViewModel obj = listChecks[rowIndex];
                obj.PostResponse = obj.PostResponse + (e.UserState) + Environment.NewLine;
            }
            if (selectedTabIndex == 1)
            {
                DepositViewModel obj = listDeposits[rowIndex];
                obj.PostResponse = obj.PostResponse + (e.UserState) + Environment.NewLine;
            }
        }

        /// <summary>
        /// On success, posted rows are counted and removed from the current tab's list, the total
        /// label is refreshed and the tab control and toolbar are re-enabled. When the worker
        /// reports an error, those controls are left as they are, and only the cursor is reset.
        /// </summary>
        private void bgWorkerQBPost_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    int recordsProcessed = 0;

                    if (selectedTabIndex == 0)
                    {
                        recordsProcessed = listChecks.Count(c => c.IsPosted);
                        listChecks.RemoveAll(c => c.IsPosted);
                        grdChecks.RefreshDataSource();
                        lblCheckTotal.Text = (listChecks == null ? "Total Records : 0 " : "Total Records : " + listChecks.Count.ToString());
                    }
                    else if (selectedTabIndex == 1)
                    {
                        recordsProcessed = listDeposits.Count(c => c.IsPosted);
                        listDeposits.RemoveAll(c => c.IsPosted);
                        grdDepositsTab.RefreshDataSource();
                        labelDepositsTotal.Text = (listDeposits == null ? "Total Records : 0 " : "Total Records : " + listDeposits.Count.ToString());
                    }

                    tbMain.Enabled = true;
                    tsbtnClose.Enabled = true;
                    tsBtnPost.Enabled = true;
                    tsBtnRefresh.Enabled = true;
                    if (recordsProcessed > 0)
                        MessageBox.Show(recordsProcessed.ToString() + " record(s) successfully posted.", Common.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// When called from the worker thread, Sync re-runs itself synchronously on the UI thread
        /// through Invoke and returns true, so the posting work itself runs on the UI thread. The
        /// argument must be a string array holding the tab index at position 0 and the sort column
        /// at position 1.
        /// </summary>
        private bool Sync(DoWorkEventArgs e)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke((Action)(() =>
                    {
                        Application.DoEvents();
                        Sync(e);
                    }));
                    return true;
                }
                var argumentArr = (string[])e.Argument;
                selectedTabIndex = Convert.ToInt32(argumentArr[0]);
                var sortByColumn = argumentArr[1];
                // The QuickBooks session is closed in finally, so it is ended even when processing
                // throws.
                QBConnection.StartQBSession(Common.Settings.QuickBooksFile);
                if (selectedTabIndex == 0)
                {
                    ProcessSelectedChecks(sortByColumn);
                }
                else if (selectedTabIndex == 1)
                {
                    ProcessSelectedDeposits(sortByColumn);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors are logged and shown to the user, and false is returned instead of
                // rethrowing, so the worker's completion sees no error.
                var errorMessage = "Unexpected error occured: " + ex.Message;
                _globalLogger.Error(errorMessage, ex);
                MessageBox.Show(errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                QBConnection.EndQBSession();

                if (InvokeRequired)
                {
                    Invoke((Action)(() =>
                    {
                        Cursor = Cursors.Default;
                    }));
                }
                else
                {
                    Cursor = Cursors.Default;
                }
            }
        }




        /// <summary>
        /// Updates or adds the link for a value code and saves settings at once; AccountLinks must
        /// not be null.
        /// </summary>
        private void UpdateUserPreferenceAccountingLinks(string valueCode, string creditAccount, string debitAccount)
        {
            var accountLink = Common.Settings.AccountLinks.Where(st => st.ValueCode == valueCode).FirstOrDefault();
            if (accountLink == null)
            {
                Common.Settings.AccountLinks.Add(new MdlAccount { ValueCode = valueCode, CreditAccount = creditAccount, DebitAccount = debitAccount });
            }
            else
            {
                accountLink.CreditAccount = creditAccount;
                accountLink.DebitAccount = debitAccount;
            }
            AppSettings.SaveSettings();
        }

        private void tsbtnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private async void tsBtnSettings_Click(object sender, EventArgs e)
        {
            FrmSettings settingWindow = _formFactory.CreateForm<FrmSettings>();

            var response = settingWindow.ShowDialog();

            if (response == DialogResult.OK)
            {
                // Logging out requests cancellation of both workers, waits for the logout, then
                // hides this form and shows the login dialog modally.
                if (settingWindow.LogOut)
                {
                    // CancelAsync only requests cancellation; a running worker still has to stop
                    // on its own.
                    if (bgWorkerQBPost.IsBusy)
                        bgWorkerQBPost.CancelAsync();

                    if (bgWorkerTimer.IsBusy)
                        bgWorkerTimer.CancelAsync();

                    await _valravikLogin.Logout();

                    this.Hide();
                    FrmLogin loginForm = _formFactory.CreateForm<FrmLogin>();

                    loginForm.BringToFront();
                    loginForm.ShowDialog();
                }
                else
                {
                    // Any other confirmed change reapplies the sync interval, leaving the timer
                    // stopped when the interval is zero or less.
                    timer.Stop();
                    timer.Enabled = false;

                    if (Common.Settings.SyncTimeInterval > 0)
                    {
                        timer.Interval = 60000 * Common.Settings.SyncTimeInterval;
                        timer.Enabled = true;
                        timer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the cache and the default case number type before refilling, so the refilled
        /// tab uses the new data.
        /// </summary>
        private void tsBtnRefresh_Click(object sender, EventArgs e)
        {
            _applicationCache.Refresh();

            // Fetch and update firm preferences after cache refresh
            _globalLogger.Info("Reloading firm preferences after cache refresh");
            var firmPreferencesPayload = _firmPreferencesHelper.GetFirmPreferences();
            // When no preferences or default info come back, the previously cached case number
            // type stays.
            if (firmPreferencesPayload != null && firmPreferencesPayload.DefaultInfo != null)
            {
                _applicationCache.DefaultCaseNumberType = firmPreferencesPayload.DefaultInfo.DefaultCaseNumberType;
                _globalLogger.Info($"Default case number type set to: {_applicationCache.DefaultCaseNumberType}");
            }

            // The tab indexes here are positions in tbMain; the values tab, when shown, is last.
            if (selectedTabIndex == 0)
            {
                FillChecksTab();
            }

            if (selectedTabIndex == 1)
            {
                FillDepositsTab();
            }

            if (selectedTabIndex == 2)
            {
                // Index 2 and 3 also clear their filters before reloading.
                ClearAllFiltersAndFillExpensesGrid();
            }

            if (selectedTabIndex == 3)
            {
                ClearFiltersAndFillSettlementGrid();
            }

            if (selectedTabIndex == 4)
            {
                FillValuesGrid();
            }
        }

        private void Search_Click(object sender, EventArgs e)
        {
            // Only the checks and deposits tabs respond to Search; other tab indexes do nothing.
            switch (selectedTabIndex)
            {
                case 0:
                    HandleChecksTabSearch();
                    break;
                case 1:
                    HandleDepositsTabSearch();
                    break;
            }
        }

        private void HandleDepositsTabSearch()
        {
            // The case number is validated before the grid is refilled, so the refill reads the
            // case textbox as validation left it.
            validateCaseNumber(txtCaseNoDeposit);
            FillDepositsTab(false);
        }

        private void HandleChecksTabSearch()
        {
            validateCaseNumber(txtChkCaseNo);
            FillChecksTab(false);
        }
    }
}
