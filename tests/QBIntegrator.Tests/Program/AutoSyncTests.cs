using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Interop.QBFC15;
using QBIntegrator.Configuration;
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Models.Valravik.TimesAndValues;
using QBIntegrator.Tests.Window;
using SelteTia;
using SelteTia.Needles;
using SelteTia.UserInterface;
using Xunit;

namespace QBIntegrator.Tests.Program
{
    /// <summary>
    /// One pass of the main window's timed sync: pending requests posted to QuickBooks when their
    /// auto-sync is on, and checks changed or deleted in QuickBooks carry their amount, or their
    /// deletion, to the payments of the web service.
    /// </summary>
    [Collection("Program")]
    public class AutoSyncTests : WindowTestBase
    {
        public AutoSyncTests(ProgramFixture fixture) : base(fixture) => QBCompanyFile.Reset();

        static string Payment(ValravikService.ValravikServer server, string requestId)
        {
            var paymentId = (string)server.Records("checkRequests").Single(r => ((string)r["Id"]).EndsWith(requestId))["ValuePaymentId"];
            var payment = server.Records("payments").Single(p => (string)p["Id"] == paymentId);
            return $"{(decimal)payment["Amount"]} {(string)payment["Reference"]} {payment["PaidTo"]?.Type == Newtonsoft.Json.Linq.JTokenType.Object}";
        }

        /// <summary>Runs one pass of the window's timer to its end.</summary>
        static void TimerPass(FrmPendingTransaction window)
        {
            // The pass reports back on the window's thread, as under the program's message loop.
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var done = false;
            RunWorkerCompletedEventHandler completed = (s, e) => done = !e.Cancelled;
            var worker = Field<BackgroundWorker>(window, "bgWorkerTimer");
            worker.RunWorkerCompleted += completed;
            Call(window, "timer_Tick", null, EventArgs.Empty);
            Assert.True(Pump(() => done, d => d));
            worker.RunWorkerCompleted -= completed;
            SynchronizationContext.SetSynchronizationContext(context);
        }

        [Fact]
        public void TimerPassPostsPendingRequestsOnlyWhenTheirAutoSyncIsOn()
        {
            var checks = Checks();
            var deposits = Deposits();
            try
            {
                using (var window = Get<FrmPendingTransaction>())
                {
                    ShowLoaded(window);
                    TimerPass(window);
                    Assert.Equal(4, Checks().Count);
                    Assert.Empty(Fixture.Server.Records("valuePaymentExtLinks"));

                    Common.Settings.AutuSyncChecks = true;
                    Common.Settings.AutoSyncDeposit = true;
                    // A link saved for the settlement request's value code names another bank account.
                    Common.Settings.AccountLinks.Add(new MdlAccount { ValueCode = "Settlement", CreditAccount = "Settlement Income", DebitAccount = "Operating Account" });
                    TimerPass(window);
                }
            }
            finally
            {
                Common.Settings.AutuSyncChecks = false;
                Common.Settings.AutoSyncDeposit = false;
                Common.Settings.AccountLinks.Clear();
                AppSettings.SaveSettings();
            }

            // Requests 02 and 04 name the debit account "Filing Fees", which QuickBooks holds only as
            // "Case Costs:Filing Fees", so they stay; the others leave the queue.
            var left = Checks().Select(c => c.Id).ToList();
            Assert.Equal(new[] { 350.0, 75.0 }, checks.Where(c => left.Contains(c.Id)).Select(c => c.Amount));
            Assert.Empty(Deposits());
            // Each posted request is linked to the QuickBooks check or deposit that paid it.
            var qbChecks = Get<ICheckRepository>().FindChecks("", DateTime.Now.AddMinutes(-5)).Select(c => c.TransactionId);
            var posted = Get<IDepositRepository>().GetDepositsByFilters(null, null, null, null).Results;
            var qbDeposits = posted.Select(d => d.TransactionId);
            var links = Fixture.Server.Records("valuePaymentExtLinks");
            foreach (var request in checks.Where(c => !left.Contains(c.Id)).Cast<CheckDepositViewModel>().Concat(deposits))
            {
                var link = links.Single(l => (string)l["ValuePaymentId"] == request.ValuePaymentId.ToString());
                Assert.Contains((string)link["ExtLinkId"], request is DepositViewModel ? qbDeposits : qbChecks);
                if (request.Memo == "Settlement check")
                    Assert.Equal("Operating Account", posted.Single(d => d.TransactionId == (string)link["ExtLinkId"]).DepositToAccountRef.FullName);
            }
        }

