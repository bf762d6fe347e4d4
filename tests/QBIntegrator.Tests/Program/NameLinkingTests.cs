/*
 * Drives the name-linking window through its private handlers, not through clicks on screen.
 * SearchAndOpen puts a search term in the box and runs the search. It hands the dialog's step to
 * Answer, clicks a column of the single result row, and returns that row's bound view model. Each
 * test then checks the row's columns after the dialog, and the link record the server saved. It
 * reads the link back through the name helper or the customer repository to show it took effect.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Interop.QBFC15;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Models.Valravik.Names;
using QBIntegrator.Tests.Window;
using SelteTia.Needles;
using SelteTia.UserInterface;
using Xunit;

namespace QBIntegrator.Tests.Program
{
    /// <summary>
    /// The name-linking window the toolbar's Link button opens: names are searched, and a row's
    /// Link or Add opens the dialog that links the name to QuickBooks or creates it there.
    /// </summary>
    [Collection("Program")]
    public class NameLinkingTests : WindowTestBase
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so the company file is reset before each one.
        /// </summary>
        public NameLinkingTests(ProgramFixture fixture) : base(fixture) => QBCompanyFile.Reset();

        /// <summary>Searches, opens the column's dialog for the first row (the step answers it) and returns the row as searched again.</summary>
        static NameLinkGridVm SearchAndOpen(FrmNameLinking linking, string search, string column, Action<Form> step)
        {
            ProgramFixture.Find<TextBox>(linking, "txtSearch").Text = search;
            Call(linking, "btnSearch_Click", null, EventArgs.Empty);
            var grid = ProgramFixture.Find<DataGridView>(linking, "grdNames");
            // The search term must match exactly one name, so that row 0 is the one the click
            // opens.
            Assert.Equal(1, grid.Rows.Count);
            // The step is handed over before the click, because the click is what opens the
            // dialog.
            Answer(step);
            Call(linking, "grdNames_CellContentClick", grid, new DataGridViewCellEventArgs(grid.Columns[column].Index, 0));
            // Read after the dialog is done, so the row shows what linking or creating changed.
            return (NameLinkGridVm)grid.Rows[0].DataBoundItem;
        }

        [Fact]
        public void NameIsLinkedToAnExistingVendor()
        {
            using (var linking = Get<FrmNameLinking>())
            {
                linking.Show();
                var row = SearchAndOpen(linking, "Acme", "colLink", f =>
                {
                    // Acme is no party, so the dialog offers vendors.
                    ProgramFixture.Find<TextBox>(f, "txtQBName").Text = "County Clerk";
                    Call(f, "btnFind_Click", null, EventArgs.Empty);
                    ProgramFixture.Find<ListBox>(f, "lstQBRecords").SelectedIndex = 0;
                    Call(f, "btnLink_Click", null, EventArgs.Empty);
                });

                // Once linked, the row offers View Link, shows the name as a Provider and no
                // longer offers Add.
                Assert.Equal(("View Link", "Provider", ""), (row.Link, row.Type, row.AddLink));
            }
            var link = Fixture.Server.Records("nameLinks").Last();
            // The newest saved link ties the Acme name to the vendor record chosen in the dialog,
            // for this company.
            Assert.Equal(("aa000000-0000-4000-8000-000000000003", "20-1600000000", 2, Company),
                ((string)link["NameId"], (string)link["ExternalObjectId"], (int)link["LinkType"], (string)link["ExtProgramId"]));
            // The same link is found again through the helper when asked for a vendor link in this
            // company.
            var found = Get<INameHelper>().GetNameExtLink(new Guid("aa000000-0000-4000-8000-000000000003"), QBLinkType.QBVendor, Company).Results.Single();
            Assert.Equal("20-1600000000", found.ExtLinkId);
        }

        [Fact]
        public void PartyIsCreatedAsCustomerWithAJobForItsCaseAndLinked()
        {
            using (var linking = Get<FrmNameLinking>())
            {
                linking.Show();
                // Carter's row uses the Add column, and the dialog is answered with Create, not
                // with a search.
                var row = SearchAndOpen(linking, "Carter", "colAddLink", f => Call(f, "btnCreate_Click", null, EventArgs.Empty));
                Assert.Equal(("View Link", "Party"), (row.Link, row.Type));
            }
            var link = Fixture.Server.Records("nameLinks").Last();
            Assert.Equal(("aa000000-0000-4000-8000-000000000002", 1, Company), ((string)link["NameId"], (int)link["LinkType"], (string)link["ExtProgramId"]));
            var customers = Get<ICustomerRepository>();
            // The link's external id is the new customer's list id, so the lookup by list id finds
            // it.
            var customer = customers.GetCustomerByListId((string)link["ExternalObjectId"]).Single();
            Assert.Contains("Carter", customer.FullName);
            // The case's job is a child customer whose full name is the customer's full name, a
            // colon and 1002.
            Assert.Single(customers.GetCustomerByName(customer.FullName + ":1002"));
        }
    }
}
