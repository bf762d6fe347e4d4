/*
 * Posts pending transactions to QuickBooks, either by hand from the form's grids or automatically
 * on a background timer, and keeps the form in the tray while it is minimized. The Post button
 * commits the active grid's edit and shows a confirmation with the count and total. If confirmed,
 * it can override accounts on the selected rows, then passes the tab index and chosen ordering to
 * bgWorkerQBPost. The timer worker runs AutoSync, which opens one QuickBooks session, handles the
 * name, check and deposit queues fetched from VALRAVIK as settings allow, pushes QuickBooks
 * changes back, moves the name-sync timestamp and closes the session. Progress strings travel
 * through ReportProgress to the log.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SelteTia.Needles;
using SelteTia.QuickBooks;

namespace SelteTia
{
    public partial class frmPendingTransaction : Form
    {
        /// <summary>
        /// Runs on the UI thread and only prepares and confirms the post; the posting itself
        /// happens in bgWorkerQBPost's handlers.
        /// </summary>
        private void tsBtnPost_Click(object sender, EventArgs e)
        {
            try
            {
                // A click while a post is still running is ignored, because calling RunWorkerAsync
                // on a busy BackgroundWorker throws InvalidOperationException.
                if (bgWorkerQBPost.IsBusy)
                {
                    return;
                }

                frmQBPostConfirm frm = new frmQBPostConfirm();

                // Tab 0 holds checks, 1 deposits and 2 names; any other index leaves the dialog
                // with its defaults but still shows it.
                if (this.selectedTabIndex == 0)
                {
                    // These three calls push a cell edit still in progress, such as a just-ticked
                    // IsSelected box, into the bound object so the counts and sums below include
                    // that row.
                    gridViewChecks.PostEditor();
                    gridViewChecks.CloseEditor();
                    gridViewChecks.UpdateCurrentRow();
                    // Clears PostResponse on every row, selected or not, so results from an
                    // earlier post are not shown beside the new one.
                    lstChecks.ToList().ForEach(c => c.PostResponse = string.Empty);

                    // Example: two selected checks of 100.00 and 25.50 give TotalAmount 125.50 and
                    // TransactionCount 2; unselected rows add nothing.
                    frm.TotalAmount = lstChecks.Where(st => st.IsSelected).Select(st => st.Amount).Sum();
                    frm.TransactionCount = lstChecks.Where(st => st.IsSelected).Count();
                    frm.IsCheckDeposit = true;
                }
                else if (this.selectedTabIndex == 1)
                {
                    gridViewDeposit.PostEditor();
                    gridViewDeposit.CloseEditor();
                    gridViewDeposit.UpdateCurrentRow();
                    lstDeposit.ToList().ForEach(c => c.PostResponse = string.Empty);

                    frm.TotalAmount = lstDeposit.Where(st => st.IsSelected).Select(st => st.Amount).Sum();
                    frm.TransactionCount = lstDeposit.Where(st => st.IsSelected).Count();
                    frm.IsCheckDeposit = false;
                }
                else if (this.selectedTabIndex == 2)
                {
                    gridViewNames.PostEditor();
                    gridViewNames.CloseEditor();
                    gridViewNames.UpdateCurrentRow();
                    lstNames.ToList().ForEach(c => c.PostResponse = string.Empty);

                    // Name records carry no amount, so the total is fixed at zero and only the
                    // count of selected names is shown.
                    frm.TotalAmount = 0;
                    frm.TransactionCount = lstNames.Where(st => st.IsSelected).Count();
                    frm.IsCheckDeposit = false;
                    frm.IsNameRecord = true;
                }


                // Only a Yes answer starts the post; any other result returns with the UI
                // unchanged.
                if (frm.ShowDialog() == DialogResult.Yes)
                {
                    Cursor = Cursors.WaitCursor;

                    // The tabs and toolbar buttons are disabled so the tab index and lists cannot
                    // change under the worker; this handler does not re-enable them.
                    tbMain.Enabled = false;
                    tsBtnPost.Enabled = false;
                    tsBtnRefresh.Enabled = false;
                    tsbtnClose.Enabled = false;

                    // Overrides touch only selected rows, and an empty account field from the
                    // dialog keeps each row's own value; the names tab gets no account override.
                    if (frm.OverrideAccount)
                    {
                        UpdateUserPreference = false;
                        if (this.selectedTabIndex == 0)
                        {
                            if (!string.IsNullOrEmpty(frm.CreditAccount))
                            {
                                lstChecks.Where(c => c.IsSelected).ToList().ForEach(c => c.CreditAccount = frm.CreditAccount);
                            }

                            if (!string.IsNullOrEmpty(frm.DebitAccount))
                            {
                                lstChecks.Where(c => c.IsSelected).ToList().ForEach(c => c.DebitAccount = frm.DebitAccount);
                            }
                        }
                        else if (this.selectedTabIndex == 1)
                        {
                            if (!string.IsNullOrEmpty(frm.CreditAccount))
                            {
                                lstDeposit.Where(c => c.IsSelected).ToList().ForEach(c => c.CreditAccount = frm.CreditAccount);
                            }

                            if (!string.IsNullOrEmpty(frm.DebitAccount))
                            {
                                lstDeposit.Where(c => c.IsSelected).ToList().ForEach(c => c.DebitAccount = frm.DebitAccount);
                            }
                        }
                    }

                    // The worker receives a string array holding the tab index as text first and
                    // the dialog's OrderBy second, so its handler must read them in that order.
                    string[] arr = new string[] { this.selectedTabIndex.ToString(), frm.OrderBy };
                    bgWorkerQBPost.RunWorkerAsync(arr);
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionHandler(ex);
            }
        }
        /// <summary>
        /// The wait cursor covers the construction of the linking form; ShowDialog blocks, so the
        /// default cursor returns only after that dialog closes.
        /// </summary>
        private void tsBtnLink_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            frmNameLinking frm = new frmNameLinking();
            frm.ShowDialog();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// The tray icon is cleared and hidden before exiting so it does not stay in the
        /// notification area after the process ends; any exception is swallowed.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Do you want to close application?", Common.ApplicationName, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    this.notifyIcon1.Icon = null;
                    this.notifyIcon1.Visible = false;
                    // Application.MessageLoop is true when a message loop runs on this thread, so
                    // Application.Exit can close the forms; otherwise Environment.Exit(0) ends the
                    // process directly.
                    if (Application.MessageLoop)
                    {
                        // WinForms app
                        Application.Exit();
                    }
                    else
                    {
                        // Console app
                        Environment.Exit(0);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Closing the form, by any route, exits the whole application instead of hiding it to the
        /// tray, after clearing the tray icon.
        /// </summary>
        private void frmPendingTransaction_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                notifyIcon1.Icon = null;
                notifyIcon1.Visible = false;
                Application.Exit();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Restores the window from the tray; setting Normal raises Resize, which hides the tray
        /// icon again.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Minimizing shows the tray icon with a balloon tip (timeout 500) and hides the form so it
        /// leaves the taskbar; a maximized window matches neither branch and leaves the icon as it
        /// is.
        /// </summary>
        private void frmPendingTransaction_Resize(object sender, System.EventArgs e)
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

        /// <summary>
        /// Runs on a thread-pool thread. Setting e.Cancel marks the run as cancelled in
        /// RunWorkerCompleted when an exception escapes AutoSync.
        /// </summary>
        private void bgWorkerTimer_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                AutoSync(e);
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                Common.Log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// ProgressChanged is raised through the worker's synchronization context, so logging here
        /// happens off the worker thread.
        /// </summary>
        private void bgWorkerTimer_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                AutoSyncProgress(e);
            }
            catch (Exception ex)
            {
                Common.Log.Error(ex.Message, ex);
            }
        }

        private void bgWorkerTimer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // A run cancelled by DoWork's catch is logged here as a cancelled auto sync.
                if (e.Error == null)
                {
                    if (e.Cancelled)
                    {
                        Common.Log.Info("Auto Syncing has been cancelled!");
                    }
                    else if (e.Error != null)
                    {
                        Common.Log.Error(e.Error.Message, e.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.Error(ex.Message, ex);
            }
        }
        /// <summary>
        /// Every ReportProgress call in this file passes a string, so the cast holds for them; a
        /// non-string state would throw and be caught by the caller.
        /// </summary>
        private void AutoSyncProgress(ProgressChangedEventArgs e)
        {
            Common.Log.Info((string)e.UserState);
        }
        /// <summary>
        /// Performs one full sync pass on the worker thread; every step below depends on the
        /// QuickBooks session opened first.
        /// </summary>
        private bool AutoSync(DoWorkEventArgs doWorkEventArgs)
        {
            bool IsSuccess = false;

            try
            {
                Common.Log.Info("Auto Sync Start");
                // One session is opened for the whole pass and shared by every sub-sync; it is
                // ended on both the success and the exception path.
                QBConnection.StartQBSession(Common.Settings.QuickBooksFile);

                // Each queue is switched by its own setting. An exception in any step skips the
                // remaining steps, and LastNameSync is not advanced, so the next run queries the
                // same window again.
                if (Common.Settings.AutoSyncNames)
                {
                    AutoSyncNames();
                }
                if (Common.Settings.AutuSyncChecks)
                {
                    AutoSyncChecks();
                }
                if (Common.Settings.AutoSyncDeposit)
                {
                    AutoSyncDeposits();
                }

                ValravikApiTransactions valravik = new ValravikApiTransactions();
                QBCustomers objCustomer = new QBCustomers();
                QBVendors objQBVendor = new QBVendors();


                bgWorkerTimer.ReportProgress(0, "Updating Check in VALRAVIK");
                AutoSyncChecksFromQBToValravik();

                AppSettings.SaveSettings();
                  
                bgWorkerTimer.ReportProgress(0, "Updating Parties in VALRAVIK");
                // The "s" format gives a sortable local time of the form yyyy-MM-ddTHH:mm:ss with
                // no zone; customers and vendors are queried from that point.
                objCustomer.CustomerQuery(Common.Settings.LastNameSync.ToString("s"));

                bgWorkerTimer.ReportProgress(0, "Updating Providers in VALRAVIK");
                objQBVendor.VendorQuery(Common.Settings.LastNameSync.ToString("s"));


                // The new watermark is one minute before now, so consecutive windows overlap.
                // Example: a run finishing at 10:05:00 stores 10:04:00, and the next run queries
                // from 10:04:00.
                Common.Settings.LastNameSync = DateTime.Now.AddMinutes(-1);
                AppSettings.SaveSettings();
                QBConnection.EndQBSession();
            }
            catch (Exception ex)
            {
                // The session is also closed on failure so the next timer run can open a fresh
                // one.
                QBConnection.EndQBSession();
                IsSuccess = false;
                Common.Log.Error(ex.Message, ex);
            }

            Common.Log.Info("Auto Sync Stop");
            return IsSuccess;
        }
        /// <summary>
        /// Items with no NameBasicWithProvider are skipped and stay queued, since only handled
        /// items reach lstQueueIds.
        /// </summary>
        private void AutoSyncNames()
        {
            bgWorkerTimer.ReportProgress(0, "Syncing Names");
            ValravikApiNameTransaction valravik = new ValravikApiNameTransaction();
            // The prefix directory is fetched once and cached in Common.NeedleNamePrefixes; later
            // runs reuse it while it is non-null.
            if (Common.NeedleNamePrefixes == null)
            {
                Common.NeedleNamePrefixes = valravik.GetMiniDirectories("Prefix");
            }

            QBCustomers objCustomer = new QBCustomers();
            QBVendors objQBVendor = new QBVendors();
            List<string> lstQueueIds = new List<string>();
            List<MdlNameExternalLink> nameLinks = new List<MdlNameExternalLink>();

            List<MdlNameQueuePayload> lstPayload = valravik.GetNameQueue(Common.Settings.QBCompanyName, bgWorkerTimer);

            foreach (MdlNameQueuePayload item in lstPayload)
            {
                if (item.NameBasicWithProvider != null)
                {
                    bgWorkerTimer.ReportProgress(0, "");

                    // A name with no link is added to QuickBooks with an empty id: as a vendor
                    // when there is no CaseBasic, as a customer when case data is present.
                    if (item.NameExternalLink == null)
                    {
                        MdlNameExternalLink link;
                        if (item.CaseBasic == null)
                        {
                            link = objQBVendor.QBAddUpdateVendor(item.NameBasicWithProvider, "", bgWorkerTimer, -1);
                        }
                        else
                        {
                            link = objCustomer.QBAddUpdateCustomer(item.NameBasicWithProvider, "", bgWorkerTimer, -1);
                        }

                        // A null result leaves the item in the queue for another attempt; a
                        // non-null link is both saved to VALRAVIK and dequeued.
                        if (link != null)
                        {
                            nameLinks.Add(link);
                            lstQueueIds.Add(item.Id);
                        }
                    }
                    else if (!string.IsNullOrEmpty(item.NameExternalLink.ExternalObjectId))
                    {
                        MdlNameExternalLink response;
                        if (item.NameExternalLink.LinkType == QBLinkType.QBCustomer)
                        {
                            response = objCustomer.QBAddUpdateCustomer(item.NameBasicWithProvider, item.NameExternalLink.ExternalObjectId, bgWorkerTimer, -1);
                        }
                        else
                        {
                            response = objQBVendor.QBAddUpdateVendor(item.NameBasicWithProvider, item.NameExternalLink.ExternalObjectId, bgWorkerTimer, -1);
                        }

                        if (response != null)
                        {
                            lstQueueIds.Add(item.Id);
                        }
                    }
                }
            }

            // New links are posted in one batch before the queue is trimmed, so if posting throws,
            // no deletions happen and those items are retried next run.
            if (nameLinks != null && nameLinks.Any())
            {
                valravik.AddNameLink(new MdlPostNewNameLink() { nameExternalLinks = nameLinks });
            }
            if (lstQueueIds.Count() > 0)
            {
                valravik.DeleteNameQueue(lstQueueIds);
            }

            // The "no record" message appears only when the queue came back empty, not when every
            // item was skipped.
            if (lstPayload.Count() == 0)
            {
                bgWorkerTimer.ReportProgress(0, "There is no record.");
            }
        }
        /// <summary>
        /// The helpers fill three shared batches, which are sent to VALRAVIK below: new value
        /// links, queue ids to delete, and account updates for checks.
        /// </summary>
        private void AutoSyncChecks()
        {
            bgWorkerTimer.ReportProgress(0, "Syncing Checks");

            ValravikApiTransactions valravik = new ValravikApiTransactions();
            QBChecks objCheck = new QBChecks();
            List<string> lstQueueIds = new List<string>();
            MdlPostNewValueLink newLinks = new MdlPostNewValueLink();
            newLinks.valueExternalLinks = new List<MdlValueExternalLink>();

            MdlUpdateCheckDeposit checkUpdate = new MdlUpdateCheckDeposit();
            checkUpdate.ItemsToUpdate = new List<MdlItemsToUpdate>();

            List<MdlCheckPayload> lstPayload = valravik.GetCheckQueue(Common.Settings.QBCompanyName, bgWorkerTimer);

            // With combining on, one QuickBooks check is made per distinct payee FullName.
            // Example: three queued checks, two to payee A and one to B, become two checks.
            if (Common.Settings.QBTransactionCombinePayee)
            {
                var lstPayees = lstPayload.Where(st => st.CheckRequest != null).Select(st => st.CheckRequest.Payee.FullName).Distinct();
                AutoSyncChecksToQBCombinePayee(objCheck, lstQueueIds, newLinks, checkUpdate, lstPayload, lstPayees);
            }
            else
            {
                AutoSyncChecksToQB(objCheck, lstQueueIds, newLinks, checkUpdate, lstPayload);
            }

            // Links are sent first, then queue deletion, then the account update; an exception in
            // any call skips the ones after it.
            if (newLinks.valueExternalLinks.Count() > 0)
            {
                valravik.UpdateValueLink(newLinks);
            }
            if (lstQueueIds.Count() > 0)
            {
                valravik.DeleteCheckQueue(lstQueueIds);
            }

            if (checkUpdate.ItemsToUpdate.Count() > 0)
            {
                valravik.UpdateCheckDeposit(checkUpdate, false);
            }

            if (lstPayload.Count() == 0)
            {
                bgWorkerTimer.ReportProgress(0, "There is no record.");
            }
        }
        /// <summary>
        /// Makes one QuickBooks check per queued item, each with a single expense line.
        /// </summary>
        private void AutoSyncChecksToQB(QBChecks objCheck, List<string> lstQueueIds, MdlPostNewValueLink newLinks, MdlUpdateCheckDeposit checkUpdate, List<MdlCheckPayload> lstPayload)
        {
            foreach (MdlCheckPayload item in lstPayload)
            {
                try
                {
                    String strCreditAccount = String.Empty;
                    String strPayeeName = String.Empty;
                    string strDebitAccount = string.Empty;
                    string strPartyName = string.Empty;
                    double CheckAmount = 0;
                    String strValuePaymentId = "";


                    // An item without a CheckRequest keeps all fields empty, so the test below
                    // skips it and it stays queued.
                    if (item.CheckRequest != null)
                    {
                        CheckAmount = item.CheckRequest.Amount;
                        strCreditAccount = item.CreditAccountCode;
                        strPayeeName = item.CheckRequest.Payee.FullName;
                        // The truncated debit account serves the emptiness check below; the
                        // expense line reads item.CheckRequest.DebitAccount directly.
                        strDebitAccount = Common.Truncate(item.CheckRequest.DebitAccount, 159);

                        if (item.CheckRequest.ValueCode != null)
                        {
                            string ValueCode = item.CheckRequest.ValueCode != null ? item.CheckRequest.ValueCode.Title : "";

                            if (Common.Settings.AccountLinks != null)
                            {
                                // A configured account link for the value code overrides the
                                // accounts sent with the request, and the overridden values are
                                // written back onto the item so the update sent to VALRAVIK reports
                                // what was actually used.
                                var account = Common.Settings.AccountLinks.Where(st => st.ValueCode == ValueCode).FirstOrDefault();
                                if (account != null)
                                {
                                    strCreditAccount = account.CreditAccount;
                                    strDebitAccount = account.DebitAccount;

                                    item.CreditAccountCode = strCreditAccount;
                                    item.CheckRequest.DebitAccount = strDebitAccount;
                                }
                            }
                        }

                        if (item.CheckRequest.Party != null && item.CheckRequest.Party.Name != null)
                        {
                            strPartyName = item.CheckRequest.Party.Name.FullName;
                        }
                        // An all-zero Guid counts as no payment id, which makes the item skipped
                        // below.
                        if (item.CheckRequest.ValuePayment != null && item.CheckRequest.ValuePayment.Id != default(Guid))
                        {
                            strValuePaymentId = item.CheckRequest.ValuePayment.Id.ToString();
                        }
                    }
                    // Example message: a credit account 1000 and amount 1234.5 give "Bank Account:
                    // '1000', Amount: 1234.50, Payee: ..."; the pattern has no thousands
                    // separator, and zero prints as 0.00.
                    String strDisplay = "Bank Account: '" + strCreditAccount + "'";
                    strDisplay += ", Amount: " + CheckAmount.ToString("###0.00");
                    strDisplay += ", Payee: " + strPayeeName;

                    // All five values are required; an item missing any is skipped silently, with
                    // no progress message, and stays queued.
                    if (string.IsNullOrEmpty(strValuePaymentId) || string.IsNullOrEmpty(strCreditAccount) || string.IsNullOrEmpty(strPayeeName) || string.IsNullOrEmpty(strDebitAccount) || string.IsNullOrEmpty(strPartyName))
                    {
                        continue;
                    }

                    string strMemo = item.CheckRequest.ValueItem != null ? item.CheckRequest.ValueItem.Memo : string.Empty;

                    var lstExpLine = new List<MdlQBExpenseLines>();
                    // After an account-link override, item.CheckRequest.DebitAccount already holds
                    // the linked debit account, so the line uses it.
                    lstExpLine.Add(new MdlQBExpenseLines { ExpenseAccount = item.CheckRequest.DebitAccount, Amount = item.CheckRequest.Amount, Memo = strMemo, Customer = item.CheckRequest.QBPartyFullName, Party = item.CheckRequest.Party.Name, CaseNumber = item.CheckRequest.CaseNumber, ValuePaymentId = strValuePaymentId });

                    bgWorkerTimer.ReportProgress(0, strDisplay);
                    // The item is dequeued and reported only if QBAddUpdateCheck returns without
                    // throwing; a throw is logged and the loop moves on with the item still
                    // queued.
                    var lstResult = objCheck.QBAddUpdateCheck(item, lstExpLine, "", bgWorkerTimer, 0);

                    newLinks.valueExternalLinks.AddRange(lstResult);
                    lstQueueIds.Add(item.Id);
                    checkUpdate.ItemsToUpdate.Add(new MdlItemsToUpdate { Id = item.CheckRequest.Id, CreditAccount = item.CreditAccountCode, DebitAccount = item.CheckRequest.DebitAccount, CompanyId = Common.Settings.QBCompanyName });
                }
                catch (Exception ex)
                {
                    Common.Log.Error(ex.Message, ex);
                }
            }
        }
        /// <summary>
        /// Builds one combined check per payee from all of that payee's valid queued checks, each
        /// becoming one expense line.
        /// </summary>
        private void AutoSyncChecksToQBCombinePayee(QBChecks objCheck, List<string> lstQueueIds, MdlPostNewValueLink newLinks, MdlUpdateCheckDeposit checkUpdate, List<MdlCheckPayload> lstPayload, IEnumerable<string> lstPayees)
        {
            foreach (var strPayeeName in lstPayees)
            {
                try
                {

                    // lstByPayee is a deferred query, so each ToList below filters lstPayload
                    // again and yields the same items in the same order.
                    var lstByPayee = lstPayload.Where(st => st.CheckRequest != null && st.CheckRequest.Payee.FullName == strPayeeName);

                    List<MdlQBExpenseLines> lstExpLine = new List<MdlQBExpenseLines>();
                    List<MdlCheckPayload> lstPosted = new List<MdlCheckPayload>();

                    foreach (var item in lstByPayee)
                    {
                        String strCreditAccount = String.Empty;
                        string strPayeeNameTrans = String.Empty;
                        string strDebitAccount = string.Empty;
                        string strPartyName = string.Empty;
                        String strValuePaymentId = "";

                        if (item.CheckRequest != null)
                        {
                            strCreditAccount = item.CreditAccountCode;
                            strPayeeNameTrans = item.CheckRequest.Payee.FullName;
                            strDebitAccount = Common.Truncate(item.CheckRequest.DebitAccount, 159);

                            if (item.CheckRequest.ValueCode != null)
                            {
                                string ValueCode = item.CheckRequest.ValueCode != null ? item.CheckRequest.ValueCode.Title : "";

                                if (Common.Settings.AccountLinks != null)
                                {
                                    var account = Common.Settings.AccountLinks.Where(st => st.ValueCode == ValueCode).FirstOrDefault();
                                    if (account != null)
                                    {
                                        strCreditAccount = account.CreditAccount;
                                        strDebitAccount = account.DebitAccount;

                                        item.CreditAccountCode = strCreditAccount;
                                        item.CheckRequest.DebitAccount = strDebitAccount;
                                    }
                                }
                            }

                            if (item.CheckRequest.Party != null && item.CheckRequest.Party.Name != null)
                            {
                                strPartyName = item.CheckRequest.Party.Name.FullName;
                            }

                            if (item.CheckRequest.ValuePayment != null && item.CheckRequest.ValuePayment.Id != default(Guid))
                            {
                                strValuePaymentId = item.CheckRequest.ValuePayment.Id.ToString();
                            }
                        }

                        // The same five-field rule as the single-check path applies per item;
                        // items that fail it are left out of the combined check and stay queued.
                        if (!string.IsNullOrEmpty(strValuePaymentId) && !string.IsNullOrEmpty(strCreditAccount) && !string.IsNullOrEmpty(strPayeeNameTrans) && !string.IsNullOrEmpty(strDebitAccount) && !string.IsNullOrEmpty(strPartyName))
                        {
                            string strMemo = "";
                            if (item.CheckRequest.ValueItem != null)
                            {
                                strMemo = item.CheckRequest.ValueItem.Memo;
                            }

                            lstExpLine.Add(new MdlQBExpenseLines { ExpenseAccount = item.CheckRequest.DebitAccount, Amount = item.CheckRequest.Amount, Memo = strMemo, Customer = item.CheckRequest.QBPartyFullName, Party = item.CheckRequest.Party.Name, CaseNumber = item.CheckRequest.CaseNumber, ValuePaymentId = strValuePaymentId });
                            lstPosted.Add(item);
                        }
                    }

                    // The check amount is the sum of the included lines only. Example: lines of
                    // 100.00 and 40.00 give 140.00.
                    var CheckAmount = lstExpLine.Sum(m => m.Amount);
                    // The bank account shown and the item passed to QBAddUpdateCheck are the first
                    // queued check for the payee, whether or not that check became a line.
                    String strDisplay = "Bank Account: '" + lstByPayee.ToList()[0].CreditAccountCode + "'";
                    strDisplay += ", Amount: " + CheckAmount.ToString("###0.00");
                    strDisplay += ", Payee: " + lstByPayee.ToList()[0].CheckRequest.Payee.FullName;

                    bgWorkerTimer.ReportProgress(0, strDisplay);

                    // The first item serves as the check header, while all collected lines are
                    // passed with it.
                    var lstResult = objCheck.QBAddUpdateCheck(lstByPayee.ToList()[0], lstExpLine, "", bgWorkerTimer, 0);

                    newLinks.valueExternalLinks.AddRange(lstResult);

                    // Only checks for this payee that became lines of the combined check are
                    // dequeued and reported back; ones skipped for missing fields stay queued.
                    foreach (var item in lstPosted)
                    {
                        lstQueueIds.Add(item.Id);
                        checkUpdate.ItemsToUpdate.Add(new MdlItemsToUpdate { Id = item.CheckRequest.Id, CreditAccount = item.CreditAccountCode, DebitAccount = item.CheckRequest.DebitAccount, CompanyId = Common.Settings.QBCompanyName });
                    }
                }
                catch (Exception ex)
                {
                    // A failure for one payee is logged and the loop moves to the next payee; none
                    // of the failed payee's items are dequeued or reported.
                    Common.Log.Error(ex.Message, ex);
                }
            }
        }
    }
}
