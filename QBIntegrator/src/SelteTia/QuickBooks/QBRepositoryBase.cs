/*
 * Shared base for QuickBooks repositories. HandleErrorResponse turns QBFC response statuses into
 * log entries or a QBGeneralErrorException. The mapping helpers copy QBFC result objects
 * (references, addresses, vendors, customers) into plain model classes, reading each optional
 * field only when QuickBooks returned it. The logger from the constructor is the only state and is
 * used only by HandleErrorResponse. GetIdentifier and GetAddress are static, and the customer
 * mapper reuses them for ParentRef and both addresses.
 */
using Interop.QBFC15;
using QBIntegrator.Exceptions;
using SelteTia.Logging;
using SelteTia.Models.Quickbooks;

namespace QBIntegrator.ClientHelpers.QuickBooks
{
    public class QBRepositoryBase
    {
        private readonly IGlobalLogger _baseLogger;

        public QBRepositoryBase(IGlobalLogger globalLogger)
        {
            _baseLogger = globalLogger;
        }

        /// <summary>
        /// Status 0 without detail and status 1 (nothing matched) leave the result empty; any
        /// other status is logged and raised as a QBGeneralErrorException.
        /// </summary>
        protected void HandleErrorResponse(IResponse response, string entityName, string message)
        {
            // Example: status 1 is logged at Info and the method returns. Status 2 or -1 is logged
            // at Error and thrown with text in the form "Vendor : 2 : message", built from
            // entityName, the code and StatusMessage.
            if (response.StatusCode == 0 || response.StatusCode == 1)
            {
                _baseLogger.Info($"{entityName}: no result, status {response.StatusCode} {message}");
                return;
            }

            _baseLogger.Error($"{entityName}: Status Code :{response.StatusCode}, Response Message : {response.StatusMessage}");
            throw new QBGeneralErrorException($"{entityName} : {response.StatusCode} : {response.StatusMessage}");
        }

        public static QBIdentifier GetIdentifier(IQBBaseRef qBBaseRef)
        {
            // Only ListID and FullName are copied, each when present; JobName stays unset. The ref
            // itself must not be null, so callers check it first, as MapCustomerResponseToCustomer
            // does for ParentRef.
            QBIdentifier qBIdentifier = new QBIdentifier();

            if (qBBaseRef.ListID != null)
            {
                qBIdentifier.ListID = qBBaseRef.ListID.GetValue();
            }

            if (qBBaseRef.FullName != null)
            {
                qBIdentifier.FullName = qBBaseRef.FullName.GetValue();
            }

            return qBIdentifier;
        }

        public static QBAddress GetAddress(IAddress address)
        {
            // Each of the nine address fields is copied only when QuickBooks returned it. An
            // address with only City and State keeps Addr1 through Addr5, PostalCode and Country
            // unset.
            QBAddress qBAddress = new QBAddress();

            if (address.Addr1 != null)
            {
                qBAddress.Addr1 = address.Addr1.GetValue();
            }

            if (address.Addr2 != null)
            {
                qBAddress.Addr2 = address.Addr2.GetValue();
            }

            if (address.Addr3 != null)
            {
                qBAddress.Addr3 = address.Addr3.GetValue();
            }

            if (address.Addr4 != null)
            {
                qBAddress.Addr4 = address.Addr4.GetValue();
            }

            if (address.Addr5 != null)
            {
                qBAddress.Addr5 = address.Addr5.GetValue();
            }

            if (address.City != null)
            {
                qBAddress.City = address.City.GetValue();
            }

            if (address.State != null)
            {
                qBAddress.State = address.State.GetValue();
            }

            if (address.PostalCode != null)
            {
                qBAddress.PostalCode = address.PostalCode.GetValue();
            }

            if (address.Country != null)
            {
                qBAddress.Country = address.Country.GetValue();
            }

            return qBAddress;
        }

        /// <summary>
        /// The vendor's Name goes into FullName; VendorAddress is copied only when present.
        /// </summary>
        protected QBVendor MapVendorResponseToVendor(IVendorRet vendor)
        {
            QBVendor toVendor = new QBVendor();

            // The null-conditional reads leave a field null when QuickBooks omitted it instead of
            // throwing.
            toVendor.FullName = vendor.Name?.GetValue();

            // IsActive is assigned only when returned, so otherwise it keeps QBVendor's default.
            if (vendor.IsActive != null)
            {
                toVendor.IsActive = vendor.IsActive.GetValue();
            }

            toVendor.FirstName = vendor.FirstName?.GetValue();
            toVendor.MiddleName = vendor.MiddleName?.GetValue();
            toVendor.LastName = vendor.LastName?.GetValue();
            toVendor.EditSequence = vendor.EditSequence?.GetValue();
            toVendor.ListID = vendor.ListID?.GetValue();


            if (vendor.VendorAddress != null)
            {
                toVendor.VendorAddress = GetAddress(vendor.VendorAddress);
            }

            return toVendor;
        }

        public QBCustomer MapCustomerResponseToCustomer(ICustomerRet customer)
        {
            QBCustomer toCustomer = new QBCustomer();

            // Every string field uses ?., so omitted fields become null; IsActive, ParentRef and
            // both addresses are assigned only when present.
            toCustomer.FullName = customer.FullName?.GetValue();
            toCustomer.Salutation = customer.Salutation?.GetValue();
            toCustomer.FirstName = customer.FirstName?.GetValue();
            toCustomer.MiddleName = customer.MiddleName?.GetValue();
            toCustomer.LastName = customer.LastName?.GetValue();
            toCustomer.Suffix = customer.Suffix?.GetValue();
            toCustomer.CompanyName = customer.CompanyName?.GetValue();
            toCustomer.Phone = customer.Phone?.GetValue();
            toCustomer.AltPhone = customer.AltPhone?.GetValue();
            toCustomer.Email = customer.Email?.GetValue();
            toCustomer.Fax = customer.Fax?.GetValue();

            if (customer.IsActive != null)
            {
                toCustomer.IsActive = customer.IsActive.GetValue();
            }

            toCustomer.ListID = customer.ListID?.GetValue();
            toCustomer.EditSequence = customer.EditSequence?.GetValue();
            toCustomer.JobTitle = customer.JobTitle?.GetValue();

            // When QuickBooks reports a parent, GetIdentifier copies its ListID and FullName.
            if (customer.ParentRef != null)
            {
                toCustomer.ParentRef = GetIdentifier(customer.ParentRef);
            }

            if (customer.BillAddress != null)
            {
                toCustomer.BillingAddress = GetAddress(customer.BillAddress);
            }

            if (customer.ShipAddress != null)
            {
                // Billing and shipping addresses are mapped independently, so either can be null
                // while the other is set.
                toCustomer.ShippingAddress = GetAddress(customer.ShipAddress);
            }

            return toCustomer;
        }
    }
}
