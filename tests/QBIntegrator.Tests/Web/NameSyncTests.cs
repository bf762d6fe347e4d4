/*
 * Tests the name sync from QuickBooks to the web service. Each test opens a QuickBooks session,
 * adds a vendor or customer, links it to a seeded name, and then modifies it. It then runs the
 * vendor or customer query from one minute before the test and checks the renamed name on the
 * server. Raw qbXML requests go through QBConnection.ProcessRequest inside the session opened by
 * StartQBSession. The session is closed in a finally block, so a failed assertion still ends it.
 * Unique suffixes make each added list name and each changed value differ from those of any
 * earlier run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using QBIntegrator.ClientHelpers.QuickBooks;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Tests.Program;
using SelteTia.Needles;
using SelteTia.QuickBooks;
using Xunit;

namespace QBIntegrator.Tests.Web
{
    /// <summary>
    /// The name sync: a linked vendor or customer changed in QuickBooks renames its name on the web service.
    /// </summary>
    [Collection("Program")]
    public class NameSyncTests
    {
        private const string CoastalImaging = "aa000000-0000-4000-8000-000000000006";
        private const string JohnCarter = "aa000000-0000-4000-8000-000000000002";
        private readonly ProgramFixture _fixture;
        /// <summary>
        /// Set when the instance is built, one minute back, in the sortable yyyy-MM-ddTHH:mm:ss
        /// form, and passed as the starting time to VendorQuery and CustomerQuery.
        /// </summary>
        private readonly string _lastRun = DateTime.Now.AddMinutes(-1).ToString("s");

        public NameSyncTests(ProgramFixture fixture)
        {
            _fixture = fixture;
            Web.SignIn(fixture);
        }

        /// <summary>
        /// Appends the first 8 hex digits of a new Guid, so Unique("Imaging") is "Imaging" plus 8
        /// characters, 15 in all.
        /// </summary>
        private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Writes a link for Web.Company with LinkedEntityId equal to NameId and SyncOption 1,
        /// tying the QuickBooks ListID to the seeded name.
        /// </summary>
        private void Link(string nameId, string listId, QBLinkType type) =>
            _fixture.Get<INameHelper>().AddNameLink(new MdlPostNewNameLink { nameExternalLinks = new List<MdlNameExternalLink>
            {
                new MdlNameExternalLink { NameId = nameId, LinkedEntityId = nameId, ExternalObjectId = listId, LinkType = type, ExtProgramId = Web.Company, SyncOption = 1 }
            } });

        /// <summary>
        /// Reads a name's stored JSON record; Single throws unless the id occurs exactly once.
        /// </summary>
        private JObject Name(string id) => _fixture.Server.Records("names").Single(n => (string)n["Id"] == id);

        /// <summary>Runs one request on the QuickBooks stand-in company and answers its Ret record.</summary>
        private static XElement Qb(string request)
        {
            // Wraps the request in a qbXML 13.0 envelope with onError stopOnError. It then returns
            // the first element whose local name ends in "Ret", such as VendorRet; First throws if
            // the answer has none.
            var xml = QBConnection.ProcessRequest("<?xml version=\"1.0\"?><?qbxml version=\"13.0\"?><QBXML><QBXMLMsgsRq onError=\"stopOnError\">" + request + "</QBXMLMsgsRq></QBXML>");
            return XDocument.Parse(xml).Descendants().First(e => e.Name.LocalName.EndsWith("Ret"));
        }

        /// <summary>
        /// Builds a Mod request for the given list type from the record's ListID and EditSequence.
        /// QuickBooks rejects a Mod whose EditSequence is stale, so ret must be the latest answer
        /// for that record.
        /// </summary>
        private static string Mod(string type, XElement ret, string fields) =>
            $"<{type}ModRq><{type}Mod><ListID>{ret.Element("ListID").Value}</ListID><EditSequence>{ret.Element("EditSequence").Value}</EditSequence>{fields}</{type}Mod></{type}ModRq>";

        [Fact]
        public void ChangedVendorRenamesItsLinkedName()
        {
            QBConnection.StartQBSession("");
            try
            {
                var vendor = Qb($"<VendorAddRq><VendorAdd><Name>{Unique("Imaging")}</Name><CompanyName>Coastal Imaging</CompanyName></VendorAdd></VendorAddRq>");
                Link(CoastalImaging, vendor.Element("ListID").Value, QBLinkType.QBVendor);
                var company = Unique("Coastal Imaging ");
                Qb(Mod("Vendor", vendor, $"<CompanyName>{company}</CompanyName><Phone>(815) 555-0199</Phone>"));

                // The vendor query from _lastRun is expected to return 1 for the one changed,
                // linked vendor. The linked name is then read back from the server.
                Assert.Equal(1, new QBVendors().VendorQuery(_lastRun));

                Assert.Equal(company, (string)Name(CoastalImaging)["LastName"]);
                // The phone was sent as (815) 555-0199 and is expected to be stored as digits
                // only, 8155550199.
                Assert.Equal("8155550199", (string)Name(CoastalImaging)["FirstPhone"]);
            }
            finally { QBConnection.EndQBSession(); }
        }

        [Fact]
        public void ChangedCustomerRenamesItsLinkedPerson()
        {
            QBConnection.StartQBSession("");
            try
            {
                var customer = Qb($"<CustomerAddRq><CustomerAdd><Name>{Unique("Carter")}</Name><FirstName>John</FirstName><LastName>Carter</LastName></CustomerAdd></CustomerAddRq>");
                Link(JohnCarter, customer.Element("ListID").Value, QBLinkType.QBCustomer);
                var lastName = Unique("Carter-");
                Qb(Mod("Customer", customer, $"<LastName>{lastName}</LastName><BillAddress><Addr1>John Carter</Addr1><Addr2>5 Lake Drive</Addr2><City>Peoria</City><PostalCode>61603</PostalCode></BillAddress>"));

                // Same flow for a customer: the query is expected to return 1, and the person's
                // name and address fields are checked.
                Assert.Equal(1, new QBCustomers().CustomerQuery(_lastRun));

                var name = Name(JohnCarter);
                Assert.Equal(lastName, (string)name["LastName"]);
                Assert.Equal("John", (string)name["FirstName"]);
                // The bill address puts the person's name in Addr1 and the street in Addr2, and
                // Addr2 is expected to land in Address1 and PostalCode in ZipCode. FirstName was
                // not modified and stays John.
                Assert.Equal("5 Lake Drive", (string)name["Address1"]);
                Assert.Equal("61603", (string)name["ZipCode"]);
            }
            finally { QBConnection.EndQBSession(); }
        }
    }
}
