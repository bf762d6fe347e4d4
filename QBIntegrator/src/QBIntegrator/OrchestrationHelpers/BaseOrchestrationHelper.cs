/*
 * Resolves the accounts, vendors and customers named on check and deposit view models to
 * QuickBooks records, creating or linking them when needed, and maps requests, names and
 * QuickBooks results between the integrator's models and the QuickBooks models. Vendors and
 * customers are found first through a stored name external link, then by a 41-character name
 * lookup, and then created or linked either through a user popup or, in autosync mode, without
 * prompting. Each new link is posted through the name helper and the name is then removed from its
 * queue. Customers are resolved further to a per-case job, a child customer named by the case
 * number. A typical flow maps requests with MapRequest, fills accounts and parties with the Insure
 * methods, filters out unresolved items with ValidateChecksOrDeposits, and records posted check
 * lines as value payment links.
 */
using QBIntegrator.Exceptions;
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Valravik;
using QBIntegrator.Models.Valravik.Accounts;
using QBIntegrator.Models.Valravik.MiniDirectory;
using QBIntegrator.Models.Valravik.Names;
using QBIntegrator.Models.Valravik.TimesAndValues;
using QBIntegrator.Models.Integrator;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Orchestration;
using QBIntegrator.Orchestration.Interfaces;
using QBIntegrator.UserInterface;
using SelteTia;
using SelteTia.Logging;
using SelteTia.Models.Quickbooks;
using SelteTia.Needles;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QBIntegrator.ClientHelpers.QuickBooks;

namespace QBIntegrator.OrchestrationHelpers
{
    public class BaseOrchestrationHelper : IBaseOrchestrationHelper
    {
        /// <summary>
        /// Supplies the value codes, the paid-to and paid-by directories and the default case
        /// number type read by the lookup helpers below.
        /// </summary>
        private readonly IApplicationCache _applicationCache;
        private readonly ICustomerRepository _customerRepository;
        private readonly IVendorRepository _vendorRepository;
        private readonly IAccountRepository _accountRepository;
        /// <summary>
        /// Reads and writes name external links, name details and the name queue.
        /// </summary>
        private readonly INameHelper _nameHelper;
        private readonly ITimesAndValuesHelper _timesAndValuesHelper;
        private readonly IGlobalLogger _globalLogger;

        /// <summary>
        /// Only stores the injected dependencies; none of them is checked for null here.
        /// </summary>
        public BaseOrchestrationHelper(IApplicationCache applicationCache,
            ICustomerRepository customerRepository,
            IVendorRepository vendorRepository,
            IAccountRepository accountRepository,
            INameHelper nameHelper,
            IGlobalLogger globalLogger,
            ITimesAndValuesHelper timesAndValuesHelper)
        {
            _applicationCache = applicationCache;
            _customerRepository = customerRepository;
            _vendorRepository = vendorRepository;
            _accountRepository = accountRepository;
            _nameHelper = nameHelper;
            _globalLogger = globalLogger;
            _timesAndValuesHelper = timesAndValuesHelper;
        }



        #region Account



        /// <summary>
        /// Each distinct account name is looked up only once, even when many checks or deposits
        /// share it. Names that QuickBooks does not return leave the item's account with only its
        /// FullName and no ListID, so ValidateChecksOrDeposits later rejects that item.
        /// </summary>
        protected void InsureAccounts(List<CheckDepositViewModel> checkDeposits)
        {
            var creditAccounts = checkDeposits.Select(a => a.CreditAccount.FullName).Distinct().ToList();
            var debitAccounts = checkDeposits.Select(a => a.DebitAccount.FullName).Distinct().ToList();

            // Union already removes duplicates, so an account used as both credit and debit
            // appears once; for example credits {A, B} and debits {B, C} give {A, B, C}.
            var accountNames = creditAccounts.Union(debitAccounts).Distinct().ToList();

            var accounts = new List<AccountViewModel>();

            foreach (var accountName in accountNames)
            {
                var qbAccount = GetQBAccount(accountName);

                if (qbAccount != null)
                {
                    // Only FullName, ListID and AccountType are copied; AccountType is what
                    // ModifyForAccountsPayable later reads.
                    accounts.Add(new AccountViewModel
                    {
                        FullName = qbAccount.FullName,
                        ListID = qbAccount.ListID,
                        AccountType = qbAccount.AccountType
                    });
                }
            }

            // Replaces the request's name-only account objects with the resolved ones, matching by
            // exact FullName; an unmatched account object is left as it was.
            foreach (var check in checkDeposits)
            {
                var creditAccount = accounts.FirstOrDefault(a => a.FullName == check.CreditAccount.FullName);
                if (creditAccount != null)
                {
                    check.CreditAccount = creditAccount;
                }

                var debitAccount = accounts.FirstOrDefault(a => a.FullName == check.DebitAccount.FullName);
                if (debitAccount != null)
                {
                    check.DebitAccount = debitAccount;
                }
            }
        }

        /// <summary>
        /// Returns an empty list when the repository gives null or no accounts, so callers never
        /// receive null. Each account becomes a code holding its full name and type.
        /// </summary>
        public List<MdlAccountCode> GetQBAccounts()
        {
            _globalLogger.Info("Getting QuickBooks Accounts");


            var qbAccounts = _accountRepository.GetAccounts();

            if (qbAccounts is null || !qbAccounts.Any())
            {
                return new List<MdlAccountCode>();
            }

            _globalLogger.Info($"Found {qbAccounts.Count} accounts in QuickBooks");

            return qbAccounts.Select(a => new MdlAccountCode
            {
                Code = a.FullName,
                Type = a.AccountType
            }).ToList();
        }

