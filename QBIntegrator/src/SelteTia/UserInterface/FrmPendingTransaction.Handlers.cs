/*
 * Event handlers and helpers for the pending-transaction form, which lists checks and deposits
 * waiting to be posted to QuickBooks and keeps Valravik in step with the QuickBooks company. Most
 * handlers branch on selectedTabIndex: 0 is checks, 1 deposits, 2 case expenses and 3 settlement
 * deposits. The checks and deposits grids are bound to the listChecks and listDeposits row lists,
 * so totals, posting and clean-up all read and change those lists. Posting goes through a
 * confirmation dialog and then bgWorkerQBPost, the start-up load runs through bgWorker, and
 * auto-sync runs through bgWorkerTimer, whose handlers share the work between worker and UI
 * thread. Minimizing sends the form to the tray, and closing it ends the application.
 */
#region Using Directives

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.Events;
using log4net;
using Microsoft.Win32;
using Ninject;
using QBIntegrator.ClientHelpers.Valravik;
using QBIntegrator.ClientHelpers.QuickBooks;
using QBIntegrator.Extensions;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.Accounts;
using QBIntegrator.Models.Valravik.FirmPreferences;
using QBIntegrator.Models.Valravik.TimesAndValues;
using SelteTia.QuickBooks;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;

#endregion Using Directives

namespace SelteTia.UserInterface
{
    /// <summary>
    /// Main Form
    /// </summary>

    public partial class FrmPendingTransaction : Form
    {
        /// <summary>
        /// Recomputes the footer totals of the active tab whenever a row's selection box changes,
        /// so the labels show only what is currently ticked.
        /// </summary>
        private void Select_CheckedChanged(object sender, EventArgs e)
        {
            if (selectedTabIndex == 0)
            {
                // PostEditor, CloseEditor and UpdateCurrentRow push the checkbox edit into the
                // bound row first; without them the click is not yet in IsSelected and the sum
                // would lag one change behind.
                gridViewChecks.PostEditor();
                gridViewChecks.CloseEditor();
                gridViewChecks.UpdateCurrentRow();
                double checksTotalSelectedAmount = listChecks.Where(m => m.IsSelected).Sum(m => m.Amount);
                // The "###0.00" format always gives two decimals and no thousands separator, so
                // 1234.5 shows as "1234.50" and an empty selection shows as "0.00".
                lblCheckSelectedTotalAmount.Text = "Total Amount : $" + checksTotalSelectedAmount.ToString("###0.00");
                // Total Records counts selected rows only, not every row in the grid.
                lblCheckTotal.Text = String.Format("Total Records : {0}", listChecks.Count(m => m.IsSelected));
            }
            if (selectedTabIndex == 1)
            {
                gridViewDepositsTab.PostEditor();
                gridViewDepositsTab.CloseEditor();
                gridViewDepositsTab.UpdateCurrentRow();

                double depositsTotalSelectedAmount = listDeposits.Where(m => m.IsSelected).Sum(m => m.Amount);

                labelDepositsTabSelectedTotalAmount.Text = "Total Amount : $" + depositsTotalSelectedAmount.ToString("###0.00");

                labelDepositsTotal.Text = String.Format("Total Records : {0}", listDeposits.Count(m => m.IsSelected));
            }
        }

        /// <summary>
        /// Opens the focused row's case in the case portal for the current environment; does
        /// nothing if the row has no case.
        /// </summary>
        private void CaseHyperLink_Click(object sender, EventArgs e)
        {
            if (!(sender is HyperLinkEdit)) return;

            // The null-conditional yields null when no case is focused, and the string check below
            // then ends the handler.
            var caseId = GetFocusedCase()?.Id.ToString();

            if (string.IsNullOrEmpty(caseId)) return;

            // Process.Start with a URL opens it in the system's default handler, normally the
            // browser.
            Process.Start(GetAppUrl(caseId));
        }

