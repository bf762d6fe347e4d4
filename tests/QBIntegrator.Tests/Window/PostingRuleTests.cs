using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Interop.QBFC15;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Tests.Program;
using SelteTia;
using SelteTia.Models.Quickbooks;
using SelteTia.Needles;
using SelteTia.UserInterface;
using Xunit;

namespace QBIntegrator.Tests.Window
{
    /// <summary>
    /// What posting checks rests on: payees and parties made sure of in QuickBooks, the check lines
    /// tied back to their requests, and what a QuickBooks error leaves.
    /// </summary>
    [Collection("Program")]
    public class PostingRuleTests : WindowTestBase
    {
        public PostingRuleTests(ProgramFixture fixture) : base(fixture) => QBCompanyFile.Reset();

        List<QBCheck> ChecksPostedSince(DateTime time) => Get<ICheckRepository>().FindChecks("", time);

        [Fact]
        public void UnlinkedPayeeFoundByNameIsLinkedAndUnknownPartyIsCreatedWithItsJob()
        {
            Get<IVendorRepository>().AddVendor(new QBVendor { FullName = "Acme Medical Records LLC", IsActive = true });
            var before = DateTime.Now.AddMinutes(-1);
            var checks = Checks().Where(c => c.Id.ToString().EndsWith("01") || c.Id.ToString().EndsWith("03")).ToList();

            // Acme's name is found in QuickBooks and linked; John P Carter is nowhere and is added.
            Answer(Click("Link to existing"), Click("Add New"));
            Get<ICheckOrchestrationHelper>().PostValravikChecksToQuickBooks(checks);

            Assert.All(checks, c => Assert.True(c.IsPosted));
            var posted = ChecksPostedSince(before);
            // Maria Garcia by her link, her case's job found; Coastal Imaging by its link.
            Assert.Equal("Garcia, Maria:1001", posted.Single(c => c.PayeeEntityRef.FullName == "Acme Medical Records LLC").ExpenseLines.Single().CustomerRef.FullName);
            Assert.Equal("John P Carter:1002", posted.Single(c => c.PayeeEntityRef.FullName == "Coastal Imaging").ExpenseLines.Single().CustomerRef.FullName);
            var links = Fixture.Server.Records("nameLinks").Skip(2).Select(l => ((string)l["NameId"], (int)l["LinkType"])).ToList();
            Assert.Equal(new[] { ("aa000000-0000-4000-8000-000000000003", 2), ("aa000000-0000-4000-8000-000000000002", 1) }, links);
        }

        [Fact]
        public void EachLineOfACheckPerPayeeAndAccountLinksBackToItsOwnRequest()
        {
            // The clerk's requests: 02 and a copy of it from the operating account, 04 from the trust account.
            ServeCopies("checkRequests", 1, 1);
            Link("aa000000-0000-4000-8000-000000000004", "20-1600000000", QBLinkType.QBVendor);
            // Saved, as the confirm dialog saves it: the helper's settings are read from the file.
            Common.Settings.QBTransactionCombinePayee = true;
            AppSettings.SaveSettings();
            var before = DateTime.Now.AddMinutes(-1);
            var checks = Checks().Where(c => c.Payee.ValravikIdentity.Id == new Guid("aa000000-0000-4000-8000-000000000004")).ToList();
            checks.ForEach(c => c.DebitAccount.FullName = "Case Costs:Filing Fees");

            Get<ICheckOrchestrationHelper>().PostValravikChecksToQuickBooks(checks);

            var posted = ChecksPostedSince(before);
            Assert.Equal(new[] { ("Operating Account", 700d), ("Trust Account", 75d) }, posted.Select(c => (c.AccountRef.FullName, c.Amount)).OrderBy(c => c.Item1));
            var links = Fixture.Server.Records("valuePaymentExtLinks");
            foreach (var check in checks)
            {
                var link = links.Single(l => (string)l["ValuePaymentId"] == check.ValuePaymentId.ToString());
                var paidBy = posted.Single(c => c.TransactionId == (string)link["ExtLinkId"]);
                Assert.Equal(check.CreditAccount.FullName, paidBy.AccountRef.FullName);
                Assert.Equal(check.Amount, paidBy.ExpenseLines.Single(l => l.TransactionLineId == (string)link["TxnLineId"]).Value);
            }
        }

        [Fact]
        public void QuickBooksErrorOnOneCheckKeepsThoseAlreadyPostedAndLeavesTheRestListed()
        {
            // The clerk is linked to a vendor made inactive in QuickBooks, which refuses its check.
            Link("aa000000-0000-4000-8000-000000000003", "20-1600000000", QBLinkType.QBVendor);
            Link("aa000000-0000-4000-8000-000000000004", "22-1600000000", QBLinkType.QBVendor);
            Link("aa000000-0000-4000-8000-000000000002", "35-1600000000", QBLinkType.QBCustomer);
            var before = DateTime.Now.AddMinutes(-1);

            using (var window = Get<FrmPendingTransaction>())
            {
                var list = ShowLoaded(window);
                // Posted in the order requested: the Acme check, then the clerk's, then Coastal's.
                list.Where(c => !c.Id.ToString().EndsWith("04")).ToList().ForEach(c => c.IsSelected = true);

                var captions = new List<string>();
                // Every selected request is posted to the filing fees account.
                Answer(f =>
                    {
                        ProgramFixture.Find<CheckBox>(f, "chkOverrideAccount").Checked = true;
                        ((FrmQBPostConfirm)f).DebitAccount = "Case Costs:Filing Fees";
                        Call(f, "btnYes_Click", null, EventArgs.Empty);
                    },
                    f => { captions.Add(f.Text); Click("OK")(f); },
                    f => { captions.Add(f.Text); Click("OK")(f); });
                Call(window, "tsBtnPost_Click", null, EventArgs.Empty);
                Pump(() => captions.Count, n => n == 2);

                Assert.Equal(new[] { "Error", Common.ApplicationName }, captions);
                Assert.Equal(new[] { "Complaint filing fee", "MRI report", "Certified copies" }, list.Select(c => c.Memo));
                Assert.Equal("County Clerk", ChecksPostedSince(before).Single().PayeeEntityRef.FullName);
                Assert.Single(Fixture.Server.Records("valuePaymentExtLinks"));
                Assert.Equal(3, Checks().Count);
            }
        }
    }
}