        /// <summary>
        /// A null or blank code is sent as an empty string, and the name is passed through
        /// Common.Truncate with a length of 159 before the full-name lookup.
        /// </summary>
        private QBAccount GetQBAccount(string accountCode)
        {
            var truncateAccountCode = Common.Truncate(string.IsNullOrWhiteSpace(accountCode) ? "" : accountCode, 159);
            return _accountRepository.GetAccountByFullName(truncateAccountCode);
        }

        #endregion Account

        #region Vendors

        /// <summary>
        /// The dictionary, keyed by the Valravik id, lets repeated rows for the same vendor reuse
        /// one result instead of querying or prompting again. A vendor that resolves to null, such
        /// as when the user chooses to do nothing, is not cached, so a later row with the same id
        /// is resolved again.
        /// </summary>
        public void InsureVendors(List<NameMinViewModel> vendors, bool isAutoSync = false)
        {
            var vendorDict = new Dictionary<string, QBVendor>();

            foreach (var vendor in vendors)
            {
                QBVendor qbVendor = null;

                if (vendorDict.ContainsKey(vendor.ValravikIdentity.Id.ToString()))
                {
                    qbVendor = vendorDict[vendor.ValravikIdentity.Id.ToString()];
                }

                if (qbVendor is null)
                {
                    qbVendor = isAutoSync ? InsureVendorAutosync(vendor) : InsureVendor(vendor);
                }

                if (qbVendor != null)
                {
                    // The QuickBooks ListID and EditSequence are written back onto the caller's
                    // vendor object, which ValidateChecksOrDeposits later reads through Payee or
                    // Payor.
                    vendor.QBIdentity = new QBIdentity { ListID = qbVendor.ListID, EditSequence = qbVendor.EditSequence };
                    vendorDict[vendor.ValravikIdentity.Id.ToString()] = qbVendor;
                }
            }
        }

        /// <summary>
        /// Interactive resolution: a vendor reached through an existing link whose QuickBooks
        /// record still exists is returned without a prompt. Otherwise a name match is looked up
        /// and the popup is told whether one exists; the user's choice then adds a new vendor,
        /// links the match, or returns null.
        /// </summary>
        private QBVendor InsureVendor(NameMinViewModel vendor)
        {
            _globalLogger.Info("Get or Add Vendor : " + vendor.FullName);
            QBVendor qbVendor = null;
            _globalLogger.Info($"Get Vendor Name Ext Link : {vendor.ValravikIdentity.Id}");
            var vendorExtLink = GetNameExtLink(vendor.ValravikIdentity.Id, QBLinkType.QBVendor);
            if (vendorExtLink != null && !string.IsNullOrEmpty(vendorExtLink.ExtLinkId))
            {
                _globalLogger.Info("Found Vendor Name Ext Link : " + vendorExtLink.ExtLinkId);
                // A stored link whose QuickBooks record no longer exists falls through to the name
                // lookup below.
                qbVendor = _vendorRepository.GetVendorByListId(vendorExtLink.ExtLinkId).FirstOrDefault();

                if (qbVendor != null)
                {
                    _globalLogger.Info("Found Vendor In QB By ID : " + vendorExtLink.ExtLinkId);
                    return qbVendor;
                }
            }

             _globalLogger.Info("Get Vendor By Full Name : " + Common.Truncate(vendor.FullName, 41));
            // The name is cut to 41 characters with Common.Truncate before the lookup, and only
            // the first returned vendor is used.
            qbVendor = _vendorRepository.GetVendorByFullName(Common.Truncate(vendor.FullName, 41)).FirstOrDefault();

            var connectVendorToExiting = qbVendor != null;
            var action = FrmCustomerVendorPopup.ShowMessage("Vendor: " + vendor.FullName, connectVendorToExiting);

            switch (action)
            {
                case ButtonAction.AddNew:
                    qbVendor = AddNewVendorToQB(vendor);
                    AddNameExternalLink(vendor.ValravikIdentity.Id.ToString(), qbVendor.ListID, QBLinkType.QBVendor);
                    break;
                case ButtonAction.LinkExisting:
                    // Linking writes the match's ListID, so this choice expects the name lookup
                    // above to have found a vendor.
                    AddNameExternalLink(vendor.ValravikIdentity.Id.ToString(), qbVendor.ListID, QBLinkType.QBVendor);
                    break;
                case ButtonAction.DoNothing:
                    qbVendor = null;
                    break;
            }

            return qbVendor;
        }

        /// <summary>
        /// Same order as InsureVendor but with no popup: a linked vendor is returned as is,
        /// otherwise the first name match is used or a new vendor is added, and the link is then
        /// stored either way. When a stored link points to a deleted record, a new link to the
        /// matched or new vendor is stored.
        /// </summary>
        private QBVendor InsureVendorAutosync(NameMinViewModel vendor)
        {
            _globalLogger.Info("Get or Add Vendor : " + vendor.FullName);

            QBVendor qbVendor = null;

            var vendorExtLink = GetNameExtLink(vendor.ValravikIdentity.Id, QBLinkType.QBVendor);
            if (vendorExtLink != null && !string.IsNullOrEmpty(vendorExtLink.ExtLinkId))
            {
                qbVendor = _vendorRepository.GetVendorByListId(vendorExtLink.ExtLinkId).FirstOrDefault();

                if (qbVendor != null)
                {
                    return qbVendor;
                }
            }

            qbVendor = _vendorRepository.GetVendorByFullName(Common.Truncate(vendor.FullName, 41)).FirstOrDefault();

            if (qbVendor is null)
            {
                qbVendor = AddNewVendorToQB(vendor);
            }

            AddNameExternalLink(vendor.ValravikIdentity.Id.ToString(), qbVendor.ListID, QBLinkType.QBVendor);
            return qbVendor;
        }