        /// <summary>
        /// Reads the "Case" cell of the focused row in the active tab's grid; the as-cast gives
        /// null when the cell is empty or not a CaseMinViewModel, and any tab index outside 0 to 3
        /// also gives null.
        /// </summary>
        private CaseMinViewModel GetFocusedCase()
        {
            if (selectedTabIndex == 0)
            {
                return gridViewChecks.GetFocusedRowCellValue("Case") as CaseMinViewModel;
            }

            if (selectedTabIndex == 1)
            {
                return gridViewDepositsTab.GetFocusedRowCellValue("Case") as CaseMinViewModel;
            }
            if (selectedTabIndex == 2)
            {
                return gridViewCaseExpenseTab.GetFocusedRowCellValue("Case") as CaseMinViewModel;
            }
            if (selectedTabIndex == 3)
            {
                return gridViewSettlementTab.GetFocusedRowCellValue("Case") as CaseMinViewModel;
            }

            return null;
        }

        /// <summary>
        /// Runs a tab's filter when Enter is pressed in one of its filter controls; the tab to
        /// refill is chosen from the control's parent page.
        /// </summary>
        private void filter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                var txt = (System.Windows.Forms.Control)sender;

                // The two case-number boxes must resolve to a real case before filtering; on a
                // failed lookup the refill is skipped and the user keeps editing.
                if (txt == txtCaseNoDeposit && !validateCaseNumber(txtCaseNoDeposit))
                {
                    return;
                }

                if (txt == txtChkCaseNo && !validateCaseNumber(txtChkCaseNo))
                {
                    return;
                }

