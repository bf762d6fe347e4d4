/*
 * Tests a deposit request through the web helper: the test finds the seeded deposit whose payor
 * matches "Prairie" and sets its accounts. It then marks the deposit booked, which takes it out of
 * the queue.
 */
using System.Collections.Generic;
using System.Linq;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Tests.Program;
using Xunit;

namespace QBIntegrator.Tests.Web
{
    /// <summary>
    /// Deposit requests as the pending-transaction window lists, books and removes them.
    /// </summary>
    [Collection("Program")]
    public class RequestTests
    {
        private readonly ProgramFixture _fixture;

        public RequestTests(ProgramFixture fixture)
        {
            _fixture = fixture;
            Web.SignIn(fixture);
        }

        /// <summary>
        /// Returns one field, as a string, of the record with the given Id in a server collection;
        /// Single throws unless that Id occurs once.
        /// </summary>
        private string Stored(string collection, string id, string field) =>
            (string)_fixture.Server.Records(collection).Single(r => (string)r["Id"] == id)[field];

        [Fact]
        public void DepositRequestsAreListedBookedAndLeaveTheQueue()
        {
            var deposits = _fixture.Get<IDepositstHelper>();
            var found = deposits.GetDepositRequests(new DepositFilter { Payor = "Prairie" }).Results.Single();
            Assert.Equal(25000m, found.Amount);

            // The first account name is expected to be stored as the request's CreditAccount.
            deposits.UpdateDepositRequests(new List<string> { found.Id.ToString() }, "Client Trust Liability", "Trust Account");
            Assert.Equal("Client Trust Liability", Stored("depositRequests", found.Id.ToString(), "CreditAccount"));

            deposits.UpdateDepositRequestStatusAndDeleteFromQueue(new List<string> { found.Id.ToString() });
            // After the status update, the same payor filter finds nothing, so the request no
            // longer lists.
            Assert.Empty(deposits.GetDepositRequests(new DepositFilter { Payor = "Prairie" }).Results);
        }
    }
}
