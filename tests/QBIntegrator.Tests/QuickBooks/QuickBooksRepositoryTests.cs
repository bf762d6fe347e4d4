/*
 * Builds the QuickBooks repositories by hand over one static connection and session manager, and
 * runs add, find, update, paging and error cases against the company. Every record a test makes is
 * named by Unique, because the company is shared by the whole process. Fixed records in that
 * company, such as the bills and the deleted check, are checked by their known ids. xUnit builds a
 * new instance for each test. The constructor clears the connection's static Connected flag so the
 * test opens its own session, and Dispose ends it. The assembly's settings run test classes one at
 * a time, so this flag and the session are never used by two tests at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Interop.QBFC15;
using QBIntegrator.ClientHelpers.QuickBooks;
using QBIntegrator.ClientHelpers.QuickBooks.Connection;
using QBIntegrator.Configuration;
using QBIntegrator.Exceptions;
using QBIntegrator.Models.Quickbooks;
using SelteTia.Configuration;
using SelteTia.Models.Quickbooks;
using Xunit;

namespace QBIntegrator.Tests.QuickBooks
{
    /// <summary>
    /// The repositories joined as NinjectBindings joins them, over the QuickBooks stand-in. The
    /// stand-in company is shared by the process, so each test makes its own uniquely named records.
    /// </summary>
    public class QuickBooksRepositoryTests : IDisposable
    {
        /// <summary>
        /// Static, so the logger, configuration and connection are built once and used by every
        /// test in the class.
        /// </summary>
        static readonly TestLogger Log = new TestLogger();
        static readonly AppConfiguration Config = new AppConfiguration(null, new JsonFileSettings());
        /// <summary>
        /// The connection wraps a session manager built on the QBFC session class; Config fills
        /// both of the session manager's configuration parameters.
        /// </summary>
        static readonly IQuickBooksConnection Connection = new QuickBooksConnection(Log, Config, new QuickBooksSessionManager(Config, new QBSessionManagerClass(), Config));

        /// <summary>
        /// Each instance gets new repositories, but all of them go through the one static
        /// connection.
        /// </summary>
        readonly QBVendorRepository vendors = new QBVendorRepository(Connection, Log);
        readonly QBCustomerRepository customers = new QBCustomerRepository(Connection, Log);
        readonly QBAccountRepository accounts = new QBAccountRepository(Connection, Log);
        readonly QBCheckRepository checks = new QBCheckRepository(Connection, Log);
        readonly QBDepositRepository deposits = new QBDepositRepository(Connection, Log);

        // The connection's open flag is static and shared with the program's own session manager:
        // each test opens this manager's session and closes it afterwards.
        public QuickBooksRepositoryTests() => QuickBooksConnection.Connected = false;

        /// <summary>
        /// Ends the session this test opened, so the next test starts with a closed connection.
        /// </summary>
        public void Dispose() => Connection.Dispose();

        /// <summary>
        /// Adds the first 10 of the 32 hex digits of a hyphen-less Guid, so Unique("Cust") gives a
        /// 14-character name unlikely to clash.
        /// </summary>
        static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>
        /// With a parent, the new customer is made as a job under it, and the case number goes with
        /// it.
        /// </summary>
        QBCustomer NewCustomer(QBIdentifier parent = null, string caseNumber = null) =>
            customers.AddCustomer(new QBCustomer { FullName = Unique("Cust"), FirstName = "Ann", LastName = "Lee", ParentRef = parent, CaseNumber = caseNumber, BillingAddress = new QBAddress { Addr1 = "1 Main St", City = "Springfield" } });

        /// <summary>
        /// The type is a QBFC account-type name such as "atBank", passed on as text.
        /// </summary>
        QBAccount NewAccount(string type) =>
            accounts.AddAccount(new QBAccount { Name = Unique("Acct"), AccountType = type, IsActive = true });

        [Fact]
        public void Vendor_AddFindUpdate()
        {
            string name = Unique("Vend");
            // AddVendor returns a sequence, and Single asserts that it holds exactly one added
            // vendor.
            QBVendor added = vendors.AddVendor(new QBVendor { FullName = name, FirstName = "Bo", LastName = "Stone", IsActive = true, VendorAddress = new QBAddress { Addr1 = "2 Oak Rd", City = "Shelbyville" } }).Single();
            Assert.False(string.IsNullOrEmpty(added.ListID));
            Assert.Equal("Shelbyville", added.VendorAddress.City);

            QBVendor found = vendors.GetVendorByFullName(name).Single();
            Assert.Equal(added.ListID, found.ListID);

            found.FirstName = "Bob";
            QBVendor updated = vendors.UpdateVendor(found);
            Assert.Equal("Bob", updated.FirstName);
            // Each update gives a new EditSequence, and later updates must send it; the error test
            // shows a stale one is refused.
            Assert.NotEqual(found.EditSequence, updated.EditSequence);
            Assert.Equal("Bob", vendors.GetVendorByListId(added.ListID).Single().FirstName);
        }

        [Fact]
        public void Customer_AddFindUpdateAndModifiedSince()
        {
            // Set one minute early, so records made during the test count as modified after it.
            DateTime before = DateTime.Now.AddMinutes(-1);
            QBCustomer added = NewCustomer();
            Assert.Equal("Springfield", added.BillingAddress.City);
            Assert.Equal(added.ListID, customers.GetCustomerByName(added.FullName).Single().ListID);

            added.LastName = "Leeds";
            QBCustomer updated = customers.UpdateCustomer(added);
            Assert.Equal("Leeds", updated.LastName);
            Assert.Equal("Leeds", customers.GetCustomerByListIds(new List<string> { added.ListID }).Single().LastName);

            // Pages through everything modified since the start of the test.
            var seen = new List<QBCustomer>();
            // A null token asks for the first page; each page's token asks for the next, until the
            // token is empty.
            string token = null;
            do
            {
                var page = customers.GetCustomesByModifiedDate(before, token);
                seen.AddRange(page.Results);
                token = page.ContinuationToken;
            } while (!string.IsNullOrEmpty(token));
            Assert.Contains(seen, c => c.ListID == added.ListID);
        }

        [Fact]
        public void CustomerJob_AddUnderParentCarriesCaseNumber()
        {
            QBCustomer parent = NewCustomer();
            // The parent is named by full name only, and the job carries case number 1042.
            QBCustomer job = NewCustomer(new QBIdentifier { FullName = parent.FullName }, "1042");

            QBCustomer found = customers.GetCustomerByListId(job.ListID).Single();
            Assert.Equal(parent.ListID, found.ParentRef.ListID);
            // The case number comes back as the job's title, and the job's full name sits under
            // the parent's full name.
            Assert.Equal("1042", found.JobTitle);
            Assert.StartsWith(parent.FullName + ":", found.FullName);
        }

        [Fact]
        public void Accounts_ListAndFindByNameAndType()
        {
            QBAccount bank = NewAccount("atBank");
            Assert.Contains(accounts.GetAccounts(), a => a.ListID == bank.ListID);
            Assert.Equal(bank.ListID, accounts.GetAccountByFullName(bank.FullName).ListID);
            Assert.Equal(bank.ListID, accounts.GetAccountByNameExactMatch(bank.FullName).ListID);
            Assert.Contains(accounts.GetAccountByType("atBank"), a => a.ListID == bank.ListID);
            // Name and type together match only this account; the same name with the expense type
            // matches none.
            Assert.Single(accounts.GetAccountsByNameAndType(bank.Name, "atBank"));
            Assert.Empty(accounts.GetAccountsByNameAndType(bank.Name, "atExpense"));
        }

        [Fact]
        public void Check_AddWithExpenseLinesAndFindModifiedSince()
        {
            DateTime before = DateTime.Now.AddMinutes(-1);
            QBAccount bank = NewAccount("atBank"), expense = NewAccount("atExpense");
            QBCustomer job = NewCustomer();
            QBVendor payee = vendors.AddVendor(new QBVendor { FullName = Unique("Payee"), IsActive = true }).Single();

            // Two expense lines of 12.5 and 7.5 on one job, so the check should total 20.0.
            QBCheck created = checks.CreateCheck(new QBCheck
            {
                AccountRef = new QBIdentifier { ListID = bank.ListID },
                PayeeEntityRef = new QBIdentifier { ListID = payee.ListID },
                TransactionDate = DateTime.Today,
                Memo = "Filing fee",
                ExpenseLines = new List<QBExpenseLine>
                {
                    new QBExpenseLine { AccountRef = new QBIdentifier { ListID = expense.ListID }, CustomerRef = new QBIdentifier { ListID = job.ListID }, Value = 12.5, Memo = "a" },
                    new QBExpenseLine { AccountRef = new QBIdentifier { ListID = expense.ListID }, CustomerRef = new QBIdentifier { ListID = job.ListID }, Value = 7.5, Memo = "b" },
                }
            });
            // Compared to two decimal places, since the amount is a double.
            Assert.Equal(20.0, created.Amount, 2);
            // Every line comes back with its own line id from QuickBooks.
            Assert.Equal(2, created.ExpenseLines.Count(l => !string.IsNullOrEmpty(l.TransactionLineId)));
            Assert.Equal(payee.ListID, created.PayeeEntityRef.ListID);

            // Finds the check by modified date alone; the named argument leaves the payee filter
            // at its default.
            Assert.Contains(checks.FindChecks(modifiedDate: before), c => c.TransactionId == created.TransactionId);
            // The payee is new, so this check is the only one found for it.
            QBCheck byPayee = checks.FindChecks(payee.ListID).Single();
            Assert.Equal(job.ListID, byPayee.ExpenseLines[0].CustomerRef.ListID);

            byPayee.Memo = "Filing fee (corrected)";
            Assert.Equal("Filing fee (corrected)", checks.UpdateCheck(byPayee).Memo);
        }

        [Fact]
        public void Deposit_AddAndQueryByFilterWithLines()
        {
            QBAccount bank = NewAccount("atBank"), income = NewAccount("atIncome");
            QBCustomer job = NewCustomer();

            // One deposit line is made from the line account, the customer and the amount, so the
            // result has exactly one line.
            QBDeposit created = deposits.CreateDeposit(new QBDeposit
            {
                TransactionDate = DateTime.Today,
                DepositToAccountRef = new QBIdentifier { ListID = bank.ListID, FullName = bank.FullName },
                LineAccountRef = new QBIdentifier { ListID = income.ListID, FullName = income.FullName },
                CustomerEntityRef = new QBIdentifier { ListID = job.ListID, FullName = job.FullName },
                Memo = "Settlement",
                RefNumber = "5001",
                Amount = 250.0
            });
            string lineId = created.DepositLines.Single().TxnLineID;
            Assert.False(string.IsNullOrEmpty(lineId));

            // Filters by job and by transaction date; the new job has only this deposit.
            var page = deposits.GetDepositsByFilters(customerJobs: new List<string> { job.ListID }, TxnDate: DateTime.Today);
            QBDeposit found = page.Results.Single();
            Assert.Equal(created.TransactionId, found.TransactionId);
            QBDepositLine line = found.DepositLines.Single();
            Assert.Equal(lineId, line.TxnLineID);
            Assert.Equal(job.ListID, line.CustomerRef.ListID);
            Assert.Equal(250.0, line.Amount, 2);
            // A date three days back finds nothing, so this filter does not return today's deposit
            // for a date before it.
            Assert.Empty(deposits.GetDepositsByFilters(customerJobs: new List<string> { job.ListID }, TxnDate: DateTime.Today.AddDays(-3)).Results);
        }

        [Fact]
        public void DeletedChecks_FoundInDeletedDateRange()
        {
            // A date range in the company holds one deleted check, the same id the auto-sync test
            // links to a payment.
            var repository = new QBTransactionRepository(Connection, Log);
            QBDeletedTxn deleted = repository.GetQBDeletedTxns(new DateTime(2024, 3, 1), new DateTime(2024, 3, 5)).Single();
            Assert.Equal("64-1600000000", deleted.TxnId);
            Assert.Equal(ENTxnDelType.tdtCheck, deleted.TxnType);
            // Starting the search at the range's end finds no deletions.
            Assert.Empty(repository.GetQBDeletedTxns(new DateTime(2024, 3, 5)));
        }

        [Fact]
        public void Bills_PaidOnlyByVendorAndRefNumber()
        {
            var bills = new QBBillRepository(Connection, Log);
            var page = bills.GetQBBillsByFilter();
            // With no filters, the four bills come back on one page, with no continuation token.
            Assert.Equal(new[] { "AM-5521", "CC-88", "CI-0902", "HP-3301" }, page.Results.Select(b => b.RefNo).OrderBy(r => r));
            Assert.True(string.IsNullOrEmpty(page.ContinuationToken));

            // Filtering by one vendor's list id finds only that vendor's bill, which carries check
            // number 1002 and its expense lines.
            QBBill bill = bills.GetQBBillsByFilter(new List<string> { "21-1600000000" }).Results.Single();
            Assert.Equal("HP-3301", bill.RefNo);
            Assert.Equal("1002", bill.CheckNo);
            Assert.NotEmpty(bill.Expenses);
            // Filtering by the text CC leaves only the CC-88 bill.
            Assert.Equal("CC-88", bills.GetQBBillsByFilter(refNo: "CC").Results.Single().RefNo);
            // An unknown iterator id is turned into a QBGeneralErrorException.
            Assert.Throws<QBGeneralErrorException>(() => bills.GetQBBillsByFilter(iteratorId: "{no-such-iterator}"));
        }

        [Fact]
        public void CompanyInfo_IsRead()
        {
            QBCompany company = new QBCompanyRepository(Connection, Log).GetCompanyInfo();
            // The company's info is read, and it has a name.
            Assert.False(string.IsNullOrEmpty(company.CompanyName));
        }

        [Fact]
        public void NoMatch_GivesEmptyResults()
        {
            string nothing = Unique("None");
            // No match gives empty lists for vendors and customers, but null for an account looked
            // up by full name.
            Assert.Empty(vendors.GetVendorByFullName(nothing));
            Assert.Empty(customers.GetCustomerByName(nothing));
            Assert.Null(accounts.GetAccountByFullName(nothing));
            // A modified date a day ahead finds no checks.
            Assert.Empty(checks.FindChecks(modifiedDate: DateTime.Now.AddDays(1)));
        }

        [Fact]
        public void ErrorStatus_RaisesQBGeneralError()
        {
            string name = Unique("Dup");
            QBVendor first = vendors.AddVendor(new QBVendor { FullName = name, IsActive = true }).Single();
            // A second vendor with the same full name is refused as a QuickBooks error.
            Assert.Throws<QBGeneralErrorException>(() => vendors.AddVendor(new QBVendor { FullName = name, IsActive = true }));

            QBCustomer customer = NewCustomer();
            // After one update, the old EditSequence is stale, so sending it again is refused.
            string staleEdit = customer.EditSequence;
            customers.UpdateCustomer(customer);
            customer.EditSequence = staleEdit;
            Assert.Throws<QBGeneralErrorException>(() => customers.UpdateCustomer(customer));
            // A customer with only a full name fails validation with ValidationException, not with
            // a QuickBooks error.
            Assert.Throws<ValidationException>(() => customers.UpdateCustomer(new QBCustomer { FullName = name }));
        }
    }
}