        /// <summary>
        /// Loads the full name details, builds a vendor with a unique QuickBooks name and adds it;
        /// an Exception is thrown when no vendor comes back from either attempt. On success the
        /// caller's vendor gets the new ListID and EditSequence.
        /// </summary>
        private QBVendor AddNewVendorToQB(NameMinViewModel vendor)
        {
            _globalLogger.Info($"Add new Vendor : {vendor.FullName}");

            var vendorWithInfo = GetNameDetailsFromAPI(vendor);
            QBVendor mappedVendor = MapNameBasicToVendor(vendorWithInfo);
            var qbVendor = _vendorRepository.AddVendor(mappedVendor).FirstOrDefault();

            if (qbVendor is null)
            {
                vendor.FullName += $" ({vendorWithInfo.ReferenceID})";
                _globalLogger.Info($"Add new Vendor with Reference Id : {vendor.FullName}");
                qbVendor = _vendorRepository.AddVendor(mappedVendor).FirstOrDefault();
            }

            if (qbVendor is null)
            {
                throw new Exception("Error Adding Vendor");
            }

            vendor.QBIdentity = new QBIdentity { ListID = qbVendor.ListID, EditSequence = qbVendor.EditSequence };
            _globalLogger.Info($"New Vendor Added : {qbVendor.ListID} - {qbVendor.FullName}");
            return qbVendor;
        }

        /// <summary>
        /// Adds the vendor and stores its name link without any prior lookup for an existing vendor
        /// or link.
        /// </summary>
        public void CreateNewVendorInQB(NameMinViewModel vendor)
        {
            var qbVendor = AddNewVendorToQB(vendor);
            AddNameExternalLink(vendor.ValravikIdentity.Id.ToString(), qbVendor.ListID, QBLinkType.QBVendor);
        }

        /// <summary>
        /// The current record is fetched first so that its ListID and EditSequence are sent with
        /// the update; GetVendorByExtLinkId throws NotFoundException when the ListID matches
        /// nothing. The update uses the name cut to 41 characters rather than a name from
        /// GetUniqueName.
        /// </summary>
        public void UpdateVendorInQB(NameMinViewModel vendor, string extLinkId)
        {
            var truncatedVendorName = Common.Truncate(vendor.FullName, 41);
            _globalLogger.Info("Update Vendor in QB : " + truncatedVendorName);

            var qbVendor = GetVendorByExtLinkId(extLinkId);

            var nameBasic = GetNameDetailsFromAPI(vendor);
            var qbVendorInfo = MapNameBasicToQBNameBase<QBVendor>(nameBasic, truncatedVendorName);
            qbVendorInfo.ListID = qbVendor.ListID;
            qbVendorInfo.EditSequence = qbVendor.EditSequence;

            _vendorRepository.UpdateVendor(qbVendorInfo);
        }

        /// <summary>
        /// Ext link ids are QuickBooks ListIDs, so this is a ListID lookup that throws instead of
        /// returning null.
        /// </summary>
        public QBVendor GetVendorByExtLinkId(string extLinkId)
        {
            _globalLogger.Info("Get Vendor by Ext Link Id : " + extLinkId);
            var qbVendor = _vendorRepository.GetVendorByListId(extLinkId).FirstOrDefault();
            if (qbVendor == null)
            {
                throw new NotFoundException("Vendor not found for Ext Link Id: " + extLinkId);
            }

            return qbVendor;
        }

        public void SyncVendorsToValravik(DateTime LastSyncDate)
        {
            _globalLogger.Info($"SyncVendors to {LastSyncDate}");
        }



        /// <summary>
        /// Returns every ListID that the repository's name lookup gives for the name, or an empty
        /// list when there are none or the result is null.
        /// </summary>
        public List<string> GetVendorListIdsByName(string vendorName)
        {
            var vendors = _vendorRepository.GetVendorByFullName(vendorName);
            if (vendors == null || vendors.Count == 0)
            {
                return new List<string>();
            }

            return vendors.Select(a => a.ListID).ToList();
        }

        #endregion Vendors

        #region Customers

        /// <summary>
        /// Customer counterpart of GetVendorListIdsByName, with the same empty-list rule.
        /// </summary>
        public List<string> GetCustomerListIdsByName(string customerName)
        {
            var customers = _customerRepository.GetCustomerByName(customerName);
            if (customers == null || customers.Count == 0)
            {
                return new List<string>();
            }

            return customers.Select(a => a.ListID).ToList();
        }


        /// <summary>
        /// Each resolved result is written onto the party as its QBIdentity, so after this call the
        /// party carries the ListID of the case job rather than of the parent customer.
        /// </summary>
        protected void InsureCustomers(List<PartyWithCase> customers, bool isAutoSync = false)
        {
            var customerDict = new Dictionary<string, QBCustomer>();

            foreach (var customer in customers)
            {
                QBCustomer qbCustomer = null;
                // Rows are keyed by the party's ValravikIdentity id and case number, while the link
                // lookups below use NameId. Rows for the same party and case share one result, so
                // each case gets its own job.
                var key = customer.Party.ValravikIdentity.Id.ToString() + ":" + customer.CaseNumber;

                if (customerDict.ContainsKey(key))
                {
                    qbCustomer = customerDict[key];
                }

                if (qbCustomer is null)
                {
                    qbCustomer = isAutoSync ? InsureCustomerAutosync(customer) : InsureCustomer(customer);
                }

                if (qbCustomer != null)
                {
                    customer.Party.QBIdentity = new QBIdentity { ListID = qbCustomer.ListID, EditSequence = qbCustomer.EditSequence };
                    customerDict[key] = qbCustomer;
                }
            }
        }


