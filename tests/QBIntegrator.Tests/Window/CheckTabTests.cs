/*
 * Tests the Checks tab. It covers pending check requests read from the web service, then filtered,
 * sorted and paged, and the pending-transaction window's load, scroll paging and selection totals.
 * It also covers posting selected requests to QuickBooks as checks. Results are compared as
 * comma-joined id suffixes, so each filter's expected set and order read as a short string such as
 * "02,04".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SortOrder = QBIntegrator.Models.Enums.SortOrder;
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Tests.Program;
using SelteTia.Needles;
using SelteTia.UserInterface;
using Xunit;

namespace QBIntegrator.Tests.Window
{
    /// <summary>
    /// The Checks tab: pending check requests from the web service posted to QuickBooks.
    /// </summary>
    [Collection("Program")]
    public class CheckTabTests : WindowTestBase
    {
        /// <summary>
        /// Seeded ids for a staff member, the Filing Fee value code and case 1002, used as filters
        /// below.
        /// </summary>
        static readonly Guid JaneDoe = new Guid("5a000000-0000-4000-8000-000000000001");
        static readonly Guid FilingFee = new Guid("bc000000-0000-4000-8000-000000000001");
        static readonly Guid Case1002 = new Guid("ca000000-0000-4000-8000-000000001002");

        public CheckTabTests(ProgramFixture fixture) : base(fixture)
        {
        }

        /// <summary>
        /// A Guid string has 36 characters, so Substring(34) keeps the last two: an id ending in
        /// 0001 gives "01", and two checks read "01,02".
        /// </summary>
        static string Ids(IEnumerable<CheckViewModel> checks) => string.Join(",", checks.Select(c => c.Id.ToString().Substring(34)));

        [Fact]
        public void PendingChecksLoadFilteredAndSorted()
        {
            var all = Checks();
            // Four seeded requests in all; the one whose id ends in 01 is checked field by field.
            Assert.Equal(4, all.Count);
            var first = all.Single(c => c.Id.ToString().EndsWith("01"));
            Assert.Equal(("1001", "Maria Garcia", "Acme Medical Records LLC", 125.5), (first.Case.CaseNumber, first.Party.FullName, first.Payee.FullName, first.Amount));
            Assert.Equal(("Medical Records", "Operating Account", "Case Costs"), (first.ValueCode.Title, first.CreditAccount.FullName, first.DebitAccount.FullName));

            // Each filter checks both the set and the order: staff ascending by amount gives 01
            // then 02, and Filing Fee descending gives 02 then 04.
            Assert.Equal("01,02", Ids(Checks(new CheckFilter { StaffIds = new List<Guid> { JaneDoe }, SortBy = "Amount", SortOrder = SortOrder.Asc })));
            Assert.Equal("02,04", Ids(Checks(new CheckFilter { ValueCodeIds = new List<Guid> { FilingFee }, SortBy = "Amount", SortOrder = SortOrder.Desc })));
            Assert.Equal("03", Ids(Checks(new CheckFilter { CaseId = Case1002 })));
            // Lower-case "acme" finds Acme Medical Records LLC, so the payee filter ignores case.
            Assert.Equal("01", Ids(Checks(new CheckFilter { Payee = "acme" })));
            Assert.Equal("03", Ids(Checks(new CheckFilter { Party = "Carter" })));
            Assert.Equal("04", Ids(Checks(new CheckFilter { Amount = "75" })));
            // The continuation token carries the filter and sort on: page "1" of the Clerk requests holds the $75 one.
            Assert.Equal("04", Ids(Checks(new CheckFilter { Payee = "Clerk", SortBy = "Amount", SortOrder = SortOrder.Desc }, "1")));
            Assert.Equal("03", Ids(Checks(new CheckFilter { Memo = "MRI" })));
        }

        [Fact]
        public void WindowLoadExportsAccountsFillsChecksPagesOnScrollAndTotalsTheSelection()
        {
            // 30 more requests: the first page holds 25, the rest come when the last row is in view.
            ServeCopies("checkRequests", 3, 30);

            using (var window = Get<FrmPendingTransaction>())
            {
                // Load runs the start-up work in the background and joins the window's thread.
                var list = ShowLoaded(window);

                // Loading the window exports the chart of accounts: the last accounts record
                // belongs to Company and holds the code Case Costs:Filing Fees.
                var export = Fixture.Server.Records("accounts").Last();
                Assert.Equal(Company, (string)export["CompanyId"]);
                Assert.Contains("Case Costs:Filing Fees", export["AccountCodes"].Select(a => (string)a["Code"]));

                // 4 seeded requests plus 30 copies make 34: the first page shows 25, and one more
                // page load brings the other 9.
                Assert.Equal(25, list.Count);
                // What the grid's top-row change calls once the last row is in view.
                Call(window, "LoadPageOfChecksFromAPI");
                Assert.Equal(34, list.Count);

                // The total is formatted ###0.00, so amounts 125.5 and 75 would show "Total Amount
                // : $200.50", with no thousands separator.
                list[0].IsSelected = true;
                list[1].IsSelected = true;
                Call(window, "Select_CheckedChanged", null, EventArgs.Empty);
                Assert.Equal("Total Amount : $" + (list[0].Amount + list[1].Amount).ToString("###0.00"), Field<Label>(window, "lblCheckSelectedTotalAmount").Text);
                Assert.Equal("Total Records : 2", Field<Label>(window, "lblCheckTotal").Text);
            }
        }

        [Fact]
        public void SelectedChecksPostAsOneCheckPerPayeeAndLeaveTheList()
        {
            // Acme is linked to the vendor County Clerk, Maria Garcia to the customer Maria Lopez.
            Link("aa000000-0000-4000-8000-000000000003", "20-1600000000", QBLinkType.QBVendor);
            Link("aa000000-0000-4000-8000-000000000001", "30-1600000000", QBLinkType.QBCustomer);
            Link("aa000000-0000-4000-8000-000000000002", "32-1600000000", QBLinkType.QBCustomer);
            Link("aa000000-0000-4000-8000-000000000006", "21-1600000000", QBLinkType.QBVendor);
            // One minute back, so FindChecks below includes the checks this test posts.
            var before = DateTime.Now.AddMinutes(-1);

            // Requests 01 and 03 are posted; afterwards only 04 and 02 remain, ascending by
            // amount.
            var checks = Checks().Where(c => c.Id.ToString().EndsWith("01") || c.Id.ToString().EndsWith("03")).ToList();
            Get<ICheckOrchestrationHelper>().PostValravikChecksToQuickBooks(checks);

            Assert.All(checks, c => Assert.True(c.IsPosted));
            Assert.Equal("04,02", Ids(Checks(new CheckFilter { SortBy = "Amount", SortOrder = SortOrder.Asc })));
            var posted = Get<ICheckRepository>().FindChecks("", before);
            // The Acme check is posted under the linked vendor County Clerk. Its memo joins the
            // request memo, case number and party with " / ". Its expense line's customer is the
            // party's linked customer with the case job, Maria Lopez:1001.
            var acme = posted.Single(c => c.PayeeEntityRef.FullName == "County Clerk" && c.Amount == 125.5);
            Assert.Equal("Medical records request / 1001 / Maria Garcia", acme.Memo);
            Assert.Equal("Maria Lopez:1001", acme.ExpenseLines.Single().CustomerRef.FullName);
            // One value payment link is stored for each of the two posted requests.
            Assert.Equal(2, Fixture.Server.Records("valuePaymentExtLinks").Count);
        }
    }
}
