/*
 * Event handlers and background jobs for the pending-transaction form. AutoSyncDeposits pulls a
 * deposit queue from the remote API and posts each complete entry to QB. It then reports the
 * successful ones back in three batches. bgWorker_DoWork exports the QB chart of accounts and
 * reloads checks on a worker thread, and bgWorker_RunWorkerCompleted binds the result on the UI
 * thread. The paging buttons shift a page index and refill a grid, after which the Set*Navigation
 * methods derive the range label and the Prev/Next states from that index, the total page count
 * and the current page's list. The remaining handlers keep the selected-amount totals current,
 * soft-delete a check and open a case page.
 */
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using QBIntegrator.Extensions;
using QBIntegrator.Needles;
using SelteTia.Buisness;
using SelteTia.Needles;
using SelteTia.QuickBooks;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;

namespace SelteTia
{
    public partial class frmPendingTransaction : Form
    {
        /// <summary>
        /// Works in two passes: each queue entry is posted to QB on its own, but its link,
        /// queue-deletion id and account-update item are only collected, then sent in batches after
        /// the loop. An entry whose post returns null, or that is skipped, gets no deletion id, so
        /// it stays in the queue for the next sync.
        /// </summary>
        private void AutoSyncDeposits()
        {
            bgWorkerTimer.ReportProgress(0, "Syncing Deposits");

            ValravikApiTransactions lst = new ValravikApiTransactions();
            QBDeposits objDeposit = new QBDeposits();
            List<string> listIdsToDelete = new List<string>();
            MdlPostNewValueLink mdlPostNewValueLink = new MdlPostNewValueLink()
            {
                valueExternalLinks = new List<MdlValueExternalLink>()
            };

            MdlUpdateCheckDeposit mdlUpdateCheckDeposit = new MdlUpdateCheckDeposit() { ItemsToUpdate = new List<MdlItemsToUpdate>() };

            //POST
            List<MdlDepositPayload> lstDepositPayload = lst.GetDepositQueue(Common.Settings.QBCompanyName, bgWorkerTimer);
            foreach (MdlDepositPayload obj in lstDepositPayload)
            {
                string creditAccount = string.Empty;
                string creditName = string.Empty;
                string debitAccount = string.Empty;
                string valuePaymentId = "";
                if (obj.DepositRequest != null)
                {
                    debitAccount = obj.DepositRequest.DebitAccount;
                    // Credit account is cut to at most 159 characters, but an account-link mapping
                    // below replaces it with the mapped value as stored, without truncation.
                    creditAccount = Common.Truncate(obj.DepositRequest.CreditAccount, 159);
                    if (obj.DepositRequest.ValueCode != null)
                    {
                        // A missing or blank Title becomes "", which matches only an AccountLinks
                        // entry whose ValueCode is also "".
                        string ValueCode = obj.DepositRequest.ValueCode != null && !string.IsNullOrWhiteSpace(obj.DepositRequest.ValueCode.Title) ? obj.DepositRequest.ValueCode.Title : "";
                        if (Common.Settings.AccountLinks != null)
                        {
                            // Only the first link with this code is used; later duplicates are
                            // ignored.
                            var vs = (from st in Common.Settings.AccountLinks where st.ValueCode == ValueCode select st).FirstOrDefault();
                            if (vs != null)
                            {
                                creditAccount = vs.CreditAccount;
                                debitAccount = vs.DebitAccount;
                                // The mapped accounts are written back into the payload because
                                // QBAddUpdateDeposit receives obj, and the update item built after
                                // a successful post reads obj.DebitAccountCode and
                                // obj.DepositRequest.CreditAccount.
                                obj.DepositRequest.CreditAccount = creditAccount;
                                obj.DebitAccountCode = debitAccount;
                            }
                        }

                    }
                    if (obj.DepositRequest.Payor != null)
                    {
                        creditName = obj.DepositRequest.Payor.FullName;
                    }
                    if (obj.DepositRequest.ValuePayment != null && obj.DepositRequest.ValuePayment.Id != Guid.Empty)
                    {
                        valuePaymentId = Convert.ToString(obj.DepositRequest.ValuePayment.Id);
                    }
                }

                // Progress text, e.g. debit code 1000, amount 1234.5 and payor A give "Deposit
                // Account: '1000', Amount: 1234.50, Payor: A"; "###0.00" keeps two decimals and at
                // least one integer digit (0.5 -> "0.50").
                string s = "Deposit Account: '" + obj.DebitAccountCode + "'";
                s = s + ", Amount: " + (obj.DepositRequest != null ? obj.DepositRequest.Amount.ToString("###0.00") : "");
                s = s + ", Payor: " + creditName;

                // All four values must be non-empty; if any is empty the entry is silently
                // skipped, with no progress message and no QB call. A non-empty payment id implies
                // DepositRequest was not null, which the Id read further down relies on.
                if (!string.IsNullOrEmpty(valuePaymentId) && !string.IsNullOrEmpty(creditAccount) && !string.IsNullOrEmpty(creditName) && !string.IsNullOrEmpty(debitAccount))
                {
                    bgWorkerTimer.ReportProgress(0, s);

                    // A null result means the deposit was not recorded, so nothing about this
                    // entry is queued for the follow-up calls.
                    MdlValueExternalLink externalLink = objDeposit.QBAddUpdateDeposit(obj, "", bgWorkerTimer, 0);
                    if (externalLink != null)
                    {
                        mdlPostNewValueLink.valueExternalLinks.Add(externalLink);
                        //QUEUE DB RECORD DELETE
                        listIdsToDelete.Add(obj.Id);

                        // Records the final accounts used for this deposit so the remote side can
                        // be updated to match, tagged with the QB company name.
                        mdlUpdateCheckDeposit.ItemsToUpdate.Add(new MdlItemsToUpdate() { Id = obj.DepositRequest.Id, DebitAccount = obj.DebitAccountCode, CreditAccount = obj.DepositRequest.CreditAccount, CompanyId = Common.Settings.QBCompanyName });
                    }
                }
            }

            //POST external links
            if (mdlPostNewValueLink.valueExternalLinks.Count() > 0)
            {
                // Links are sent before the queue rows are deleted.
                lst.UpdateValueLink(mdlPostNewValueLink);
            }

            //DELETE QUEUE DB RECORD
            if (listIdsToDelete.Count() > 0)
            {
                // Deletes only queue ids whose deposit produced a link, leaving failed or skipped
                // entries in place.
                lst.DeleteDepositQueue(listIdsToDelete);
            }

            //POST Valravik Api Update Checks DebitAccount and CreditAccount
            if (mdlUpdateCheckDeposit.ItemsToUpdate.Count() > 0)
            {
                // Account update is sent last and only when at least one deposit succeeded.
                lst.UpdateCheckDeposit(mdlUpdateCheckDeposit, true);
            }

            // Reports "There is no record." only when the queue itself was empty, not when every
            // entry was skipped or failed.
            if (lstDepositPayload.Count() == 0)
            {
                bgWorkerTimer.ReportProgress(0, "There is no record.");
            }
        }