        /// <summary>
        /// Interactive resolution of a party to its case job: a live linked customer goes straight
        /// to FindCreateCustomerJob, otherwise the name match and the popup decide. Adding a new
        /// customer stores the link to the parent and then always creates the job, while linking an
        /// existing customer reuses a job that already exists.
        /// </summary>
        private QBCustomer InsureCustomer(PartyWithCase customer)
        {           
            _globalLogger.Info("Get or Add Customer : " + customer.Party.FullName);
            QBCustomer qbCustomer = null;

            // Customer links are looked up by NameId, while vendor links use the ValravikIdentity
            // id.
            var customerExtLink = GetNameExtLink(customer.Party.NameId, QBLinkType.QBCustomer);
            if (customerExtLink != null && !string.IsNullOrEmpty(customerExtLink.ExtLinkId))
            {
                _globalLogger.Info($"Found Customer Ext Link  by Valravik Id: {customerExtLink.ExtLinkId} - {customerExtLink.Name.Id}");
                qbCustomer = _customerRepository.GetCustomerByListId(customerExtLink.ExtLinkId).FirstOrDefault();
                if (qbCustomer is not null)
                {
                    _globalLogger.Info("Customer Link found in QB : " + qbCustomer.ListID + " - " + qbCustomer.FullName);
                    qbCustomer = FindCreateCustomerJob(customer.CaseNumber, qbCustomer);

                    return qbCustomer;
                }
            }

            _globalLogger.Info("Get Customer By Name : " + Common.Truncate(customer.Party.FullName, 41));
            qbCustomer = _customerRepository.GetCustomerByName(Common.Truncate(customer.Party.FullName, 41)).FirstOrDefault();
            var connectVendorToExiting = qbCustomer != null;
            var action = FrmCustomerVendorPopup.ShowMessage("Customer: " + customer.Party.FullName, connectVendorToExiting);

            switch (action)
            {
                case ButtonAction.AddNew:
                    qbCustomer = AddNewCustomerToQB(customer.Party, customer.CaseNumber);
                    AddNameExternalLink(customer.Party.NameId.ToString(), qbCustomer.ListID, QBLinkType.QBCustomer);
                    qbCustomer = CreateCustomerJob(qbCustomer, customer.CaseNumber);
                    break;

                case ButtonAction.LinkExisting:
                    AddNameExternalLink(customer.Party.NameId.ToString(), qbCustomer.ListID, QBLinkType.QBCustomer);
                    qbCustomer = FindCreateCustomerJob(customer.CaseNumber, qbCustomer);
                    break;

                case ButtonAction.DoNothing:
                    qbCustomer = null;
                    break;
            }

            return qbCustomer;
        }

        /// <summary>
        /// Non-interactive path: a live linked customer gets its job found or created. Otherwise
        /// the first name match or a newly added customer is linked and a job is created directly,
        /// without first checking whether one already exists.
        /// </summary>
        private QBCustomer InsureCustomerAutosync(PartyWithCase customer)
        {
            _globalLogger.Info("Get or Add Customer : " + customer.Party.FullName);

            QBCustomer qbCustomer = null;

            var customerExtLink = GetNameExtLink(customer.Party.NameId, QBLinkType.QBCustomer);
            if (customerExtLink != null && !string.IsNullOrEmpty(customerExtLink.ExtLinkId))
            {
                qbCustomer = _customerRepository.GetCustomerByListId(customerExtLink.ExtLinkId).FirstOrDefault();
                if (qbCustomer is not null)
                {
                    qbCustomer = FindCreateCustomerJob(customer.CaseNumber, qbCustomer);
                    return qbCustomer;
                }
            }

            qbCustomer = _customerRepository.GetCustomerByName(Common.Truncate(customer.Party.FullName, 41)).FirstOrDefault();
            if (qbCustomer is null)
            {
                qbCustomer = AddNewCustomerToQB(customer.Party, customer.CaseNumber);
            }

            AddNameExternalLink(customer.Party.NameId.ToString(), qbCustomer.ListID, QBLinkType.QBCustomer);
            qbCustomer = CreateCustomerJob(qbCustomer, customer.CaseNumber);

            return qbCustomer;
        }

        /// <summary>
        /// Details are loaded by NameId and given a unique name before the add; a null result from
        /// the repository throws, and on success the party's QBIdentity points to the parent
        /// customer until a job replaces it.
        /// </summary>
        private QBCustomer AddNewCustomerToQB(PartyNameViewModel party, string caseNumber)
        {
            _globalLogger.Info("Add new Customer to QB : " + Common.Truncate(party.FullName, 41));
            var nameDetails = GetPartyDetailsFromAPI(party);

            var mappedCustomer = MapNameBasicToCustmer(nameDetails, caseNumber);
            mappedCustomer = _customerRepository.AddCustomer(mappedCustomer);
            
            if (mappedCustomer == null)
            {
                throw new Exception("Error adding Customer");
            }

            _globalLogger.Info("Customer Added : " + mappedCustomer.ListID + " - " + mappedCustomer.FullName);

            party.QBIdentity = new QBIdentity { ListID = mappedCustomer.ListID, EditSequence = mappedCustomer.EditSequence };
            return mappedCustomer;
        }

        /// <summary>
        /// Jobs are named "Parent:Case", so a customer "Alpha Traders" with case "2021-15" is
        /// searched as "Alpha Traders:2021-15". The first match is returned; with none a new job is
        /// created under the parent.
        /// </summary>
        private QBCustomer FindCreateCustomerJob(string caseNumber, QBCustomer qbCustomer)
        {
            var jobName = qbCustomer.FullName + ":" + caseNumber;
            _globalLogger.Info("Find customer job : " + jobName);


            var customerJob = _customerRepository.GetCustomerByName(jobName).FirstOrDefault();
            if (customerJob != null)
            {
                return customerJob;
            }

            _globalLogger.Info("Job not found");
            customerJob = CreateCustomerJob(qbCustomer, caseNumber);
            return customerJob;
        }

