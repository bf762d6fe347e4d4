using Interop.QBFC15;
using SelteTia.Models;

namespace SelteTia.QuickBooks
{
    /// <summary>
    /// Shared mapping from QBFC response objects to model types; absent QBFC fields come back null
    /// and are left unset.
    /// </summary>
    public class QBRepositoryBase
    {
        /// <summary>
        /// qBBaseRef itself must not be null; only its ListID and FullName may be absent.
        /// </summary>
        protected QBIdentifier GetIdentifier(IQBBaseRef qBBaseRef)
        {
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

        /// <summary>
        /// The caller must check that address is not null; each line is copied only when present.
        /// </summary>
        protected SelteTia.Models.QBAddress GetAddress(IAddress address)
        {
            SelteTia.Models.QBAddress qBAddress = new SelteTia.Models.QBAddress();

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
        /// The vendor's Name goes into FullName. Addresses gets at most one entry, from
        /// VendorAddress, so Addresses must already be initialized by ACVendor.
        /// </summary>
        protected ACVendor MapVendorResponseToVendor(IVendorRet vendor)
        {
            ACVendor toVendor = new ACVendor();

            toVendor.FullName = vendor.Name?.GetValue();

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
                ACAddress address = new ACAddress();

                address.Address1 = vendor.VendorAddress.Addr1?.GetValue();
                address.Address2 = vendor.VendorAddress.Addr2?.GetValue();
                address.Address3 = vendor.VendorAddress.Addr3?.GetValue();
                address.Address4 = vendor.VendorAddress.Addr4?.GetValue();
                address.Address5 = vendor.VendorAddress.Addr5?.GetValue();
                address.City = vendor.VendorAddress.City?.GetValue();
                address.State = vendor.VendorAddress.State?.GetValue();
                address.PostalCode = vendor.VendorAddress.PostalCode?.GetValue();
                address.Country = vendor.VendorAddress.Country?.GetValue();
                address.Note = vendor.VendorAddress.Note?.GetValue();

                toVendor.Addresses.Add(address);
            }

            return toVendor;
        }

        /// <summary>
        /// Unlike the vendor mapping, FullName comes from the customer's FullName, which includes
        /// any parent job path.
        /// </summary>
        public QBCustomer MapCustomerResponseToCustomer(ICustomerRet customer)
        {
            QBCustomer toCustomer = new QBCustomer();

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

            // Addresses stay null when QuickBooks omits them, rather than being set to empty
            // objects.
            if (customer.BillAddress != null)
            {
                toCustomer.BillingAddress = GetAddress(customer.BillAddress);
            }

            if (customer.ShipAddress != null)
            {
                toCustomer.ShippingAddress = GetAddress(customer.ShipAddress);
            }

            return toCustomer;
        }
    }
}