        /// <summary>
        /// Delegates the check-number sync to _checkHelper, bracketing it with start and finish
        /// progress messages on bgWorkerTimer.
        /// </summary>
        private void AutoSyncChecksFromQBToValravik()
        {
            bgWorkerTimer.ReportProgress(0, "Syncing Check Numbers");
            _checkHelper.SyncChecksFromQBToValravik();
            bgWorkerTimer.ReportProgress(0, "Syncing Check Numbers Complete");
        }

        /// <summary>
        /// Runs on the worker thread: opens a QB session on the configured file, reads its account
        /// list and exports it under the company name and the API user, closes the session and then
        /// reloads the checks. Any exception is logged and swallowed, with e.Cancel set, so the
        /// completion handler sees Cancelled rather than Error and does not rebind the grid.
        /// </summary>
        private void bgWorker_DoWork(System.Object sender, DoWorkEventArgs e)
        {
            try
            {
                QBConnection.StartQBSession(Common.Settings.QuickBooksFile);

                Common.Log.Info("Update QB COA in VALRAVIK");
                QBAccounts objQBAccountsCode = new QBAccounts();
                List<MdlAccountCode> lstQBAccounts = objQBAccountsCode.GetAccountList();

                MdlExportAccountRq mdlExportAccountRq = new MdlExportAccountRq();
                mdlExportAccountRq.Accounts = new List<MdlAccount>();
                mdlExportAccountRq.Accounts.Add(new MdlAccount()
                {
                    CompanyId = Common.Settings.QBCompanyName,
                    AccountCodes = lstQBAccounts,
                    StaffPerson = Common.NeedleApiUser.UserId
                });
                Accounts objAccount = new Accounts();
                objAccount.ExportAccounts(mdlExportAccountRq);
                QBConnection.EndQBSession();

                FillChecksGrid();
            }
            catch (Exception ex)
            {
                // Ends the session here too, because an exception before the normal EndQBSession
                // call would otherwise leave it open.
                QBConnection.EndQBSession();
                e.Cancel = true;
                Common.Log.Error(ex.Message, ex);
            }
        }

        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }
        /// <summary>
        /// Runs on the UI thread after bgWorker_DoWork. It binds lstChecks to the grid only when
        /// the work neither failed nor was cancelled; otherwise it just logs, and any exception
        /// while updating the UI is also logged.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                //Check for errors
                lblCheckTotal.Text = "";
                // Cursor is reset before inspecting the result so it is restored in every outcome.
                Cursor = Cursors.Default;
                if (e.Error == null)
                {
                    //Check for canceled
                    if (e.Cancelled)
                    {
                        Common.Log.Info("SelteTia Loading Canceled!");
                    }
                    else
                    {
                        grdChecks.DataSource = lstChecks;
                        SetCheckNavigation();
                    }
                }
                else if (e.Error != null)
                {
                    Common.Log.Error(e.Error.Message, e.Error);
                }
            }
            catch (Exception ex)
            {
                Common.Log.Error(ex.Message, ex);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // RunWorkerAsync throws if the worker is already running, so repeated clicks during a
            // sync are ignored.
            if (!bgWorkerTimer.IsBusy)
            {
                bgWorkerTimer.RunWorkerAsync();
            }
        }

        private void btnCheckNext_Click(object sender, EventArgs e)
        {
            // Page index is moved first and the fill method then loads that page;
            // SetCheckNavigation disables Next on the last page, which keeps the index inside the
            // page range.
            checkPageIndex++;
            FillChecksGrid();
        }

        private void btnCheckPrev_Click(object sender, EventArgs e)
        {
            checkPageIndex--;
            FillChecksGrid();
        }

        private void btnDepositNext_Click(object sender, EventArgs e)
        {
            depositPageIndex++;
            FillDepositsGrid();
        }

        private void btnDepositPrev_Click(object sender, EventArgs e)
        {
            depositPageIndex--;
            FillDepositsGrid();
        }

        private void btnNameNext_Click(object sender, EventArgs e)
        {
            namePageIndex++;
            FillNames();
        }

        private void btnNamePrev_Click(object sender, EventArgs e)
        {
            namePageIndex--;
            FillNames();
        }

        /// <summary>
        /// Derives the page label and Prev/Next states from checkPageIndex, checkTotalPages and the
        /// rows on the current page. For example, with PageSize 50, page index 2 of 3 and 13 rows,
        /// Prev is enabled, Next disabled and the label reads "Showing record No. 101 to 113".
        /// </summary>
        private void SetCheckNavigation()
        {
            if (checkTotalPages > 1)
            {
                if (checkPageIndex > 0)
                {
                    btnCheckPrev.Enabled = true;
                }
                else
                {
                    btnCheckPrev.Enabled = false;
                }

                if (checkTotalPages == (1 + checkPageIndex))
                {
                    btnCheckNext.Enabled = false;
                }
                else
                {
                    btnCheckNext.Enabled = true;
                }

                lblCheckTotal.Text = "Showing record No. " + ((Common.Settings.PageSize * checkPageIndex) + 1).ToString() + " to " + ((Common.Settings.PageSize * checkPageIndex) + lstChecks.Count).ToString();
            }
            else
            {
                // With one page or none, both buttons are disabled and the label is "No Record "
                // for a null or empty list, otherwise "Showing record No. : 1 to N".
                lblCheckTotal.Text = (lstChecks == null || lstChecks.Count == 0) ? "No Record " : "Showing record No. : 1 to " + lstChecks.Count().ToString();
                btnCheckNext.Enabled = false;
                btnCheckPrev.Enabled = false;
            }
        }

        /// <summary>
        /// Same paging rules as SetCheckNavigation, applied to the deposit grid state.
        /// </summary>
        private void SetDepositNavigation()
        {
            if (depositTotalPages > 1)
            {
                if (depositPageIndex > 0)
                {
                    btnDepositPrev.Enabled = true;
                }
                else
                {
                    btnDepositPrev.Enabled = false;
                }

                if (depositTotalPages == (1 + depositPageIndex))
                {
                    btnDepositNext.Enabled = false;
                }
                else
                {
                    btnDepositNext.Enabled = true;
                }

                lblDepositTotal.Text = "Showing record No. " + ((Common.Settings.PageSize * depositPageIndex) + 1).ToString() + " to " + ((Common.Settings.PageSize * depositPageIndex) + lstDeposit.Count).ToString();
            }
            else
            {
                lblDepositTotal.Text = (lstDeposit == null || lstDeposit.Count == 0) ? "No Record " : "Showing record No. : 1 to " + lstDeposit.Count().ToString();
                btnDepositPrev.Enabled = false;
                btnDepositNext.Enabled = false;
            }
        }

        /// <summary>
        /// Same paging rules applied to the names list; in the single-page branch only the label is
        /// set and the button states are left unchanged.
        /// </summary>
        private void SetNameNavigation()
        {
            if (nameTotalPages > 1)
            {
                if (namePageIndex > 0)
                {
                    btnNamePrev.Enabled = true;
                }
                else
                {
                    btnNamePrev.Enabled = false;
                }

                if (nameTotalPages == (1 + namePageIndex))
                {
                    btnNameNext.Enabled = false;
                }
                else
                {
                    btnNameNext.Enabled = true;
                }

                lblNamesTotal.Text = "Showing record No. " + ((Common.Settings.PageSize * namePageIndex) + 1).ToString() + " to " + ((Common.Settings.PageSize * namePageIndex) + lstNames.Count).ToString();
            }
            else
            {
                lblNamesTotal.Text = (lstNames == null || lstNames.Count == 0) ? "No Record " : "Showing record No. : 1 to " + lstNames.Count().ToString();
            }
        }

        /// <summary>
        /// Same paging rules for the values list, but each control change goes through the
        /// PerformSafely extension instead of being set directly, unlike the other navigation
        /// methods.
        /// </summary>
        private void SetValuesNavigation()
        {
            if (valuesTotalPages > 1)
            {
                if (valuesPageIndex > 0)
                {
                    btnValuesPrev.PerformSafely(() => btnValuesPrev.Enabled = true);
                }
                else
                {
                    btnValuesPrev.PerformSafely(() => btnValuesPrev.Enabled = false);
                }

                if (valuesTotalPages == (1 + valuesPageIndex))
                {
                    btnValuesNext.PerformSafely(() => btnValuesNext.Enabled = false);
                }
                else
                {
                    btnValuesNext.PerformSafely(() => btnValuesNext.Enabled = true);
                }

                lblValuesTotal.PerformSafely(() => lblValuesTotal.Text = "Showing record No. " + ((Common.Settings.PageSize * valuesPageIndex) + 1).ToString() + " to " + ((Common.Settings.PageSize * valuesPageIndex) + lstValues.Count).ToString());
            }
            else
            {
                lblValuesTotal.PerformSafely(() => lblValuesTotal.Text = (lstValues == null || lstValues.Count == 0) ? "No Record " : "Showing record No. : 1 to " + lstValues.Count().ToString());
            }
        }
        /// <summary>
        /// PostEditor, CloseEditor and UpdateCurrentRow push the just-toggled checkbox into the
        /// bound row first; without them the sum would miss the click in progress. Errors are
        /// ignored so a failed recount leaves the old total shown.
        /// </summary>
        private void chkSelectItemCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                gridViewChecks.PostEditor();
                gridViewChecks.CloseEditor();
                gridViewChecks.UpdateCurrentRow();
                // Sums Amount over every selected item in lstChecks, the whole bound list, and
                // formats it like "Total Amount : $1234.50".
                double amount = (from m in lstChecks where m.IsSelected == true select m.Amount).Sum();
                lblCheckSelectedTotalAmount.Text = "Total Amount : $" + amount.ToString("###0.00");
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Deposit-grid version of the same commit-then-sum sequence, reading lstDeposit.
        /// </summary>
        private void dptSelectItemCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                gridViewDeposit.PostEditor();
                gridViewDeposit.CloseEditor();
                gridViewDeposit.UpdateCurrentRow();
                double amount = (from m in lstDeposit where m.IsSelected == true select m.Amount).Sum();
                lblDepositSelectedTotalAmount.Text = "Total Amount : $" + amount.ToString("###0.00");
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Soft-deletes the focused check remotely by setting Amount 0, CheckNumber "DELETED" and
        /// IsDeleted true against its ValuePaymentId, which is "" when the cell is null. The grid
        /// reloads only when UpdateCheck reports success, and the cursor is restored on success,
        /// failure and exception.
        /// </summary>
        private void btnChkDelete_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                // Id is read before the confirmation dialog, so it belongs to the row focused when
                // the button was pressed.
                string valuePaymentId = gridViewChecks.GetFocusedRowCellValue("ValuePaymentId") == null ? "" : Convert.ToString(gridViewChecks.GetFocusedRowCellValue("ValuePaymentId"));

                if (MessageBox.Show("Do you want to delete selected record?", Common.ApplicationName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    Dictionary<string, object> dic = new Dictionary<string, object>
                    {
                        { "Amount", 0 },
                        { "CheckNumber", "DELETED" },
                        { "IsDeleted", true }
                    };

                    ValravikApiTransactions netapi = new ValravikApiTransactions();
                    bool isUpdated = netapi.UpdateCheck(dic, valuePaymentId, Common.Settings.QBCompanyName);
                    this.Cursor = Cursors.Default;
                    if (isUpdated)
                    {
                        FillChecksGrid();
                    }
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Common.ExceptionHandler(ex);
            }
        }

        /// <summary>
        /// Grid selection changes use the same commit-then-sum steps as the checkbox handler so
        /// both stay in step.
        /// </summary>
        private void gridViewChecks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                gridViewChecks.PostEditor();
                gridViewChecks.CloseEditor();
                gridViewChecks.UpdateCurrentRow();
                double amount = (from m in lstChecks where m.IsSelected == true select m.Amount).Sum();
                lblCheckSelectedTotalAmount.Text = "Total Amount : $" + amount.ToString("###0.00");
            }
            catch (Exception )
            {
            }
        }

        private void gridViewDeposit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                gridViewDeposit.PostEditor();
                gridViewDeposit.CloseEditor();
                gridViewDeposit.UpdateCurrentRow();
                double amount = (from m in lstDeposit where m.IsSelected == true select m.Amount).Sum();
                lblDepositSelectedTotalAmount.Text = "Total Amount : $" + amount.ToString("###0.00");
            }
            catch (Exception )
            {
            }
        }

        private void chkCaseHyperLink_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender is DevExpress.XtraEditors.HyperLinkEdit)
                {
                    // Data-source index rather than the visible row handle is used because
                    // lstChecks is the grid's data source, so the index matches list order even
                    // after the view is sorted.
                    int rowFocusedIndex = gridViewChecks.GetFocusedDataSourceRowIndex();
                    MdlCheckView check = lstChecks[rowFocusedIndex];
                    // Opens the case page built by GetAppUrl with the default handler for the URL.
                    System.Diagnostics.Process.Start(GetAppUrl(check.CaseId));
                }
            }
            catch (Exception )
            {
            }
        }

        private void DptCaseHyperLink_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender is DevExpress.XtraEditors.HyperLinkEdit)
                {
                    // Same lookup for the deposit grid, indexed into lstDeposit.
                    int rowFocusedIndex = gridViewDeposit.GetFocusedDataSourceRowIndex();
                    MdlDepositView deposit = lstDeposit[rowFocusedIndex];
                    System.Diagnostics.Process.Start(GetAppUrl(deposit.CaseId));
                }
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Picks the host by the "Environment" app setting: Dev, QA and Staging each map to their
        /// own host. "Production", any other value or a missing setting all fall through to the
        /// production host. The case id is appended directly after "id,".
        /// </summary>
        private string GetAppUrl(string caseId)
        {
            if (ConfigurationManager.AppSettings["Environment"] == "Dev")
            {
                return "https://dev.valravik-cloud.com/case/id," + caseId;
            }
            else
                if (ConfigurationManager.AppSettings["Environment"] == "QA")
            {
                return "https://qa.valravik-cloud.com/case/id," + caseId;
            }
            else
                if (ConfigurationManager.AppSettings["Environment"] == "Staging")
            {
                return "https://staging.valravik-cloud.com/case/id," + caseId;
            }
            else
                if (ConfigurationManager.AppSettings["Environment"] == "Production")
            {
                return "https://app.valravik-cloud.com/case/id," + caseId;
            }
            else
            return "https://app.valravik-cloud.com/case/id," + caseId;
        }

        private void btnSearchChecks_Click(object sender, EventArgs e)
        {
            // Resets to the first page so a new filter is not applied to a page number from the
            // previous result.
            checkPageIndex = 0;
            FillChecksGrid();
        }

        private void txtChkFilter_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the filter box runs the same search as the search button.
            if (e.KeyCode == Keys.Return)
            {
                checkPageIndex = 0;
                FillChecksGrid();
            }
        }

        private void btnDepositSearch_Click(object sender, EventArgs e)
        {
            // Deposit search also restarts at the first page before refilling.
            depositPageIndex = 0;
            FillDepositsGrid();
        }

        private void txtDptFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                depositPageIndex = 0;
                FillDepositsGrid();
            }
        }

        private void btnValuesPrev_Click(object sender, EventArgs e)
        {
            // Values paging moves the index and refills the values grid, which then applies
            // SetValuesNavigation's rules.
            valuesPageIndex--;
            FillValuesGrid();
        }

        private void btnValuesNext_Click(object sender, EventArgs e)
        {
            valuesPageIndex++;
            FillValuesGrid();
        }

        protected override void Dispose(bool disposing)
        {
            // Standard form disposal: the designer's components container is released only on
            // explicit disposal, and base disposal always runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