        /// <summary>
        /// Adds the customer, stores its link and creates the case job, in that order; the job is
        /// created from the added customer, so that object is changed by CreateCustomerJob.
        /// </summary>
        public void CreateNewCustomerInQB(PartyNameViewModel party, string caseNumber)
        {
            var qbCustomer = AddNewCustomerToQB(party, caseNumber);
            AddNameExternalLink(party.NameId.ToString(), qbCustomer.ListID, QBLinkType.QBCustomer);
            CreateCustomerJob(qbCustomer, caseNumber);
        }

        /// <summary>
        /// As with vendors, the existing ListID and EditSequence are copied onto the mapped update;
        /// a missing customer throws NotFoundException.
        /// </summary>
        public void UpdateCustomerInQB(PartyNameViewModel party, string extLinkId)
        {
            var truncatedCustomerName = Common.Truncate(party.FullName, 41);
            _globalLogger.Info("Update Customer in QB : " + truncatedCustomerName);
            var qbCustomer = GetCustomerByExtLinkId(extLinkId);

            var nameBasic = GetPartyDetailsFromAPI(party);
            QBCustomer qbCustomerInfo = MapNameBasicToQBNameBase<QBCustomer>(nameBasic, truncatedCustomerName);
            qbCustomerInfo.ListID = qbCustomer.ListID;
            qbCustomerInfo.EditSequence = qbCustomer.EditSequence;

            _customerRepository.UpdateCustomer(qbCustomerInfo);
        }

        public QBCustomer GetCustomerByExtLinkId(string extLinkId)
        {
            _globalLogger.Info("Get Customer by Ext Link Id : " + extLinkId);
            var qbCustomer = _customerRepository.GetCustomerByListId(extLinkId).FirstOrDefault();
            if (qbCustomer == null)
            {
                throw new NotFoundException("Customer not found for Ext Link Id: " + extLinkId);
            }
            return qbCustomer;
        }

        /// <summary>
        /// Pages through customers changed since the given date, following the continuation token;
        /// the loop stops on a null or empty page or when no further token is returned.
        /// </summary>
        public void SyncCustomersToValravik(DateTime LastSyncDate)
        {
            _globalLogger.Info($"Syncing Customers to Valravik since {LastSyncDate}");

            var continuationToken = string.Empty;

            try
            {
                do
                {
                    var customers = _customerRepository.GetCustomesByModifiedDate(LastSyncDate, continuationToken);

                    if (customers == null || customers.Results == null || customers.Results.Count == 0)
                    {
                        break;
                    }

                    _globalLogger.Info($"Found {customers.Results.Count} customers modified after {LastSyncDate}");

                    // Each page is handed on before the next one is requested.
                    UpdateCustomersInValravik(customers.Results);

                    continuationToken = customers.ContinuationToken;
                
                } while (!string.IsNullOrWhiteSpace(continuationToken)&& !string.IsNullOrWhiteSpace(continuationToken));
            }
            catch (Exception ex)
            {
                _globalLogger.Error("Error syncing customers to Valravik: " + ex.Message, ex);
            }

        }

        private void UpdateCustomersInValravik(List<QBCustomer> results)
        {
        }

        /// <summary>
        /// ListIDs that match no customer are skipped, so the result can be shorter than the input;
        /// the order of found customers follows the input.
        /// </summary>
        protected List<QBCustomer> GetCustomersByCustomerListIds(List<string> customerIds)
        {
            var qbCustomers = new List<QBCustomer>();

            foreach (var customerId in customerIds)
            {
                var qbCustomer = _customerRepository.GetCustomerByListId(customerId).FirstOrDefault();
                if (qbCustomer != null)
                {
                    qbCustomers.Add(qbCustomer);
                }
            }

            return qbCustomers;
        }



        #endregion Customers

        /// <summary>
        /// An id that matches no cached value code gives false, the same as a code whose IsDTF is
        /// false.
        /// </summary>
        protected bool CanGenerateDTF(Guid valueCodeId)
        {
            var valueCode = _applicationCache.ValueCodes.FirstOrDefault(a => a.Id == valueCodeId);
            if (valueCode is null)
            {
                return false;
            }

            return valueCode.IsDTF;
        }


        #region viewModels

        /// <summary>
        /// Matches the title exactly against the cached paid-to directory and returns the first
        /// entry's id, or null when no title matches.
        /// </summary>
        protected Guid? GetPaidToId(string paidToTitle)
        {
            var author = _applicationCache.PaidToDirectory.FirstOrDefault(a => a.Title == paidToTitle);
            if (author is null)
            {
                return null;
            }

            return author.Id;
        }

        /// <summary>
        /// Same lookup against the paid-by directory.
        /// </summary>
        protected Guid? GetPaidById(string paidByTitle)
        {
            var author = _applicationCache.PaidByDirectory.FirstOrDefault(a => a.Title == paidByTitle);
            if (author is null)
            {
                return null;
            }

            return author.Id;
        }

