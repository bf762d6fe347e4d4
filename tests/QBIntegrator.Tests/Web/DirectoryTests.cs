/*
 * Tests the directory web helpers against the test server: exporting a chart of accounts,
 * previewing cases by number, reading firm preferences, searching names, and adding, finding and
 * updating name links. xUnit builds a new instance for each test, so Web.SignIn runs before every
 * test and reloads the server's seeded data, and records written by one test do not carry into the
 * next. Helpers are resolved from the fixture's kernel. Results are checked through the helpers'
 * return values and also by reading the server's stored JSON records directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Valravik.Accounts;
using QBIntegrator.Tests.Program;
using SelteTia.Needles;
using Xunit;

namespace QBIntegrator.Tests.Web
{
    /// <summary>
    /// Chart of accounts, case preview, firm preferences and name links.
    /// </summary>
    [Collection("Program")]
    public class DirectoryTests
    {
        /// <summary>
        /// Id of a seeded name that the link test attaches a QuickBooks vendor link to.
        /// </summary>
        private const string CountyClerk = "aa000000-0000-4000-8000-000000000004";
        private readonly ProgramFixture _fixture;

        public DirectoryTests(ProgramFixture fixture)
        {
            _fixture = fixture;
            Web.SignIn(fixture);
        }

        [Fact]
        public void ChartOfAccountsIsExported()
        {
            var account = new MdlAccount { CompanyId = Web.Company, AccountCodes = new List<MdlAccountCode> { new MdlAccountCode { Code = "Trust Account", Type = "Bank" } } };
            _fixture.Get<IAccountHelper>().ExportAccounts(new MdlExportAccountRq { Accounts = { account } });

            // Single requires exactly one stored accounts record for the company, so this check
            // fails if the export is stored twice or not at all.
            var stored = _fixture.Server.Records("accounts").Single(a => (string)a["CompanyId"] == Web.Company);
            Assert.Equal("Trust Account", (string)stored["AccountCodes"][0]["Code"]);
        }

        [Fact]
        public void CasesArePreviewedWithTheirParty()
        {
            // The list has one seeded case number and the number 9999; Single asserts that only
            // one preview comes back, so 9999 yields no entry rather than an empty one.
            var cases = _fixture.Get<IDirectoryHelper>().GetCaseDetailsByCaseNumbers(new List<string> { "1001", "9999" });

            var found = cases.Single();
            Assert.Equal(1001, found.Case.CaseNumber);
            Assert.Equal("Maria Garcia", found.Party.FullName);
        }

        [Fact]
        public void FirmPreferencesAreReadAndAMissingOneGivesDefaults()
        {
            var preferences = _fixture.Get<IFirmPreferencesHelper>();

            // 0.1 is the seeded time increment. Per the test name, the time preferences have no
            // stored record, and the helper is still expected to return a non-null object whose
            // ActivateTimeTab is false.
            Assert.Equal(0.1m, preferences.GetFirmPreferences().TimeIncrement);
            var time = preferences.GetFirmPreferencesTime();
            Assert.NotNull(time);
            Assert.False(time.ActivateTimeTab);
        }

        [Fact]
        public void NamesAreSearchedByNameAndByCase()
        {
            var names = _fixture.Get<INameHelper>();

            // With no company, the seeded Carter name shows Link "Link". The same search scoped to
            // Web.Company finds nothing. A "case" search for "Workers Comp" finds two names.
            var carter = names.SearchNames(null, "name", "Carter", null).Results.Single();
            Assert.Equal("John P Carter", carter.FullName);
            Assert.Equal("Link", carter.Link);
            Assert.Empty(names.SearchNames(Web.Company, "name", "Carter", null).Results);
            Assert.Equal(2, names.SearchNames(null, "case", "Workers Comp", null).Results.Count);
        }

        [Fact]
        public void NameLinksAreAddedFoundAndUpdated()
        {
            var names = _fixture.Get<INameHelper>();
            // SyncOption and EditSequenceKey are stored with the link; the key is changed further
            // down to show that an update reaches the stored record.
            var link = new MdlNameExternalLink { LinkType = QBLinkType.QBVendor, NameId = CountyClerk, ExternalObjectId = "20-1600000000", ExtProgramId = Web.Company, SyncOption = 1, EditSequenceKey = "1600000010" };
            names.AddNameLink(new MdlPostNewNameLink { nameExternalLinks = new List<MdlNameExternalLink> { link } });

            // The link is looked up by name id, link type and company, and the ExternalObjectId
            // that was posted comes back as ExtLinkId.
            var found = names.GetNameExtLink(Guid.Parse(CountyClerk), QBLinkType.QBVendor, Web.Company).Results.Single();
            Assert.Equal("20-1600000000", found.ExtLinkId);
            Assert.Contains(names.GetLinkedNamesByQBCompany(Web.Company).Results, l => l.Id == found.Id);
            // Once the name is linked, a search scoped to the company shows "View Link" and type
            // "Provider", while the unscoped Carter search above shows "Link".
            var grid = names.SearchNames(Web.Company, "name", "County Clerk", null).Results.Single();
            Assert.Equal("View Link", grid.Link);
            Assert.Equal("Provider", grid.Type);

            // The update is matched by Id, so the posted object takes the Id the server assigned,
            // and only EditSequenceKey is changed.
            link.Id = found.Id.ToString();
            link.EditSequenceKey = "1600000099";
            names.UpdateNameLink(new MdlPostUpdateNameLink { ItemsToAddUpdate = new List<MdlNameExternalLink> { link } });
            JObject stored = _fixture.Server.Records("nameLinks").Single(l => (string)l["Id"] == link.Id);
            Assert.Equal("1600000099", (string)stored["EditSequenceKey"]);
        }
    }
}
