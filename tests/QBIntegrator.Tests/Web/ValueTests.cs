/*
 * Tests the value-side web helpers: reading and patching a value payment, paging times and values,
 * creating a value item with a payment and linking both to QuickBooks ids, and filling the
 * application cache. Records are written through the helpers and then checked in the server's
 * stored JSON. The seeded case, paid-by and paid-to ids are held as constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Valravik.TimesAndValues;
using QBIntegrator.Orchestration.Interfaces;
using QBIntegrator.Tests.Program;
using SelteTia;
using Xunit;

namespace QBIntegrator.Tests.Web
{
    /// <summary>
    /// Value items, their payments and links to QuickBooks, and the lists the program caches.
    /// </summary>
    [Collection("Program")]
    public class ValueTests
    {
        /// <summary>
        /// Seeded ids for case 1001 and for a paid-by entry and a paid-to entry; the two entries
        /// are also expected in the cache's directories.
        /// </summary>
        private static readonly Guid Case1001 = Guid.Parse("ca000000-0000-4000-8000-000000001001");
        private static readonly Guid PaidByUs = Guid.Parse("b9000000-0000-4000-8000-000000000002");
        private static readonly Guid PaidToProvider = Guid.Parse("b7000000-0000-4000-8000-000000000002");
        private readonly ProgramFixture _fixture;

        public ValueTests(ProgramFixture fixture)
        {
            _fixture = fixture;
            Web.SignIn(fixture);
        }

        [Fact]
        public void ValuePaymentIsReadAndPatched()
        {
            // The check request for case 1001 with memo "filing fee" carries the id of its value
            // payment, which the payment helper then reads.
            var request = _fixture.Get<ICheckHelper>().GetCheckRequests(new CheckFilter { CaseId = Case1001, Memo = "filing fee" }).Results.Single();
            var payments = _fixture.Get<IValuePaymentHelper>();

            var payment = payments.GetValuePaymentsByIds(new List<Guid> { request.ValuePaymentId.Value }).Single();
            Assert.Equal(350m, payment.Amount);
            Assert.Equal(PaidByUs, payment.PaidBy.Id);

            // Only Amount and Reference change. The stored record is checked to still hold PaidBy,
            // so the update must keep fields it did not change.
            payment.Amount = 360m;
            payment.Reference = "1004";
            payments.UpdateValuePayment(payment);

            var stored = _fixture.Server.Records("payments").Single(p => (Guid)p["Id"] == payment.Id);
            Assert.Equal(360m, (decimal)stored["Amount"]);
            Assert.Equal("1004", (string)stored["Reference"]);
            Assert.Equal(PaidByUs, (Guid)stored["PaidBy"]["Id"]);
        }

        [Fact]
        public void TimesAndValuesArePaged()
        {
            // With PageSize 1 and three rows for the case, there are three pages: page 0 holds one
            // row, and page 3 is past the end and is empty.
            Common.Settings.PageSize = 1;
            var filter = new TimesAndValuesFilter { CaseId = Case1001 };

            var rows = _fixture.Get<ITimesAndValuesHelper>().GetTimesAndValues(0, out var totalPages, filter);

            Assert.Single(rows);
            Assert.Equal(3, totalPages);
            Assert.Empty(_fixture.Get<ITimesAndValuesHelper>().GetTimesAndValues(3, out _, filter));
        }

        [Fact]
        public void ValueItemGetsAPaymentAndBothAreLinked()
        {
            var values = _fixture.Get<ITimesAndValuesHelper>();
            var item = values.CreateNewValueItem(new TimeAndValueCreateVM
            {
                ValueCodeId = Guid.Parse("bc000000-0000-4000-8000-000000000001"),
                CaseId = Guid.Parse("ca000000-0000-4000-8000-000000001002"),
                ProviderId = Guid.Parse("aa000000-0000-4000-8000-000000000004"),
                TotalAmount = 60m,
                Memo = "Certified copies"
            });
            // ValueId is nullable and is expected to be filled by the server on create.
            var valueId = item.ValueId.Value;
            Assert.Equal(60m, item.TotalAmount);

            values.CreateNewValuePayment(valueId, new PaymentPatchRequest { Amount = 60m, PaidBy = PaidByUs, PaidTo = PaidToProvider, CreditDebit = CreditDebit.Debit });
            // The new payment's id is read from the server by its ValueId, not from the create
            // call.
            var paymentId = (Guid)_fixture.Server.Records("payments").Single(p => (Guid)p["ValueId"] == valueId)["Id"];

            // Fresh txn and line ids make the lookups by id below match only the links made here.
            var txnId = "TX-" + Guid.NewGuid().ToString("N");
            values.AddNewValueLink(new ValueItemExtLinkVM { ValueItemId = valueId, ExtLinkId = txnId, ExternalProgramId = Web.Company });
            Assert.Equal(valueId, values.GetLinkedValueLinks(new List<string> { txnId }, null).Results.Single().ValueItemId);

            var lineId = "TL-" + Guid.NewGuid().ToString("N");
            // The payment link is found by its TxnLineId through both the times-and-values helper
            // and the value payment helper.
            values.AddNewValuePaymentLink(new ValuePaymentExtLinkVM { ValuePaymentId = paymentId, ValueItemId = valueId, ExtLinkId = txnId, TxnLineId = lineId, CompanyId = Web.Company });
            Assert.Equal(paymentId, values.GetLinkedValuePaymentLinks(new List<string> { lineId }).Results.Single().ValuePaymentId);
            Assert.Equal(paymentId, _fixture.Get<IValuePaymentHelper>().GetValuePaymentExtLinks(new List<string> { lineId }).Single().ValuePaymentId);
        }

        [Fact]
        public void ApplicationCacheIsFilled()
        {
            var cache = _fixture.Get<IApplicationCache>();

            // Refresh fills the cached lists from the server: 3 staff members and the seeded value
            // code, paid-by entry and paid-to entry.
            cache.Refresh();

            Assert.Contains(cache.ValueCodes, v => v.Title == "Filing Fee");
            Assert.Equal(3, cache.StaffDirectory.Count);
            Assert.Contains(cache.PaidByDirectory, d => d.Id == PaidByUs);
            Assert.Contains(cache.PaidToDirectory, d => d.Id == PaidToProvider);
        }
    }
}