        /// <summary>
        /// Builds a fresh, unposted and unselected view model from a request. The credit and debit
        /// accounts carry only their names, so InsureAccounts must run before
        /// ValidateChecksOrDeposits can accept them. Case, party and staff stay null when absent
        /// from the request, a missing company gives an empty name, and the party gets both its
        /// Valravik id and its separate NameId.
        /// </summary>
        protected TViewModel MapRequest<TRequest, TViewModel>(TRequest request)
            where TRequest : CheckDepositRequestBaseVm
            where TViewModel : CheckDepositViewModel, new()
        {
            var add = new TViewModel
            {
                Id = request.Id,
                Amount = Convert.ToDouble(request.Amount),
                Case = request.Case != null ? new CaseMinViewModel
                {
                    Id = request.Case.Id,
                    CaseNumber = request.Case.CaseNumber.ToString(),
                    AlternateCaseNumber1 = request.Case.AlternateCaseNumber1,
                    AlternateCaseNumber2 = request.Case.AlternateCaseNumber2,
                } : null,
                CompanyName = request.Company is null ? string.Empty : request.Company.CompanyName,
                CreditAccount = new AccountViewModel { FullName = request.CreditAccount },
                DebitAccount = new AccountViewModel { FullName = request.DebitAccount },
                IsPosted = false,
                IsSelected = false,
                Memo = request.Memo,
                Party = request.Party is not null ? new PartyNameViewModel
                {
                    ValravikIdentity = new ValravikIdentity { Id = request.Party.Id },
                    FullName = request.Party.FullName,
                    Address = request.Party.Address,
                    NameId = request.Party.NameId,
                    FirstEmail = request.Party.FirstEmail,
                    Phone = request.Party.Phone,
                } : null,
                RequestedDate = request.RequestedDate,
                StaffRequested = request.StaffRequested != null ? new StaffBasicViewModel
                {
                    Id = request.StaffRequested.Id,
                    StaffCode = request.StaffRequested.StaffCode
                } : null,
                ValueItemId = request.ValueItemId,
                ValuePaymentId = request.ValuePaymentId,
                Status = request.Status.ToString(),
                AccountingIntegrationType = request.AccountingIntegrationType,
                PostResponse = string.Empty
            };
            return add;
        }

        /// <summary>
        /// Items that pass every check are returned; each failing item is left out and gets its
        /// message in Status. The checks run in order and each failure overwrites the message, so
        /// the Status names the last failed check; for example a check missing both its credit
        /// account and its customer ends with "Invalid Customer".
        /// </summary>
        protected static List<T> ValidateChecksOrDeposits<T>(List<T> items) where T : CheckDepositViewModel
        {
            var validChecksOrDeposits = new List<T>();
            foreach (var checkOrDeposit in items)
            {
                var errorMessage = "";

                if (string.IsNullOrWhiteSpace(checkOrDeposit.CreditAccount?.ListID))
                {
                    errorMessage = "Invalid Credit Account";
                }

                if (string.IsNullOrWhiteSpace(checkOrDeposit.DebitAccount?.ListID))
                {
                    errorMessage = "Invalid Debit Account";
                }

                // validate customers and vendors
                if (string.IsNullOrWhiteSpace(checkOrDeposit.Party?.QBIdentity?.ListID))
                {
                    errorMessage = "Invalid Customer";
                }

                if (checkOrDeposit is CheckViewModel check)
                {
                    if (string.IsNullOrWhiteSpace(check.Payee?.QBIdentity?.ListID))
                    {
                        errorMessage = "Invalid Vendor";
                    }
                }

                if (checkOrDeposit is DepositViewModel deposit)
                {
                    if (string.IsNullOrWhiteSpace(deposit.Payor?.QBIdentity?.ListID))
                    {
                        // A deposit with an unresolved payor is also marked "Invalid Vendor".
                        errorMessage = "Invalid Vendor";
                    }
                }

                if (string.IsNullOrWhiteSpace(errorMessage))
                {
                    validChecksOrDeposits.Add(checkOrDeposit);
                }
                else
                {
                    checkOrDeposit.Status = errorMessage;
                }
            }

            return validChecksOrDeposits;
        }

        /// <summary>
        /// Checks read the debit account's type and deposits the credit account's, so these
        /// accounts must already be filled by InsureAccounts for the type to be set. When that
        /// account is accounts payable, under either type spelling compared here, the party is
        /// replaced with the check's payee or the deposit's payor, so the item is linked to a
        /// vendor rather than a customer.
        /// </summary>
        protected static void ModifyForAccountsPayable<T>(List<T> items) where T: CheckDepositViewModel
        {
            foreach (var item in items)
            {
                var accountType = item is CheckViewModel ? item.DebitAccount.AccountType : item.CreditAccount.AccountType;

                if (accountType == "atAccountsPayable" || accountType == "AccountsPayable")
                {
                    if (item is CheckViewModel checkRequest && checkRequest.Payee != null)
                    {
                        item.Party = new PartyNameViewModel(checkRequest.Payee);
                        // NameId is set from the ValravikIdentity id so that the name-link lookups,
                        // which use NameId, find the vendor link.
                        item.Party.NameId = checkRequest.Payee.ValravikIdentity.Id;
                    }
                    else if(item is DepositViewModel depositRequest && depositRequest.Payor != null)
                    {
                        item.Party = new PartyNameViewModel(depositRequest.Payor);
                        item.Party.NameId = depositRequest.Payor.ValravikIdentity.Id;
                    }
                }
            }
        }


        #endregion viewModels

        #region Value

        /// <summary>
        /// Passes the link straight to the times-and-values helper.
        /// </summary>
        protected void AddValuePaymentLink(ValuePaymentExtLinkVM newValueLinks)
        {
            _timesAndValuesHelper.AddNewValuePaymentLink(newValueLinks);
        }

        #endregion Value

        #region Names

        /// <summary>
        /// Links are scoped to the configured QuickBooks company name; a null model or empty
        /// results give null, otherwise the first link is used.
        /// </summary>
        private NameExtLinkVm GetNameExtLink(Guid id, QBLinkType linkType)
        {              
            _globalLogger.Info($"Get Customer Ext Link  by Valravik Id: {id}");
            ListContinuationTokenModel<NameExtLinkVm> nameExtLinkModel = _nameHelper.GetNameExtLink(id, linkType, Common.Settings.QBCompanyName);
            return (nameExtLinkModel is null ? null : nameExtLinkModel.Results)?.FirstOrDefault();
        }