        [Fact]
        public void TimerPassWalksPastPagesOfRequestsThatStayPending()
        {
            // 30 more check and deposit requests whose debit or credit account QuickBooks lacks, so
            // the first page of each stays pending after every pass over it.
            ServeCopies("checkRequests", 3, 30);
            ServeCopies("depositRequests", 0, 30, copy => copy["CreditAccount"] = "Filing Fees");
            try
            {
                using (var window = Get<FrmPendingTransaction>())
                {
                    ShowLoaded(window);
                    Common.Settings.AutuSyncChecks = true;
                    Common.Settings.AutoSyncDeposit = true;
                    TimerPass(window);
                }
            }
            finally
            {
                Common.Settings.AutuSyncChecks = false;
                Common.Settings.AutoSyncDeposit = false;
                AppSettings.SaveSettings();
            }

            // Checks 01 and 03 and both deposits were posted; the copies, and checks 02 and 04, wait on two pages.
            Assert.Equal(new[] { 25, 7 }, new[] { Checks().Count, Checks(null, "25").Count });
            Assert.Equal(new[] { 25, 5 }, new[] { Deposits().Count, Deposits(null, "25").Count });
        }

        [Fact]
        public void TimerPassCarriesAChangedCheckAndADeletedOneToTheirPayments()
        {
            // Request 01 goes to QuickBooks as a check; request 04 was paid by check 0999, deleted since.
            Link("aa000000-0000-4000-8000-000000000003", "20-1600000000", QBLinkType.QBVendor);
            Link("aa000000-0000-4000-8000-000000000001", "30-1600000000", QBLinkType.QBCustomer);
            var before = DateTime.Now.AddMinutes(-1);
            Get<ICheckOrchestrationHelper>().PostValravikChecksToQuickBooks(Checks().Where(c => c.Id.ToString().EndsWith("01")).ToList());
            var deletedPayment = (string)Fixture.Server.Records("checkRequests").Single(r => ((string)r["Id"]).EndsWith("04"))["ValuePaymentId"];
            var payments = Get<IValuePaymentHelper>();
            var posted = payments.GetValuePaymentsByIds(new List<Guid> { new Guid(deletedPayment) }).Single();
            posted.Reference = "0999";
            payments.UpdateValuePayment(posted);
            Get<ITimesAndValuesHelper>().AddNewValuePaymentLink(new ValuePaymentExtLinkVM
            {
                ValuePaymentId = new Guid(deletedPayment), ExtLinkId = "64-1600000000", TxnLineId = "65-1600000000",
                LinkType = ExtLinkType.QBCheck, ExtProgramType = ExtLinkProgramType.QuickBooksDesktop, CompanyId = Company
            });

            var checks = Get<ICheckRepository>();
            var check = checks.FindChecks("", before).Single();
            check.ExpenseLines.Single().Value = 150.25;
            checks.UpdateCheck(check);
            // The deletion happened before this window's first sync.
            Get<IJsonFileSettings>().SetLastCheckSync(new DateTime(2024, 3, 1));

            using (var window = Get<FrmPendingTransaction>())
            {
                ShowLoaded(window);
                TimerPass(window);
            }

            Assert.Equal("150.25 " + check.RefNumber + " True", Payment(Fixture.Server, "01"));
            Assert.Equal("0 0999 DELETED False", Payment(Fixture.Server, "04"));
            Assert.True(Get<IJsonFileSettings>().GetLastCheckSync() > before);
        }
    }
}
