/*
 * Tests loading, filtering and posting of pending deposits against the web-service data that the
 * base constructor restarts for each test. The first test filters deposits through the
 * orchestration helper. It then opens the pending-transaction window on its deposit tab, selects
 * every loaded row and answers the two dialogs that posting opens. It checks that each request
 * ends up linked to the QuickBooks deposit line that carries its amount. The second test calls the
 * helper directly and gives one deposit an account name QuickBooks lacks.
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
    /// xUnit runs the tests of one collection one after another, so these share ProgramFixture and
    /// its server without overlap.
    /// </summary>
    [Collection("Program")]
    public class DepositTabTests : WindowTestBase
    {
        public DepositTabTests(ProgramFixture fixture) : base(fixture)
        {
            // Payors and parties linked to QuickBooks names, so posting asks nothing.
            LinkRequestNames();
        }

        [Fact]
        public void DepositsLoadFilteredAndSelectedOnesPostAndLinkBack()
        {
            // Ascending by amount, so the retainer is the smaller of the two deposits.
            var all = Deposits(new DepositFilter { SortBy = "Amount", SortOrder = QBIntegrator.Models.Enums.SortOrder.Asc });
            Assert.Equal(new[] { "Retainer", "Settlement check" }, all.Select(d => d.Memo));
            Assert.Equal("Prairie Mutual Insurance", Deposits(new DepositFilter { Memo = "Settlement" }).Single().Payor.FullName);
            var before = DateTime.Now.AddMinutes(-1);

            using (var window = Get<FrmPendingTransaction>())
            {
                ShowLoaded(window);
                // Index 1 is the deposit tab, whose load fills listDeposits; Pump waits up to 10 s
                // for a non-empty list.
                Field<TabControl>(window, "tbMain").SelectedIndex = 1;
                var list = Pump(() => Field<List<DepositViewModel>>(window, "listDeposits"), l => l.Count > 0);
                all = list.ToList();
                all.ForEach(d => d.IsSelected = true);

                // Posted in the dialog's default order, then the count of posted rows is shown.
                var done = false;
                // Queued before posting because the dialogs are modal: first the confirm dialog's
                // Yes handler, then OK on the result message, which ends the wait below.
                Answer(f => Call(f, "btnYes_Click", null, EventArgs.Empty), f => { Click("OK")(f); done = true; });
                Call(window, "tsBtnPost_Click", null, EventArgs.Empty);
                Pump(() => done, d => d);
                Assert.Empty(Field<List<DepositViewModel>>(window, "listDeposits"));
            }
            Assert.Empty(Deposits());
            var qbDeposits = Get<IDepositRepository>().GetDepositsByFilters(null, null, null, null).Results;
            // before.Date is midnight of today, so any deposit dated today with the retainer memo
            // matches.
            var posted = qbDeposits.Where(d => d.TransactionDate >= before.Date && d.Memo != null && d.Memo.Contains("Retainer")).ToList();
            Assert.Equal("Operating Account", posted.Single().DepositToAccountRef.FullName);
            // Each request is linked to the line of its own deposit.
            foreach (var deposit in all)
            {
                // Single() also asserts that each value payment got exactly one link.
                var link = Fixture.Server.Records("valuePaymentExtLinks").Single(l => (string)l["ValuePaymentId"] == deposit.ValuePaymentId.ToString());
                var qbDeposit = qbDeposits.Single(d => d.TransactionId == (string)link["ExtLinkId"]);
                Assert.Equal((deposit.Amount, qbDeposit.DepositLines.Single().TxnLineID, (int)QBIntegrator.Models.Enums.ExtLinkType.QBDeposit), (qbDeposit.Amount, (string)link["TxnLineId"], (int)link["LinkType"]));
            }
        }

        [Fact]
        public void DepositWithAnUnknownAccountIsLeftAndTheOthersPost()
        {
            var all = Deposits();
            // All other deposits keep accounts QuickBooks knows.
            all[0].DebitAccount.FullName = "No Such Account";

            Get<IDepositOrchestrationHelper>().PostValravikDepositsToQuickBooks(all);

            Assert.Equal("Invalid Debit Account", all[0].Status);
            Assert.False(all[0].IsPosted);
            Assert.True(all[1].IsPosted);
            // Only the refused deposit is still pending afterwards.
            Assert.Equal(all[0].Id, Deposits().Single().Id);
        }
    }
}