        /// <summary>
        /// Builds the link with fixed sync settings and an empty edit sequence key and posts it,
        /// then returns the object that was posted.
        /// </summary>
        private MdlNameExternalLink AddNameExternalLink(string nameId, string externalObjectId, QBLinkType linkType)
        {
            _globalLogger.Info($"Adding Name External Link : {nameId} - {externalObjectId} - {linkType}");
            var objNameExternalLink = new MdlNameExternalLink
            {
                LinkType = linkType,
                EditSequenceKey = "",
                SyncOption = 1,
                NameId = nameId,
                ExternalObjectId = externalObjectId,
                ExtProgramType = 1,
                ExtProgramId = Common.Settings.QBCompanyName,
                SyncStatus = 0
            };

            AddNameLinkAndRemoveNameFromQueue(objNameExternalLink);



            return objNameExternalLink;
        }

        /// <summary>
        /// The link is added before the name is deleted from the queue, so the name is not removed
        /// from the queue unless the add call returns.
        /// </summary>
        private void AddNameLinkAndRemoveNameFromQueue(MdlNameExternalLink objNameExternalLink)
        {
            _nameHelper.AddNameLink(new MdlPostNewNameLink { nameExternalLinks = new List<MdlNameExternalLink> { objNameExternalLink } });
            _nameHelper.DeleteNameQueue(new List<string> { objNameExternalLink.NameId });
        }

        /// <summary>
        /// Fetches name details by NameId and overwrites the phone and email with the party's own
        /// values, so the QuickBooks record uses the contact data carried on the request.
        /// </summary>
        private NameBasicViewModel GetPartyDetailsFromAPI(PartyNameViewModel party)
        {
            _globalLogger.Info($"Get Party Details From API : {party.NameId}");
            var nameBasic = _nameHelper.GetNameById(party.NameId);
            nameBasic.FirstPhone = party.Phone;
            nameBasic.FirstEmail = party.FirstEmail;
            return nameBasic;
        }

        /// <summary>
        /// Changes the passed customer in place: its FullName becomes the case number and its
        /// parent becomes the old name, then it is added as a new record. For example "Alpha
        /// Traders" with case "2021-15" is added as "2021-15" under "Alpha Traders", which
        /// FindCreateCustomerJob finds as "Alpha Traders:2021-15".
        /// </summary>
        private QBCustomer CreateCustomerJob(QBCustomer qbCustomer, string caseNumber)
        {
            var name = qbCustomer.FullName;
            qbCustomer.FullName = caseNumber;
            qbCustomer.ParentRef = new QBIdentifier { FullName = name };

            _globalLogger.Info("Create new customer job : " + qbCustomer.FullName);
            return _customerRepository.AddCustomer(qbCustomer);
        }

        /// <summary>
        /// Tries three names within the 41-character limit and returns the first that no vendor or
        /// customer already uses. With reference id 57 the suffix " (57)" is 5 long, so the
        /// candidates are the name cut to 41, the name cut to 36 plus " (57)", and the name cut to
        /// 31 plus " (57) (57)"; an Exception is thrown when all three are taken.
        /// </summary>
        private string GetUniqueName(string displayName, int referenceID, bool isVendor)
        {
            _globalLogger.Info("Getting unique name to add to QB");
            var name = RemoveTrailingSpecialCharacters(displayName);

            var suffix = string.Format(" ({0})", referenceID);
            var shortestBase = Common.Truncate(name, 41 - 2 * suffix.Length);
            var fullName = Common.Truncate(name, 41);
            var fullNameWithCode = Common.Truncate(name, 41 - suffix.Length) + suffix;
            var fullNameWithCode2 = shortestBase + suffix + suffix;

            // The lookups match by "contains", so the base name of the shortest candidate fetches
            // the records of all three, and each candidate is compared against this same list.
            var vendors = _vendorRepository.GetVendorByFullName(shortestBase);
            _globalLogger.Info($"found Vendors - {vendors.Count}");
            var customers = _customerRepository.GetCustomerByName(shortestBase);
            _globalLogger.Info($"found Vendors - {customers.Count}");


            // Comparisons ignore case, and both vendor and customer names count, since one name
            // cannot be used by both kinds of record here.
            if (!FindResourceByDisplayName(fullName, vendors, customers)) return fullName;

            if (!FindResourceByDisplayName(fullNameWithCode, vendors, customers)) return fullNameWithCode;

            if (!FindResourceByDisplayName(fullNameWithCode2, vendors, customers)) return fullNameWithCode2;

            var resourceType = isVendor ? "Vendor" : "Customer";
            _globalLogger.Info("name exist of all 3 choice, throwing exception");
            throw new Exception(string.Format("There is a QuickBooks {0} that already exists for id: {1}.", resourceType, referenceID));
        }

        /// <summary>
        /// Removes any trailing backslashes, apostrophes and commas and then trailing whitespace;
        /// for example "Alpha Traders,'" becomes "Alpha Traders". Null or blank input is returned
        /// unchanged.
        /// </summary>
        private static string RemoveTrailingSpecialCharacters(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return input;
            }

            char[] specialCharacters = new char[] { '\\', '\'', ',' };

            return input.TrimEnd(specialCharacters).TrimEnd();
        }

        /// <summary>
        /// Returns true when the name is taken by any vendor or customer in the given lists,
        /// comparing lowercased names; null lists count as empty.
        /// </summary>
        private bool FindResourceByDisplayName(string fullName, List<QBVendor> vendors, List<QBCustomer> customers)
        {
            _globalLogger.Info("find unique name from list of vendors and customer's with the name  - " + fullName);
            if (vendors != null && vendors.Any(x => x.FullName.ToLower() == fullName.ToLower())) return true;

            if (customers != null && customers.Any(x => x.FullName.ToLower() == fullName.ToLower())) return true;

            return false;
        }

