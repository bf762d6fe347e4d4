using System;
using System.Collections.Generic;
using System.Linq;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Tests.Program;
using SelteTia.Needles;
using Xunit;

namespace QBIntegrator.Tests.Window
{
    [Collection("Program")]
    public class DepositTabTests : WindowTestBase
    {
        public DepositTabTests(ProgramFixture fixture) : base(fixture)
        {
            // Payors and parties linked to QuickBooks names, so posting asks nothing.
            Link("aa000000-0000-4000-8000-000000000005", "20-1600000000", QBLinkType.QBVendor);
            Link("aa000000-0000-4000-8000-000000000002", "21-1600000000", QBLinkType.QBVendor);
            Link("aa000000-0000-4000-8000-000000000001", "30-1600000000", QBLinkType.QBCustomer);
            Link("aa000000-0000-4000-8000-000000000002", "32-1600000000", QBLinkType.QBCustomer);
        }

        List<DepositViewModel> Deposits(DepositFilter filter = null) =>
            Get<IDepositOrchestrationHelper>().GetDeposits(filter ?? new DepositFilter()).Results;

        [Fact]
        public void DepositsLoadFilteredAndSelectedOnesPostAndLinkBack()
        {
            var all = Deposits(new DepositFilter { SortBy = "Amount", SortOrder = QBIntegrator.Models.Enums.SortOrder.Asc });
            Assert.Equal(new[] { "Retainer", "Settlement check" }, all.Select(d => d.Memo));
            Assert.Equal("Prairie Mutual Insurance", Deposits(new DepositFilter { Memo = "Settlement" }).Single().Payor.FullName);
            var before = DateTime.Now.AddMinutes(-1);

            Get<IDepositOrchestrationHelper>().PostValravikDepositsToQuickBooks(all);

            Assert.All(all, d => Assert.True(d.IsPosted));
            Assert.Empty(Deposits());
            var posted = Get<IDepositRepository>().GetDepositsByFilters(null, null, null, null).Results.Where(d => d.TransactionDate >= before.Date && d.Memo != null && d.Memo.Contains("Retainer")).ToList();
            Assert.Equal("Operating Account", posted.Single().DepositToAccountRef.FullName);
            Assert.Equal(2, Fixture.Server.Records("valuePaymentExtLinks").Count(l => (int)l["LinkType"] == (int)QBIntegrator.Models.Enums.ExtLinkType.QBDeposit));
        }

        [Fact]
        public void DepositWithAnUnknownAccountIsLeftAndTheOthersPost()
        {
            var all = Deposits();
            all[0].DebitAccount.FullName = "No Such Account";

            Get<IDepositOrchestrationHelper>().PostValravikDepositsToQuickBooks(all);

            Assert.Equal("Invalid Debit Account", all[0].Status);
            Assert.False(all[0].IsPosted);
            Assert.True(all[1].IsPosted);
            Assert.Equal(all[0].Id, Deposits().Single().Id);
        }
    }
}
