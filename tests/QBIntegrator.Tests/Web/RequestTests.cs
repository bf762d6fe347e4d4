using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Tests.Program;
using Xunit;

namespace QBIntegrator.Tests.Web
{
    /// <summary>
    /// Check and deposit requests as the pending-transaction window lists, books and removes them.
    /// </summary>
    [Collection("Program")]
    public class RequestTests
    {
        private static readonly Guid Case1001 = Guid.Parse("ca000000-0000-4000-8000-000000001001");
        private readonly ProgramFixture _fixture;

        public RequestTests(ProgramFixture fixture)
        {
            _fixture = fixture;
            Web.SignIn(fixture);
        }

        private string Stored(string collection, string id, string field) =>
            (string)_fixture.Server.Records(collection).Single(r => (string)r["Id"] == id)[field];

        [Fact]
        public void CheckRequestsAreFilteredSortedAndContinued()
        {
            var checks = _fixture.Get<ICheckHelper>();
            var filter = new CheckFilter { Payee = "Clerk", SortBy = "amount", SortOrder = SortOrder.Desc };

            var page = checks.GetCheckRequests(filter);
            Assert.Equal(new[] { 350m, 75m }, page.Results.Select(r => r.Amount));
            Assert.Equal("County Clerk of Court", page.Results[0].Payee.FullName);
            Assert.Null(page.ContinuationToken);

            Assert.Equal(75m, checks.GetCheckRequests(filter, "1").Results.Single().Amount);
            Assert.Single(checks.GetCheckRequests(new CheckFilter { CaseId = Case1001, Memo = "medical" }).Results);
        }

        [Fact]
        public void CheckRequestAccountsChangeAndARequestIsDeleted()
        {
            var checks = _fixture.Get<ICheckHelper>();
            checks.UpdateCheckRequests(new List<string> { "cc000000-0000-4000-8000-000000000001" }, "Trust Account", "Medical Records");
            Assert.Equal("Trust Account", Stored("checkRequests", "cc000000-0000-4000-8000-000000000001", "CreditAccount"));
            Assert.Equal("Medical Records", Stored("checkRequests", "cc000000-0000-4000-8000-000000000001", "DebitAccount"));

            var id = Guid.Parse("cc000000-0000-4000-8000-000000000003");
            checks.DeleteCheckRequest(new List<Guid> { id });
            Assert.DoesNotContain(checks.GetCheckRequests(new CheckFilter()).Results, r => r.Id == id);
            Assert.Contains("NotFound", Assert.Throws<WebException>(() => checks.DeleteCheckRequest(new List<Guid> { id })).Message);
        }

        [Fact]
        public void DepositRequestsAreListedBookedAndLeaveTheQueue()
        {
            var deposits = _fixture.Get<IDepositstHelper>();
            var found = deposits.GetDepositRequests(new DepositFilter { Payor = "Prairie" }).Results.Single();
            Assert.Equal(25000m, found.Amount);

            deposits.UpdateDepositRequests(new List<string> { found.Id.ToString() }, "Client Trust Liability", "Trust Account");
            Assert.Equal("Client Trust Liability", Stored("depositRequests", found.Id.ToString(), "CreditAccount"));

            deposits.UpdateDepositRequestStatusAndDeleteFromQueue(new List<string> { found.Id.ToString() });
            Assert.Empty(deposits.GetDepositRequests(new DepositFilter { Payor = "Prairie" }).Results);
        }
    }
}