        /// <summary>
        /// Vendor counterpart of GetPartyDetailsFromAPI, loading details by the ValravikIdentity id
        /// instead of NameId.
        /// </summary>
        private NameBasicViewModel GetNameDetailsFromAPI(NameMinViewModel nameResponse)
        {
            _globalLogger.Info($"Getting name Details From API : {nameResponse.FullName} - {nameResponse.ValravikIdentity.Id}");
            var nameBasic = _nameHelper.GetNameById(nameResponse.ValravikIdentity.Id);
            nameBasic.FirstPhone = nameResponse.Phone;
            nameBasic.FirstEmail = nameResponse.FirstEmail;
            return nameBasic;
        }

        #endregion Names

        #region Mapper

        /// <summary>
        /// Pairs expense lines and view models by position, so the view model list must hold at
        /// least as many items as the check has expense lines, in the same order, and each of those
        /// needs a ValuePaymentId. Every link shares the check's transaction id and carries its own
        /// line id; a missing value item id is stored as Guid.Empty.
        /// </summary>
        protected List<ValuePaymentExtLinkVM> MapExpenseLinesToValuePaymentExternalLinks(QBCheck check, List<CheckViewModel> checkViewModels)
        {
            var valueLinks = new List<ValuePaymentExtLinkVM>();

            for (int i = 0; i < check.ExpenseLines.Count; i++)
            {
                var expenseLine = check.ExpenseLines[i];
                var viewModel = checkViewModels[i];
                var extLink = new ValuePaymentExtLinkVM()
                {
                    ValuePaymentId = viewModel.ValuePaymentId.Value,
                    ExtLinkId = check.TransactionId,
                    LinkType = ExtLinkType.QBCheck,
                    ExtProgramType = ExtLinkProgramType.QuickBooksDesktop,
                    SyncStatus = ExtLinkSyncStatus.Active,
                    TxnLineId = expenseLine.TransactionLineId,
                    CompanyId = Common.Settings.QBCompanyName,
                    ValueItemId = viewModel.ValueItemId.HasValue ? viewModel.ValueItemId.Value : Guid.Empty
                };

                valueLinks.Add(extLink);
            }

            return valueLinks;
        }

        /// <summary>
        /// The vendor address is copied from the shipping address built by the shared mapper, and
        /// the federal id becomes the tax registration number.
        /// </summary>
        private QBVendor MapNameBasicToVendor(NameBasicViewModel name)
        {
            var vendor = MapNameBasicToNameBase<QBVendor>(name);

            vendor.TaxRegistrationNumber = name.FederalId;
            vendor.VendorAddress = vendor.ShippingAddress;

            return vendor;
        }

        /// <summary>
        /// The billing address is the same object as the shipping address, and the case number is
        /// kept on the customer for the job created afterwards.
        /// </summary>
        private QBCustomer MapNameBasicToCustmer(NameBasicViewModel name, string caseNumber)
        {
            var customer = MapNameBasicToNameBase<QBCustomer>(name);

            customer.BillingAddress = customer.ShippingAddress;
            customer.CaseNumber = caseNumber;

            return customer;
        }

        /// <summary>
        /// A person's full name or, otherwise, the last name is run through GetUniqueName before
        /// the shared field mapping.
        /// </summary>
        private T MapNameBasicToNameBase<T>(NameBasicViewModel name) where T : QBNameBase, new()
        {
            var fullName = GetUniqueName(name.IsPerson ? name.FullName : name.LastName, name.ReferenceID, true);

            return MapNameBasicToQBNameBase<T>(name, fullName);
        }

        /// <summary>
        /// Name parts are cut to 25, 5 and 25 characters, and the company name and the first three
        /// address lines to 41, while city, state and postal code are copied as they are. The first
        /// address line holds the name itself, so the street lines move down to the second and
        /// third lines.
        /// </summary>
        private static T MapNameBasicToQBNameBase<T>(NameBasicViewModel name, string fullName) where T : QBNameBase, new()
        {
            var model = new T
            {
                FullName = fullName,
                FirstName = Common.Truncate(name.FirstName, 25),
                MiddleName = Common.Truncate(name.MiddleName, 5),
                LastName = Common.Truncate(name.LastName, 25),
                IsActive = true,

                CompanyName = Common.Truncate(name.FullName, 41),
                Salutation = name.Prefix != null ? name.Prefix.Title : null,

                ShippingAddress = new QBAddress
                {
                    Addr1 = Common.Truncate(name.FullName, 41),
                    Addr2 = Common.Truncate(name.Address1, 41),
                    Addr3 = Common.Truncate(name.Address2, 41),
                    City = name.City,
                    State = name.State,
                    PostalCode = name.ZipCode
                },
                Phone = name.FirstPhone,
                Email = name.FirstEmail

            };

            return model;
        }


        /// <summary>
        /// Returns an empty string for no case; otherwise the cached default type picks the number,
        /// and a blank alternate number falls back to the main case number.
        /// </summary>
        protected string GetCaseNumberForMemo(CaseMinViewModel caseInfo)
        {
            if (caseInfo is null)
                return string.Empty;

            switch (_applicationCache.DefaultCaseNumberType)
            {
                case DefaultCaseNumberType.AltCaseNumber1:
                  return (string.IsNullOrWhiteSpace(caseInfo.AlternateCaseNumber1) ? caseInfo.CaseNumber : caseInfo.AlternateCaseNumber1);
                case DefaultCaseNumberType.AltCaseNumber2:
                  return (string.IsNullOrWhiteSpace(caseInfo.AlternateCaseNumber2) ? caseInfo.CaseNumber : caseInfo.AlternateCaseNumber2);
                case DefaultCaseNumberType.CaseNumber:
                default:
                    return caseInfo.CaseNumber;
            }
        }

        #endregion Mapper

        /// <summary>
        /// Pairs a party with the case number that InsureCustomers uses both as part of its cache
        /// key and as the job name.
        /// </summary>
        protected class PartyWithCase
        {
            public PartyNameViewModel Party { get; set; }
            public string CaseNumber { get; set; }
        }
    }
}
