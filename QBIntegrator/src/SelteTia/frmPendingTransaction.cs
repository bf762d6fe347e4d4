/*
 * Posts the records the user has selected in the pending grids (checks, deposits and names) to
 * QuickBooks, and lets the user choose credit and debit accounts for check and deposit rows. The
 * lists lstChecks, lstDeposit and lstNames back the grids, and posting reads their IsSelected
 * rows. The account-pick handlers set the focused cell and ask whether to remember the choice.
 * That answer is kept in the UpdateUserPreference field, which also changes how ProcessDeposits
 * behaves later. Remembered choices live in Common.Settings.AccountLinks, keyed by ValueCode, and
 * are written to disk by AppSettings.SaveSettings.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using SelteTia.Needles;
using SelteTia.QuickBooks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SelteTia
{
    public partial class frmPendingTransaction : Form
    {
        /// <summary>
        /// Handles each selected name that has a NameBasicWithProvider party record, in lstNames
        /// order. A name with no external link is added as a vendor or a customer. A name with a
        /// link that has a non-empty ExternalObjectId is updated under that id as a customer or a
        /// vendor, chosen by LinkType. Names whose call returns null, or that match no branch, keep
        /// IsSelected and are not dequeued. Successful links and ids are collected and sent in two
        /// batch calls after the loop.
        /// </summary>
        void ProcessNames()
        {
            ValravikApiNameTransaction valravik = new ValravikApiNameTransaction();
            QBCustomers qBCustomers = new QBCustomers();
            QBVendors qBVendors = new QBVendors();
            List<string> processedIds = new List<string>();
            MdlPostNewNameLink nameLinks = new MdlPostNewNameLink();
            nameLinks.nameExternalLinks = new List<MdlNameExternalLink>();
            var NameList = lstNames.Where(st => st.IsSelected).ToList();
            foreach (MdlNameView tem in NameList)
            {
                // The row's index in lstNames, passed together with bgWorkerQBPost into every
                // add/update call.
                int pos = lstNames.IndexOf(tem);

                if (tem.NamePayload.NameBasicWithProvider != null)
                {
                    MdlParty partyRecord = tem.NamePayload.NameBasicWithProvider;
                    if (tem.NamePayload.NameExternalLink == null)
                    {
                        // With no existing link, the presence of CaseBasic picks the kind of
                        // record to create: null means a vendor, anything else means a customer.
                        if (tem.NamePayload.CaseBasic == null)
                        {
                            // No external link exists in this branch, so no existing QuickBooks id
                            // is passed.
                            MdlNameExternalLink res = qBVendors.QBAddUpdateVendor(partyRecord, "", bgWorkerQBPost, pos);
                            if (res != null)
                            {
                                tem.IsPosted = true;
                                tem.IsSelected = false;
                                nameLinks.nameExternalLinks.Add(res);
                                // This branch queues tem.NamePayload.Id, as the other three
                                // branches do.
                                processedIds.Add(tem.NamePayload.Id);
                            }
                        }
                        else
                        {
                            MdlNameExternalLink res = qBCustomers.QBAddUpdateCustomer(partyRecord, "", bgWorkerQBPost, pos);
                            if (res != null)
                            {
                                tem.IsPosted = true;
                                tem.IsSelected = false;
                                nameLinks.nameExternalLinks.Add(res);
                                processedIds.Add(tem.NamePayload.Id);
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(tem.NamePayload.NameExternalLink.ExternalObjectId))
                    {
                        // Link types other than QBCustomer and QBVendor are skipped silently.
                        if (tem.NamePayload.NameExternalLink.LinkType == QBLinkType.QBCustomer)
                        {
                            MdlNameExternalLink res = qBCustomers.QBAddUpdateCustomer(partyRecord, tem.NamePayload.NameExternalLink.ExternalObjectId, bgWorkerQBPost, pos);
                            if (res != null)
                            {
                                tem.IsPosted = true;
                                tem.IsSelected = false;
                                nameLinks.nameExternalLinks.Add(res);
                                processedIds.Add(tem.NamePayload.Id);
                            }
                        }
                        else if (tem.NamePayload.NameExternalLink.LinkType == QBLinkType.QBVendor)
                        {
                            MdlNameExternalLink res = qBVendors.QBAddUpdateVendor(partyRecord, tem.NamePayload.NameExternalLink.ExternalObjectId, bgWorkerQBPost, pos);
                            if (res != null)
                            {
                                tem.IsPosted = true;
                                tem.IsSelected = false;
                                nameLinks.nameExternalLinks.Add(res);
                                processedIds.Add(tem.NamePayload.Id);
                            }
                        }
                    }
                }
            }
            // Links are stored before the queue entries are deleted. If AddNameLink throws, the
            // exception escapes before DeleteNameQueue runs, so the names stay queued.
            if (nameLinks.nameExternalLinks.Count() > 0)
            {
                valravik.AddNameLink(nameLinks);
            }
            if (processedIds.Count() > 0)
            {
                valravik.DeleteNameQueue(processedIds);
            }
        }

        /// <summary>
        /// sortByColumn must be empty or name a public property of MdlDepositView, because the sort
        /// reads it by reflection. Empty sorts by ValueCode.
        /// </summary>
        void ProcessDeposits(string sortByColumn)
        {
            IEnumerable<MdlDepositView> NameList;
            NameList = lstDeposit.Where(st => st.IsSelected);
            // Example: with sortByColumn "Amount", each selected row's Amount property value is
            // the sort key. With an empty column, rows are ordered by ValueCode.
            List<MdlDepositView> deposits = !string.IsNullOrEmpty(sortByColumn) ? NameList.OrderBy((MdlDepositView s) => s.GetType().GetProperty(sortByColumn).GetValue(s, null)).ToList() : NameList.OrderBy(s => s.ValueCode).ToList();
            foreach (MdlDepositView dptRow in deposits)
            {
                // When the user chose to remember accounts, each deposit's accounts are upserted
                // into AccountLinks by ValueCode. If two deposits share a ValueCode, the one later
                // in sort order wins: credits A then B leave B stored.
                if (UpdateUserPreference && Common.Settings.AccountLinks != null)
                {
                    var account = Common.Settings.AccountLinks.Where(st => st.ValueCode == dptRow.ValueCode).FirstOrDefault();
                    if (account != null)
                    {
                        account.CreditAccount = dptRow.CreditAccount;
                        account.DebitAccount = dptRow.DebitAccount;
                    }
                    else
                    {
                        Common.Settings.AccountLinks.Add(new MdlAccount
                        {
                            ValueCode = dptRow.ValueCode,
                            CreditAccount = dptRow.CreditAccount,
                            DebitAccount = dptRow.DebitAccount
                        });
                    }
                }
            }
            // AccountLinks has already been changed in memory at this point, but a failed
            // validation returns before SaveSettings, so those changes are not written to disk
            // here.
            if (!ValidateDepositRequests(deposits))
                return;
            // The sorted selection is posted in order. The full lstDeposit is passed along with
            // it.
            _qbClient.PostDepositsToQB(deposits, lstDeposit);
            AppSettings.SaveSettings();
        }

        /// <summary>
        /// Returns false and shows a single message box if any row has a null or empty credit or
        /// debit account. An empty list passes.
        /// </summary>
        private bool ValidateDepositRequests(List<MdlDepositView> depositsToProcess)
        {
            bool isvalidate = true;
            if (depositsToProcess.Any(a => a.CreditAccount == null || a.CreditAccount == "") || depositsToProcess.Any(a => a.DebitAccount == null || a.DebitAccount == ""))
            {
                MessageBox.Show("Credit/Debit Account Code is missing for selected records", Common.ApplicationName, MessageBoxButtons.OK);
                isvalidate = false;
            }
            return isvalidate;
        }

        /// <summary>
        /// Sorts the selected checks by the named property, or by RequestDate when no column is
        /// given. It then copies the view's account codes onto each CheckRequest, validates, and
        /// posts. The "Stop" log entry is written only when posting goes ahead.
        /// </summary>
        void ProcessChecks(string sortByColumn)
        {
            Common.Log.Info("Manual Post Checks Start");
            IEnumerable<MdlCheckView> NameList;
            NameList = lstChecks.Where(x => x.IsSelected);
            List<MdlCheckView> checksToProcess = !string.IsNullOrEmpty(sortByColumn) ? NameList.OrderBy((MdlCheckView s) => s.GetType().GetProperty(sortByColumn).GetValue(s, null)).ToList() : NameList.OrderBy((MdlCheckView s) => s.RequestDate).ToList();
            foreach (MdlCheckView item in checksToProcess)
            {
                // A blank view value leaves whatever account the request already holds.
                if (!string.IsNullOrWhiteSpace(item.CreditAccount))
                {
                    item.CheckPayload.CheckRequest.CreditAccount = item.CreditAccount;
                }
                if (!string.IsNullOrWhiteSpace(item.DebitAccount))
                {
                    item.CheckPayload.CheckRequest.DebitAccount = item.DebitAccount;
                }
            }

            if (!ValidateCheckRequests(checksToProcess))
                return;

            // QBTransactionCombinePayee from settings is passed through to the client with the
            // sorted checks and the full lstChecks.
            _qbClient.PostChecksToQB(checksToProcess, Common.Settings.QBTransactionCombinePayee, lstChecks);
            AppSettings.SaveSettings();
            Common.Log.Info("Manual Post Checks Stop");
        }

        /// <summary>
        /// Updates the first AccountLinks entry with a matching ValueCode, or adds a new one if
        /// none exists, then saves settings at once. Callers check first that AccountLinks is not
        /// null.
        /// </summary>
        private void UpdateUserPreferenceAccountingLinks(string valueCode, string creditAccount, string debitAccount)
        {
            var account = Common.Settings.AccountLinks.Where(st => st.ValueCode == valueCode).FirstOrDefault();
            if (account == null)
            {
                Common.Settings.AccountLinks.Add(new MdlAccount
                {
                    ValueCode = valueCode,
                    CreditAccount = creditAccount,
                    DebitAccount = debitAccount
                });
            }
            else
            {
                account.CreditAccount = creditAccount;
                account.DebitAccount = debitAccount;
            }
            AppSettings.SaveSettings();
        }

        /// <summary>
        /// Same rule as ValidateDepositRequests, applied to the check views' CreditAccount and
        /// DebitAccount.
        /// </summary>
        private bool ValidateCheckRequests(List<MdlCheckView> checksToProcess)
        {
            bool isvalidate = true;
            if (checksToProcess.Any(a => a.CreditAccount == null || a.CreditAccount == "") || checksToProcess.Any(a => a.DebitAccount == null || a.DebitAccount == ""))
            {
                MessageBox.Show("Credit/Debit Account Code is missing for selected records", Common.ApplicationName, MessageBoxButtons.OK);
                isvalidate = false;
            }
            return isvalidate;
        }

        /// <summary>
        /// Credit lookup for checks, narrowed with SearchType "Bank". The focused cell is set
        /// before the prompt. Answering Yes saves the preference and applies the account to every
        /// check with the focused row's ValueCode. Answering No applies it only to the row whose Id
        /// matches. Any exception goes to Common.ExceptionHandler.
        /// </summary>
        private void btnChkCreditAcct_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                frmQBEntityLookup frm = new frmQBEntityLookup();
                frm.QBType = 3; // Accounts
                frm.SearchWord = string.Empty;
                frm.SearchType = "Bank";
                if (frm.ShowDialog() == DialogResult.OK && frm.SelectedRecord != null)
                {
                    gridViewChecks.SetFocusedRowCellValue("CreditAccount", frm.SelectedRecord.FullName);
                    // The answer is stored in the field, so it also governs the AccountLinks
                    // upsert in a later ProcessDeposits call.
                    UpdateUserPreference = MessageBox.Show(_accountChangeMessage, Common.ApplicationName, MessageBoxButtons.YesNo) == DialogResult.Yes;

                    var selectedValueCode = Convert.ToString(gridViewChecks.GetFocusedRowCellValue("ValueCode"));
                    // The debit code is read from the focused row after its credit cell changed,
                    // so it is the row's current debit.
                    var debitValue = Convert.ToString(gridViewChecks.GetFocusedRowCellValue("DebitAccount"));    
                    if (UpdateUserPreference && Common.Settings.AccountLinks != null)
                    {                    
                        UpdateUserPreferenceAccountingLinks(selectedValueCode, frm.SelectedRecord.FullName, debitValue);
                    }
                    // Id identifies the single row to update when the user declines to remember
                    // the choice.
                    var selectedId = Convert.ToString(gridViewChecks.GetFocusedRowCellValue("Id"));

                    //Update the line item selected if do not want to update the prefrence. Else update all the values code line items
                    var selectedViews = UpdateUserPreference ? lstChecks.Where(a => a.ValueCode == selectedValueCode).ToList() : lstChecks.Where(a => a.Id == selectedId).ToList();
                    //Update Credit Account
                    UpdateCreditAccountForChecks(selectedViews, frm.SelectedRecord.FullName, debitValue);
                }
            }
            catch (Exception ee)
            {
                Common.ExceptionHandler(ee);
            }
        }

        /// <summary>
        /// Uses CheckRequest.Id, not the view Id, for the stored update. Both codes are sent for
        /// all ids, so every affected request also gets the focused row's debit code in that call.
        /// Locally only the credit fields change: the view, the payload's CreditAccountCode and the
        /// request. RefreshDataSource then redraws the grid.
        /// </summary>
        private void UpdateCreditAccountForChecks(List<MdlCheckView> mdlCheckViews, string creditCode, string debitCode)
        {
            List<string> ids = mdlCheckViews.Select(a => a.CheckPayload.CheckRequest.Id).ToList();

            _qbClient.UpdateAccountCodesForCheckRequests(ids, creditCode, debitCode);

            foreach (var view in mdlCheckViews)
            {
                view.CreditAccount = creditCode;
                view.CheckPayload.CreditAccountCode = creditCode;
                view.CheckPayload.CheckRequest.CreditAccount = creditCode;
            }
            grdChecks.RefreshDataSource();
        }

        /// <summary>
        /// Debit lookup for checks. Unlike the check credit lookup, it sets no SearchType. Apart
        /// from that it follows the same prompt and scope rules.
        /// </summary>
        private void btnChkDebitAcct_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                frmQBEntityLookup frm = new frmQBEntityLookup();
                frm.QBType = 3; // Accounts
                frm.SearchWord = string.Empty;
                if (frm.ShowDialog() == DialogResult.OK && frm.SelectedRecord != null)
                {
                    gridViewChecks.SetFocusedRowCellValue("DebitAccount", frm.SelectedRecord.FullName);
                    UpdateUserPreference = MessageBox.Show(_accountChangeMessage, Common.ApplicationName, MessageBoxButtons.YesNo) == DialogResult.Yes;

                    var selectedValueCode = Convert.ToString(gridViewChecks.GetFocusedRowCellValue("ValueCode"));
                    // The credit code comes from the focused row and is sent with the new debit
                    // for every selected id.
                    var creditValue = Convert.ToString(gridViewChecks.GetFocusedRowCellValue("CreditAccount"));
                    if (UpdateUserPreference && Common.Settings.AccountLinks != null)
                    {                    
                        UpdateUserPreferenceAccountingLinks(selectedValueCode, creditValue, frm.SelectedRecord.FullName);
                    }
                    var selectedId = Convert.ToString(gridViewChecks.GetFocusedRowCellValue("Id"));

                    //Update the line item selected if do not want to update the prefrence. Else update all the values code line items
                    var selectedViews = UpdateUserPreference ? lstChecks.Where(a => a.ValueCode == selectedValueCode).ToList() : lstChecks.Where(a => a.Id == selectedId).ToList();
                    //Update Debit Account
                    UpdateDebitAccountForChecks(selectedViews, frm.SelectedRecord.FullName, creditValue);
                }
            }
            catch (Exception ee)
            {
                Common.ExceptionHandler(ee);
            }
        }

        /// <summary>
        /// Sends the focused row's credit code and the new debit code for all ids. Locally it sets
        /// the view's DebitAccount and the request's DebitAccount.
        /// </summary>
        private void UpdateDebitAccountForChecks(List<MdlCheckView> mdlCheckViews, string debitAccount, string creditAccount)
        {
            List<string> ids = mdlCheckViews.Select(a => a.CheckPayload.CheckRequest.Id).ToList();

            _qbClient.UpdateAccountCodesForCheckRequests(ids, creditAccount, debitAccount);

            foreach (var view in mdlCheckViews)
            {
                view.DebitAccount = debitAccount;
                view.CheckPayload.CheckRequest.DebitAccount = debitAccount;
            }
            grdChecks.RefreshDataSource();
        }

        /// <summary>
        /// Credit lookup for deposits, with no SearchType set. Yes applies the account to all
        /// deposits sharing the focused ValueCode. No applies it to the focused row's Id only.
        /// </summary>
        private void btnDptCreditAcct_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                frmQBEntityLookup frm = new frmQBEntityLookup();
                frm.QBType = 3; // Accounts
                frm.SearchWord = string.Empty;
                if (frm.ShowDialog() == DialogResult.OK && frm.SelectedRecord != null)
                {
                    gridViewDeposit.SetFocusedRowCellValue("CreditAccount", frm.SelectedRecord.FullName);
                    UpdateUserPreference = MessageBox.Show(_accountChangeMessage, Common.ApplicationName, MessageBoxButtons.YesNo) == DialogResult.Yes;

                    var selectedValueCode = Convert.ToString(gridViewDeposit.GetFocusedRowCellValue("ValueCode"));
                    var debitValue = Convert.ToString(gridViewDeposit.GetFocusedRowCellValue("DebitAccount"));
                    if (UpdateUserPreference && Common.Settings.AccountLinks != null)
                    {
                        UpdateUserPreferenceAccountingLinks(selectedValueCode, frm.SelectedRecord.FullName, debitValue);
                    }
                    var selectedId = Convert.ToString(gridViewDeposit.GetFocusedRowCellValue("Id"));

                    //Update the line item selected if do not want to update the prefrence. Else update all the values code line items
                    var selectedViews = UpdateUserPreference ? lstDeposit.Where(a => a.ValueCode == selectedValueCode).ToList() : lstDeposit.Where(a => a.Id == selectedId).ToList();
                    // The debit code read from the focused row is passed along and sent for every
                    // id in the stored update.
                    UpdateCreditAccountForDeposits(selectedViews, frm.SelectedRecord.FullName, debitValue);
                }
            }
            catch (Exception ee)
            {
                Common.ExceptionHandler(ee);
            }
        }

        /// <summary>
        /// Uses DepositRequest.Id for the stored update, which sends both codes. Locally it sets
        /// the view's CreditAccount and the request's CreditAccount, then redraws the deposit grid.
        /// </summary>
        private void UpdateCreditAccountForDeposits(List<MdlDepositView> mdlDepositViews, string creditAccount, string debitAccount)
        {
            List<string> ids = mdlDepositViews.Select(a => a.DepositPayload.DepositRequest.Id).ToList();

            _qbClient.UpdateAccountCodesForDepositRequests(ids, creditAccount, debitAccount);

            foreach (var view in mdlDepositViews)
            {
                view.CreditAccount = creditAccount;
                view.DepositPayload.DepositRequest.CreditAccount = creditAccount;
            }
            grdDeposit.RefreshDataSource();
        }

        /// <summary>
        /// Debit lookup for deposits, narrowed with SearchType "Bank". The scope and preference
        /// rules match the other account handlers.
        /// </summary>
        private void btnDptDebitAcct_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                frmQBEntityLookup frm = new frmQBEntityLookup();
                frm.QBType = 3; // Accounts
                frm.SearchWord = string.Empty;
                frm.SearchType = "Bank";
                if (frm.ShowDialog() == DialogResult.OK && frm.SelectedRecord != null)
                {
                    gridViewDeposit.SetFocusedRowCellValue("DebitAccount", frm.SelectedRecord.FullName);
                    UpdateUserPreference = MessageBox.Show(_accountChangeMessage, Common.ApplicationName, MessageBoxButtons.YesNo) == DialogResult.Yes;

                    var selectedValueCode = Convert.ToString(gridViewDeposit.GetFocusedRowCellValue("ValueCode"));
                    var creditValue = Convert.ToString(gridViewDeposit.GetFocusedRowCellValue("CreditAccount"));
                    if (UpdateUserPreference && Common.Settings.AccountLinks != null)
                    {
                        UpdateUserPreferenceAccountingLinks(selectedValueCode, creditValue, frm.SelectedRecord.FullName);
                    }
                    var selectedId = Convert.ToString(gridViewDeposit.GetFocusedRowCellValue("Id"));

                    //Update the line item selected if do not want to update the prefrence. Else update all the values code line items
                    var selectedViews = UpdateUserPreference ? lstDeposit.Where(a => a.ValueCode == selectedValueCode).ToList() : lstDeposit.Where(a => a.Id == selectedId).ToList();
                    // The credit code read from the focused row is passed along and sent for every
                    // id.
                    UpdateDebitAccountForDeposits(selectedViews, frm.SelectedRecord.FullName, creditValue);
                }
            }
            catch (Exception ee)
            {
                Common.ExceptionHandler(ee);
            }
        }

        /// <summary>
        /// Sends both codes for all ids. Locally the new debit is set on the view, on the payload's
        /// DebitAccountCode and on the request.
        /// </summary>
        private void UpdateDebitAccountForDeposits(List<MdlDepositView> mdlDepositViews, string debitAccount, string creditAccount)
        {
            List<string> ids = mdlDepositViews.Select(a => a.DepositPayload.DepositRequest.Id).ToList();

            _qbClient.UpdateAccountCodesForDepositRequests(ids, creditAccount, debitAccount);

            foreach (var view in mdlDepositViews)
            {
                view.DebitAccount = debitAccount;
                view.DepositPayload.DebitAccountCode = debitAccount;
                view.DepositPayload.DepositRequest.DebitAccount = debitAccount;
            }
            grdDeposit.RefreshDataSource();
        }

        private void tsbtnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// After an OK from settings, either logs out or restarts the sync timer. A logout cancels
        /// any running background workers, awaits the logout call, hides this form and shows a
        /// login form modally. That login form is built from the dependencies this form already
        /// holds.
        /// </summary>
        private async void tsBtnSettings_Click(object sender, EventArgs e)
        {
            frmSettings frmSettings = new frmSettings();
            if (frmSettings.ShowDialog() == DialogResult.OK)
            {
                if (frmSettings.LogOut)
                {
                    if (bgWorkerQBPost.IsBusy)
                    {
                        // CancelAsync only requests cancellation. The work in progress may still
                        // be running when the logout call starts.
                        bgWorkerQBPost.CancelAsync();
                    }
                    if (bgWorkerTimer.IsBusy)
                    {
                        bgWorkerTimer.CancelAsync();
                    }

                    await _valravikLogin.Logout();
                    this.Hide();
                    frmLogin frmLogin = new frmLogin(_applicationUser, _appConfiguration, _globalLogger, _quickBooksConnection, _vendorRepository, _checkRepository, _valravikLogin, _qbClient, _checkHelper, _valueHelper); //Show login screen
                    frmLogin.BringToFront();
                    // ShowDialog blocks this handler until the login form closes. This form stays
                    // hidden meanwhile.
                    frmLogin.ShowDialog();
                }
                else
                {
                    timer.Stop();
                    timer.Enabled = false;
                    // The interval is set in minutes and converted to milliseconds: 5 becomes
                    // 300000. A value of zero or less leaves the timer stopped and disabled.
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
        /// Reloads only the grid on the active tab: 0 is checks, 1 deposits, 2 names, 3 values. Any
        /// other index reloads nothing.
        /// </summary>
        private void tsBtnRefresh_Click(object sender, EventArgs e)
        {
            if (selectedTabIndex == 0)
            {
                FillChecksGrid();
            }
            if (selectedTabIndex == 1)
            {
                FillDepositsGrid();
            }
            if (selectedTabIndex == 2)
            {
                FillNames();
            }
            if (selectedTabIndex == 3)
            {
                FillValuesGrid();
            }
        }
    }
}
