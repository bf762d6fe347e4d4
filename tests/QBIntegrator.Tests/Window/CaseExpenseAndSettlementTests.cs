/*
 * Tests the case expenses and settlement deposits tabs against a QuickBooks company file, which
 * the constructor resets for each test, and the web test server. The orchestration helpers list
 * paid bill lines and deposit lines on case jobs. Posting a line creates a value item on the
 * server, linked back to the QuickBooks line id. One test drives the pending-transaction window's
 * private members by name to check that a value code the user picked survives a page load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interop.QBFC15;
using Newtonsoft.Json.Linq;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.CaseExpenses;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Tests.Program;
using SelteTia.UserInterface;
using Xunit;

namespace QBIntegrator.Tests.Window
{
    /// <summary>
    /// The case expenses and settlement deposits tabs: paid QuickBooks bills and deposits on case
    /// jobs, previewed against the web service and posted there as values.
    /// </summary>
    [Collection("Program")]
    public class CaseExpenseAndSettlementTests : WindowTestBase
    {
        public CaseExpenseAndSettlementTests(ProgramFixture fixture) : base(fixture) => QBCompanyFile.Reset();

        [Fact]
        public void PaidBillLinesOnCaseJobsListAndPostAsLinkedValues()
        {
            var expenses = Get<IExpenseOrchestrationHelper>();
            var line = expenses.GetQBExpenseLinesByFilter(new CaseExpenseFilters()).Results.Single();
            // The single paid bill line belongs to case 1002, with reference CI-0902, check 1005
            // and amount 640.
            Assert.Equal(("1002", "CI-0902", "1005", 640d), (line.Case.CaseNumber, line.Reference, line.CheckNo, line.Amount));
            // A memo that matches nothing gives an empty list, not an error.
            Assert.Empty(expenses.GetQBExpenseLinesByFilter(new CaseExpenseFilters { Memo = "no such memo" }).Results);

            expenses.ProcessCaseExpenseLineToValravik(line, new Guid("bc000000-0000-4000-8000-000000000002"));

            // Exactly one value item link is expected after posting, and its ExtLinkId is the
            // expense line's id.
            var link = Fixture.Server.Records("valueItemExtLinks").Single();
            Assert.Equal(line.ExpenseLineId, (string)link["ExtLinkId"]);
            // The ?[] operator makes a missing Party give null, so the assertion fails as a
            // mismatch instead of a null reference.
            Assert.Equal("John P Carter", (string)CreatedValueItem(link)["Party"]?["FullName"]);
        }

        [Fact]
        public void ValueCodePickedOnAnExpenseLineStaysWhenTheNextPageLoads()
        {
            using (var window = Get<FrmPendingTransaction>())
            {
                ShowLoaded(window);
                // Filling the grid gives the line the default code "Filing Fee". After the user
                // picks another code, SetDefaultValueCode, which runs when the next page loads,
                // must leave that choice in place.
                Call(window, "FillExpensesGrid");
                var line = Field<List<ExpenseViewModel>>(window, "caseExpensesList").Single();
                Assert.Equal("Filing Fee", line.ValueCode);

                line.ValueCode = "Medical Records";
                Call(window, "SetDefaultValueCode");
                Assert.Equal("Medical Records", line.ValueCode);
            }
        }

        [Fact]
        public void SettlementDepositLinesOnCaseJobsListAndPostAsLinkedValues()
        {
            var settlements = Get<ISettlementOrchestrationHelper>();
            var line = settlements.GetQBSettlementDepositsByFilter(new SettlementDepositsFilters(), "").Results.Single();
            Assert.Equal(("1001", "Maria Garcia", 12000d), (line.Case.CaseNumber, line.Provider.FullName, line.Amount));

            settlements.ProcessSettlementDepositLineToValravik(line, new Guid("bc000000-0000-4000-8000-000000000003"));

            var link = Fixture.Server.Records("valueItemExtLinks").Single();
            Assert.Equal(line.SettlementLineId, (string)link["ExtLinkId"]);
            Assert.Equal("Maria Garcia", (string)CreatedValueItem(link)["Party"]?["FullName"]);
            // Once posted, the deposit line no longer shows in the list.
            Assert.Empty(settlements.GetQBSettlementDepositsByFilter(new SettlementDepositsFilters(), "").Results);
        }

        /// <summary>The value item the ext link points at.</summary>
        private JObject CreatedValueItem(JObject link) =>
            Fixture.Server.Records("timesAndValues").Single(v => string.Equals((string)v["ValueId"], (string)link["ValueItemId"], StringComparison.OrdinalIgnoreCase));
    }
}