                if (txt.Parent == tbPgChecks)
                {
                    // The false argument is passed on to FillChecksTab; the start-up load in
                    // bgWorker_DoWork passes true instead.
                    FillChecksTab(false);
                }
                else if (txt.Parent == tabPageDeposits)
                {
                    FillDepositsTab(false);
                }
                else if (txt.Parent == tabPageCaseExpenses)
                {
                    FillExpensesGrid();
                }
                else if (txt.Parent == tabPageSettlementDeposits)
                {
                    FillSettlementGrid();
                }
            }
        }

        /// <summary>
        /// Resolves a typed case number to a case id and stores it in the box's Tag. An empty or
        /// blank box is valid and clears Tag to null, so the filter is then unrestricted by case.
        /// </summary>
        private bool validateCaseNumber(TextBox caseTextBox)
        {
            if (string.IsNullOrWhiteSpace(caseTextBox.Text))
            {
                caseTextBox.Tag = null;
                return true;
            }

            var caseId = GetCaseIdByCaseNumber(caseTextBox.Text.ToString());
            // A missing result and Guid.Empty are both treated as an unknown case number; Tag is
            // left unchanged in that case.
            if (!caseId.HasValue || caseId == Guid.Empty)
            {
                if (MessageBox.Show("Please Enter a Valid Case Number", "Invalid Case Number", MessageBoxButtons.OK) == DialogResult.OK)
                {
                    return false;
                }
            }
            caseTextBox.Tag = caseId;
            return true;
        }

        /// <summary>
        /// Fills a combo with one entry per staff directory member, as KeyValuePair items whose Key
        /// is the staff id and whose Value, the StaffCode, is what the combo shows.
        /// </summary>
        private void FillStaffComboData(ComboBox comboBox)
        {
            // Selection is cleared before the items so no stale selected pair survives the refill.
            comboBox.SelectedItem = null;
            comboBox.Items.Clear();
            foreach (var item in _applicationCache.StaffDirectory)
            {
                comboBox.Items.Add(new KeyValuePair<Guid, string>(item.Id, item.StaffCode));
            }

            comboBox.DisplayMember = "Value";
            comboBox.ValueMember = "Key";
        }

        /// <summary>
        /// Same shape as the staff combo, but lists only value codes marked Active, showing each by
        /// its Title.
        /// </summary>
        private void FillValueCodeComboData(ComboBox comboBox)
        {
            comboBox.SelectedItem = null;
            comboBox.Items.Clear();
            foreach (var item in _applicationCache.ValueCodes.Where(a => a.Active).ToList())
            {
                comboBox.Items.Add(new KeyValuePair<Guid, string>(item.Id, item.Title));
            }

            comboBox.DisplayMember = "Value";
            comboBox.ValueMember = "Key";
        }

        /// <summary>
        /// Starts a QuickBooks post for the selected rows of the checks or deposits tab, after the
        /// user confirms a summary of count and total in FrmQBPostConfirm.
        /// </summary>
        private void tsBtnPost_Click(object sender, EventArgs e)
        {
            // A second post cannot start while bgWorkerQBPost is still running.
            if (bgWorkerQBPost.IsBusy) return;

            FrmQBPostConfirm frm = _formFactory.CreateForm<FrmQBPostConfirm>();
            if (selectedTabIndex == 0)
            {
                gridViewChecks.PostEditor();
                gridViewChecks.CloseEditor();
                gridViewChecks.UpdateCurrentRow();

                // PostResponse is cleared on every row, selected or not, so results from an
                // earlier post do not show beside the new run.
                listChecks.ToList().ForEach(c => c.PostResponse = string.Empty);
                frm.TotalAmount = listChecks.Where(st => st.IsSelected == true).Select(st => st.Amount).Sum();
                frm.TransactionCount = listChecks.Where(st => st.IsSelected == true).Count();
                // IsCheckDeposit tells the dialog whether the summary is for checks (true) or
                // deposits (false).
                frm.IsCheckDeposit = true;
            }
            else if (selectedTabIndex == 1)
            {
                gridViewDepositsTab.PostEditor();
                gridViewDepositsTab.CloseEditor();
                gridViewDepositsTab.UpdateCurrentRow();

                listDeposits.ToList().ForEach(c => c.PostResponse = string.Empty);
                double sum = listDeposits.Where(st => st.IsSelected == true).Select(st => st.Amount).Sum();
                frm.TotalAmount = Convert.ToDouble(sum);
                frm.TransactionCount = listDeposits.Where(st => st.IsSelected == true).Count();
                frm.IsCheckDeposit = false;
            }

            if (frm.ShowDialog() == DialogResult.Yes)
            {
                // Tabs and the post, refresh and close buttons are disabled here so nothing
                // changes the lists while the worker reads them.
                Cursor = Cursors.WaitCursor;
                tbMain.Enabled = false;
                tsBtnPost.Enabled = false;
                tsBtnRefresh.Enabled = false;
                tsbtnClose.Enabled = false;

                // When the user overrides accounts, the chosen full names replace the credit
                // and/or debit account on selected rows only; an empty name leaves that side as it
                // was.
                if (frm.OverrideAccount)
                {
                    UpdateUserPreference = false;

                    if (selectedTabIndex == 0)
                    {
                        if (!String.IsNullOrEmpty(frm.CreditAccount))
                        {
                            listChecks.Where(c => c.IsSelected).ToList().ForEach(c => c.CreditAccount.FullName = frm.CreditAccount);
                        }

                        if (!String.IsNullOrEmpty(frm.DebitAccount))
                        {
                            listChecks.Where(c => c.IsSelected).ToList().ForEach(c => c.DebitAccount.FullName = frm.DebitAccount);
                        }
                    }
                    else if (selectedTabIndex == 1)
                    {
                        if (!String.IsNullOrEmpty(frm.CreditAccount))
                        {
                            listDeposits.Where(c => c.IsSelected).ToList().ForEach(c => c.CreditAccount.FullName = frm.CreditAccount);
                        }

                        if (!String.IsNullOrEmpty(frm.DebitAccount))
                        {
                            listDeposits.Where(c => c.IsSelected).ToList().ForEach(c => c.DebitAccount.FullName = frm.DebitAccount);
                        }
                    }
                }

                // The worker receives the tab index as a string and the chosen ordering, for
                // example { "1", frm.OrderBy } for a deposits post, as its DoWork argument.
                string[] tabData = { selectedTabIndex.ToString(), frm.OrderBy };
                bgWorkerQBPost.RunWorkerAsync(tabData);
            }
        }

        /// <summary>
        /// Shows the name-linking dialog modally, with a wait cursor while the dialog is created.
        /// </summary>
        private void tsBtnLink_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            _formFactory.CreateForm<FrmNameLinking>().ShowDialog();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Asks for confirmation, removes the tray icon so it does not linger after the process
        /// ends, then exits.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you want to close application?", Common.ApplicationName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                notifyIcon1.Icon = null;
                notifyIcon1.Visible = false;
                CloseApplication();
            }
        }

        /// <summary>
        /// Application.Exit is used when this thread runs a message loop; without one, for example
        /// before Application.Run has started, Environment.Exit(0) ends the process directly.
        /// </summary>
        private void CloseApplication()
        {
            if (Application.MessageLoop)
            {
                Application.Exit();
            }
            else
            {
                Environment.Exit(0);
            }
        }

        private void frmPendingTransaction_FormClosing(object sender, FormClosingEventArgs e)
        {
            notifyIcon1.Icon = null;
            notifyIcon1.Visible = false;

            // Closing this form ends the whole application, not just this window. A close that
            // Application.Exit itself raises is already part of that.
            if (e.CloseReason != CloseReason.ApplicationExitCall)
                Application.Exit();
        }

        /// <summary>
        /// Restores the form from the tray; setting WindowState to Normal raises Resize, which
        /// hides the tray icon again.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Show();
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Minimizing hides the form and leaves only the tray icon, with a balloon tip requested
        /// for 500 ms.
        /// </summary>
        private void frmPendingTransaction_Resize(object sender, EventArgs e)
        {
            if (FormWindowState.Minimized == this.WindowState)
            {
                notifyIcon1.Visible = true;
                notifyIcon1.ShowBalloonTip(500);
                this.Hide();
            }
            else if (FormWindowState.Normal == this.WindowState)
            {
                notifyIcon1.Visible = false;
            }
        }

        #region Auto Sync

        /// <summary>
        /// Sets the shared Common.StopAutoSync flag; code outside this file reads it.
        /// </summary>
        private static void StopAutoSync()
        {
            Common.StopAutoSync = true;
        }

        /// <summary>
        /// Runs on the worker thread. Any failure stops further auto-sync, closes the QuickBooks
        /// session and marks the run cancelled, so RunWorkerCompleted sees Cancelled true with no
        /// Error and logs the cancellation.
        /// </summary>
        private void bgWorkerTimer_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                StartAutosync();
                AutoSync(e);
            }
            catch (Exception exp)
            {
                StopAutoSync();
                QBConnection.EndQBSession();
                e.Cancel = true;
                _globalLogger.Error(exp.Message, exp);
            }
        }

        /// <summary>
        /// Shows the syncing state on the UI thread. Called from the worker, it re-invokes itself
        /// through Invoke, where InvokeRequired is false, so the second call takes the else branch.
        /// </summary>
        private void StartAutosync()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    Application.DoEvents();
                    StartAutosync();
                }));
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
                lblCheckTotal.Text = "Syncing with Valravik, please wait..........";
                labelDepositsTotal.Text = "Syncing with Valravik, please wait..........";
            }
        }

        /// <summary>
        /// Progress messages from AutoSync arrive here on the UI thread and are only logged.
        /// </summary>
        private void bgWorkerTimer_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            AutoSyncProgress(e);
        }

        /// <summary>
        /// Always restores the grids and totals first, whether the run finished, failed or was
        /// cancelled.
        /// </summary>
        private void bgWorkerTimer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            FinishAutoSync();

            if (e.Error == null)
            {
                if (e.Cancelled)
                {
                    _globalLogger.Info("Auto Syncing has been cancelled!");
                }
            }
        }

        /// <summary>
        /// Removes rows already posted by the sync from both lists, refreshes both grids and
        /// replaces the syncing messages with fresh totals. Like StartAutosync, it marshals itself
        /// onto the UI thread when needed.
        /// </summary>
        private void FinishAutoSync()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    Application.DoEvents();
                    FinishAutoSync();
                }));
            }
            else
            {
                listChecks.RemoveAll(c => c.IsPosted);

                // Refreshing checks grid
                grdChecks.RefreshDataSource();

                listDeposits.RemoveAll(c => c.IsPosted);

                // Refreshing the deposits grid
                grdDepositsTab.RefreshDataSource();

                this.Cursor = Cursors.WaitCursor;

                RefreshTotals();

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Recomputes both tabs' footers at once, for any tab: sum and count of selected rows.
        /// </summary>
        private void RefreshTotals()
        {
            double checksTotalSelectedAmount = listChecks.Where(m => m.IsSelected).Sum(m => m.Amount);
            lblCheckSelectedTotalAmount.Text = "Total Amount : $" + checksTotalSelectedAmount.ToString("###0.00");
            lblCheckTotal.Text = String.Format("Total Records : {0}", listChecks.Count(m => m.IsSelected));

            double depositsTotalSelectedAmount = listDeposits.Where(m => m.IsSelected).Sum(m => m.Amount);
            labelDepositsTabSelectedTotalAmount.Text = "Total Amount : $" + depositsTotalSelectedAmount.ToString("###0.00");
            labelDepositsTotal.Text = String.Format("Total Records : {0}", listDeposits.Count(m => m.IsSelected));
        }

        private void AutoSyncProgress(ProgressChangedEventArgs e)
        {
            _globalLogger.Info((string)e.UserState);
        }

        /// <summary>
        /// One auto-sync pass inside a single QuickBooks session: optionally posts pending checks
        /// and deposits, then pulls check, customer and vendor changes into Valravik. Exceptions
        /// propagate to bgWorkerTimer_DoWork, which ends the session.
        /// </summary>
        private bool AutoSync(DoWorkEventArgs e)
        {
            _globalLogger.Info("Auto Sync Start");

            QBConnection.StartQBSession(Common.Settings.QuickBooksFile);

            // Checks and deposits are each posted only when their auto-sync setting is on. The
            // Valravik updates below always run.
            if (Common.Settings.AutuSyncChecks)
            {
                AutoSyncChecksWithQBCompany();
            }

            if (Common.Settings.AutoSyncDeposit)
            {
                AutoSyncDepositsWtihQBCompany();
            }

            QBCustomers qbClient = new QBCustomers();
            QBVendors qbVendor = new QBVendors();
            // ReportProgress needs WorkerReportsProgress enabled on bgWorkerTimer; each message
            // ends up in the log through AutoSyncProgress.
            bgWorkerTimer.ReportProgress(0, "Updating Check in VALRAVIK");
            _checkOrchestrationHelper.SyncChecksFromQBToValravik();

            bgWorkerTimer.ReportProgress(0, "Updating Parties in VALRAVIK");
            // Customers and vendors are queried from LastNameSync onward; the "s" format gives the
            // sortable ISO 8601 pattern with no time zone.
            qbClient.CustomerQuery(Common.Settings.LastNameSync.ToString("s"));

            bgWorkerTimer.ReportProgress(0, "Updating Providers in VALRAVIK");
            qbVendor.VendorQuery(Common.Settings.LastNameSync.ToString("s"));

            // The next window starts one minute before now, so it overlaps this run and changes
            // made while the queries ran are read again next time. The value is saved at once so
            // it survives a restart.
            Common.Settings.LastNameSync = DateTime.Now.AddMinutes(-1);
            AppSettings.SaveSettings();

            QBConnection.EndQBSession();

            _globalLogger.Info("Auto Sync Stop");

            return true;
        }

        #endregion Auto Sync

        #region Sync With Qb

        /// <summary>
        /// Start-up load: caches firm preferences, exports the QuickBooks chart of accounts to
        /// Valravik, then fills the checks tab.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // When called off the UI thread, the whole body is re-run through Invoke, so the
                // QuickBooks and Valravik calls and FillChecksTab run on the UI thread; DoEvents
                // first processes pending window messages.
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action(() =>
                    {
                        Application.DoEvents();
                        bgWorker_DoWork(sender, e);
                    }));
                }
                else
                {
                    QBConnection.StartQBSession(Common.Settings.QuickBooksFile);

                    _globalLogger.Info("Loading firm preferences");
                    FirmPreferencesPayload firmPreferences = _firmPreferencesHelper.GetFirmPreferences();

                    // The cached default case number type changes only when preferences and their
                    // DefaultInfo both came back.
                    if (firmPreferences?.DefaultInfo != null)
                    {
                        _applicationCache.DefaultCaseNumberType = firmPreferences.DefaultInfo.DefaultCaseNumberType;
                        _globalLogger.Info($"Default case number type set to: {_applicationCache.DefaultCaseNumberType}");
                    }

                    // The QuickBooks chart of accounts is sent to Valravik as one account entry,
                    // tagged with the company name and the API user.
                    _globalLogger.Info("Update QB COA in VALRAVIK");
                    List<MdlAccountCode> mdlCOA = _checkOrchestrationHelper.GetQBAccounts();
                    MdlExportAccountRq mdlAccContainer = new MdlExportAccountRq();
                    mdlAccContainer.Accounts.Add(new QBIntegrator.Models.Valravik.Accounts.MdlAccount()
                    {
                        CompanyId = Common.Settings.QBCompanyName,
                        AccountCodes = mdlCOA,
                        StaffPerson = Common.NeedleApiUser.UserId
                    });

                    _globalLogger.Info("Exporting Accounts to VALRAVIK");
                    _accountHelper.ExportAccounts(mdlAccContainer);

                    QBConnection.EndQBSession();

                    // The QuickBooks session is closed before the tab is filled, so FillChecksTab
                    // runs without it.
                    FillChecksTab(true);
                }
            }
            catch (ApplicationException appexp)
            {
                QBConnection.EndQBSession();
                e.Cancel = true;
                _globalLogger.Info(appexp.Message, appexp);
                MessageBox.Show(appexp.Message, Common.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                CloseApplication();
            }
            catch (Exception exp)
            {
                QBConnection.EndQBSession();
                e.Cancel = true;
                _globalLogger.Error(exp.Message, exp);
                MessageBox.Show(exp.Message, Common.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                CloseApplication();
            }
        }

        #endregion Sync With Qb

        #region Timer

        /// <summary>
        /// Starts an auto-sync pass on demand unless one is already running.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!bgWorkerTimer.IsBusy)
            {
                bgWorkerTimer.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Enables paging buttons and writes the record-range label for the values grid. With
        /// PageSize 50 on the third page (index 2) holding 50 rows, Prev is enabled and the label
        /// reads "Showing record No. 101 to 150"; if that page is the last one with 7 rows, Next is
        /// disabled and it reads 101 to 107.
        /// </summary>
        private void SetValuesNavigation()
        {
            if (valuesTotalPages > 1)
            {
                if (valuesPageIndex > 0)
                {
                    btnValuesPrev.PerformSafely(() => { btnValuesPrev.Enabled = true; });
                }
                else
                {
                    btnValuesPrev.PerformSafely(() => { btnValuesPrev.Enabled = false; });
                }

                if (valuesTotalPages == valuesPageIndex + 1)
                {
                    btnValuesNext.PerformSafely(() => { btnValuesNext.Enabled = false; });
                }
                else
                {
                    btnValuesNext.PerformSafely(() => { btnValuesNext.Enabled = true; });
                }

                lblValuesTotal.PerformSafely(() => { lblValuesTotal.Text = "Showing record No. " + ((Common.Settings.PageSize * valuesPageIndex) + 1) + " to " + ((Common.Settings.PageSize * valuesPageIndex) + lstValues.Count); });
            }
            else
            {
                // A single page needs no buttons; an absent or empty list shows "No Record ".
                lblValuesTotal.PerformSafely(() => { lblValuesTotal.Text = (lstValues == null || lstValues.Count == 0) ? "No Record " : "Showing record No. : 1 to " + lstValues.Count().ToString(); });
            }
        }

        /// <summary>
        /// Builds the case link from the "Environment" app setting, matched exactly against Dev,
        /// QA, Staging and Production; a missing or unmatched value falls back to the production
        /// address.
        /// </summary>
        private string GetAppUrl(string caseId)
        {
            if (ConfigurationManager.AppSettings["Environment"] == "Dev")
            {
                return "https://dev.caseportal.example/case/id," + caseId;
            }
            else if (ConfigurationManager.AppSettings["Environment"] == "QA")
            {
                return "https://qa.caseportal.example/case/id," + caseId;
            }
            else if (ConfigurationManager.AppSettings["Environment"] == "Staging")
            {
                return "https://staging.caseportal.example/case/id," + caseId;
            }
            else if (ConfigurationManager.AppSettings["Environment"] == "Production")
            {
                return "https://app.caseportal.example/case/id," + caseId;
            }

            return "https://app.caseportal.example/case/id," + caseId;
        }

        /// <summary>
        /// The page index is moved before refilling; the ends are guarded only by
        /// SetValuesNavigation disabling Prev on the first page and Next on the last.
        /// </summary>
        private void btnValuesPrev_Click(object sender, EventArgs e)
        {
            valuesPageIndex--;
            FillValuesGrid();
        }

        private void btnValuesNext_Click(object sender, EventArgs e)
        {
            valuesPageIndex++;
            FillValuesGrid();
        }

        #endregion Timer
    }
}
