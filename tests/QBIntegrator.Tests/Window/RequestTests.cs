/*
 * Drives the pending-transaction window through reflection on its private members. One test
 * focuses a check row and changes its credit account, answering No to the value-code question. It
 * then changes the debit account with Yes and finally deletes a row. Every result is read back
 * both from the window's list and from a fresh fetch through the orchestration helper. A second
 * test checks the case page address that GetAppUrl builds from a case id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Tests.Program;
using SelteTia.UserInterface;
using Xunit;

namespace QBIntegrator.Tests.Window
{
    /// <summary>
    /// Check-request account edits and deletion made in the window, and the case link.
    /// </summary>
    [Collection("Program")]
    public class RequestTests : WindowTestBase
    {
        public RequestTests(ProgramFixture fixture) : base(fixture)
        {
            LinkRequestNames();
        }

        [Fact]
        public void CheckAccountsChangeForOneRowOrTheValueCodeAndARequestIsDeleted()
        {
            using (var window = Get<FrmPendingTransaction>())
            {
                var list = ShowLoaded(window);
                // The grid's rows are reached through the DataGridView it holds as a child
                // control.
                var rows = Field<DevExpress.XtraGrid.GridControl>(window, "grdChecks").Controls.OfType<DataGridView>().Single();
                // The row index comes from the window's list by memo, which requires grid rows in
                // list order. The first visible cell is used because a hidden cell cannot become
                // current.
                void Focus(string memo) => rows.CurrentCell = rows.Rows[list.FindIndex(c => c.Memo == memo)].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                var trust = new AccountViewModel { ListID = "11-1600000000", FullName = "Trust Account" };

                // One row: the question about the other rows of its value code is answered No.
                Focus("Medical records request");
                Answer(Click("No"));
                // Takes the property path to change, the new account and a callback of three
                // strings, left empty here.
                Call(window, "UpdateAccountsForChecks", "CreditAccount.FullName", trust, (Action<string, string, string>)((v, c, d) => { }));
                // Read back from the web service; ToDictionary throws if two checks share a memo.
                var credit = Checks().ToDictionary(c => c.Memo, c => c.CreditAccount.FullName);
                Assert.Equal("Trust Account", credit["Medical records request"]);
                Assert.Equal("Operating Account", credit["MRI report"]);

                // Yes: every row of the value code (Medical Records) changes.
                var records = new AccountViewModel { ListID = "14-1600000000", FullName = "Medical Records" };
                Answer(Click("Yes"));
                Call(window, "UpdateAccountsForChecks", "DebitAccount.FullName", records, (Action<string, string, string>)((v, c, d) => { }));
                var debit = Checks().ToDictionary(c => c.Memo, c => c.DebitAccount.FullName);
                Assert.Equal("Medical Records", debit["Medical records request"]);
                Assert.Equal("Medical Records", debit["MRI report"]);
                // This check has another value code, so its debit account is unchanged.
                Assert.Equal("Filing Fees", debit["Certified copies"]);
                // The service gave them the focused row's credit account too, and so does the grid.
                Assert.Equal("Trust Account", Checks().Single(c => c.Memo == "MRI report").CreditAccount.FullName);
                // The window's own list is updated in place, not only the stored requests.
                Assert.Equal("Trust Account", list.Single(c => c.Memo == "MRI report").CreditAccount.FullName);

                Focus("MRI report");
                Answer(Click("Yes"));
                // Sender and event arguments are unused here; the queued Yes confirms the deletion
                // of the focused row.
                Call(window, "btnChkDelete_ButtonClick", null, null);
                Assert.DoesNotContain(list, c => c.Memo == "MRI report");
                Assert.DoesNotContain(Checks(), c => c.Memo == "MRI report");
            }
        }

        [Fact]
        public void CaseLinkOpensTheCasePage()
        {
            // The expected address ends in the case id passed in, placed after "id,".
            using (var window = Get<FrmPendingTransaction>())
                Assert.Equal("https://app.caseportal.example/case/id,ca000000-0000-4000-8000-000000001001", Call(window, "GetAppUrl", "ca000000-0000-4000-8000-000000001001"));
        }
    }
}
