/*
 * Reads, adds and updates QuickBooks vendors. Each public method gets the shared session from the
 * connection, which opens it if needed. It then builds a message set holding one vendor request,
 * sends it with DoRequests and passes the reply to ProcessVendorResponse. That method turns each
 * successful response into QBVendor objects and sends every other response to HandleErrorResponse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interop.QBFC15;
using QBIntegrator.ClientHelpers.QuickBooks.Connection;
using QBIntegrator.Models.Interfaces.Repositories;
using SelteTia.Logging;
using SelteTia.Models.Quickbooks;

namespace QBIntegrator.ClientHelpers.QuickBooks
{
    public class QBVendorRepository : QBRepositoryBase, IVendorRepository
    {
        readonly IQuickBooksConnection _QBConnection;
        private readonly IGlobalLogger _globalLogger;

        public QBVendorRepository(IQuickBooksConnection qbConnection, IGlobalLogger globalLogger) : base(globalLogger)
        {
            _QBConnection = qbConnection;
            _globalLogger = globalLogger;
        }

        /// <summary>
        /// Matches by "contains" on the name, so "Acme" finds both "Acme Supply" and "The Acme Co";
        /// the result can hold several vendors.
        /// </summary>
        public List<QBVendor> GetVendorByFullName(string fullname)
        {
            _globalLogger.Info("GetVendorByFullName - " + fullname, null);
            // CreateRequestToGetVendorByFullName calls GetSession again; once connected, that
            // second call returns the same manager without reopening.
            var session = _QBConnection.GetSession();
            var requestMsgSet = CreateRequestToGetVendorByFullName(fullname);
            return ProcessVendorResponse(session.DoRequests(requestMsgSet));
        }

        /// <summary>
        /// Looks up one vendor by its QuickBooks ListID; the result is a list only because the
        /// response handling is shared.
        /// </summary>
        public List<QBVendor> GetVendorByListId(string listId)
        {
            _globalLogger.Info("GetVendorByListId - " + listId, null);
            var session = _QBConnection.GetSession();
            var requestMsgSet = CreateRequestToGetVendorByListId(listId);
            return ProcessVendorResponse(session.DoRequests(requestMsgSet));
        }

        /// <summary>
        /// The add response carries one vendor record, so a successful call returns a one-item list
        /// holding the vendor as QuickBooks stored it.
        /// </summary>
        public List<QBVendor> AddVendor(QBVendor qBVendor)
        {
            var session = _QBConnection.GetSession();
            var requestMsgSet = session.CreateMsgSetRequest();
            BuildVendorAddRq(requestMsgSet, qBVendor);
            return ProcessVendorResponse(session.DoRequests(requestMsgSet));
        }

        /// <summary>
        /// FirstOrDefault gives null when the response produced no vendor.
        /// </summary>
        public QBVendor UpdateVendor(QBVendor provider)
        {
            var session = _QBConnection.GetSession();
            var requestMsgSet = session.CreateMsgSetRequest();
            BuildVendorUpdateRq(requestMsgSet, provider);
            return ProcessVendorResponse(session.DoRequests(requestMsgSet)).FirstOrDefault();
        }

        #region Private Helpers
        private IMsgSetRequest CreateRequestToGetVendorByFullName(string fullname)
        {
            var request = _QBConnection.GetSession().CreateMsgSetRequest();
            var queryVendor = request.AppendVendorQueryRq();
            // Asks QuickBooks to return metadata, such as the match count, along with the vendor
            // records.
            queryVendor.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);
            queryVendor.ORVendorListQuery.VendorListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
            queryVendor.ORVendorListQuery.VendorListFilter.ORNameFilter.NameFilter.Name.SetValue(fullname);
            return request;
        }

        private IMsgSetRequest CreateRequestToGetVendorByListId(string listId)
        {
            var request = _QBConnection.GetSession().CreateMsgSetRequest();
            var queryVendor = request.AppendVendorQueryRq();
            queryVendor.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);
            // ListIDList accepts several IDs; only one is added here.
            queryVendor.ORVendorListQuery.ListIDList.Add(listId);
            return request;
        }

        /// <summary>
        /// Copies the model into a VendorAdd request. Each address block is filled only when its
        /// model address is non-null, and its Note is sent as an empty string.
        /// </summary>
        private static void BuildVendorAddRq(IMsgSetRequest requestMsgSet, QBVendor qBVendor)
        {
            var vendor = requestMsgSet.AppendVendorAddRq();
            // The model's FullName becomes the vendor's Name in QuickBooks.
            vendor.Name.SetValue(qBVendor.FullName);
            vendor.IsActive.SetValue(qBVendor.IsActive);
            vendor.CompanyName.SetValue(qBVendor.CompanyName);
            vendor.Salutation.SetValue(qBVendor.Salutation);
            vendor.FirstName.SetValue(qBVendor.FirstName);
            vendor.MiddleName.SetValue(qBVendor.MiddleName);
            vendor.LastName.SetValue(qBVendor.LastName);
            vendor.JobTitle.SetValue(qBVendor.JobTitle);

            // With a null address, none of its fields are set, so the address is left out of the
            // request.
            if (qBVendor.VendorAddress != null)
            {
                vendor.VendorAddress.Addr1.SetValue(qBVendor.VendorAddress.Addr1);
                vendor.VendorAddress.Addr2.SetValue(qBVendor.VendorAddress.Addr2);
                vendor.VendorAddress.Addr3.SetValue(qBVendor.VendorAddress.Addr3);
                vendor.VendorAddress.Addr4.SetValue(qBVendor.VendorAddress.Addr4);
                vendor.VendorAddress.Addr5.SetValue(qBVendor.VendorAddress.Addr5);
                vendor.VendorAddress.City.SetValue(qBVendor.VendorAddress.City);
                vendor.VendorAddress.State.SetValue(qBVendor.VendorAddress.State);
                vendor.VendorAddress.PostalCode.SetValue(qBVendor.VendorAddress.PostalCode);
                vendor.VendorAddress.Country.SetValue(qBVendor.VendorAddress.Country);
                vendor.VendorAddress.Note.SetValue(string.Empty);
            }

            if (qBVendor.ShippingAddress != null)
            {
                vendor.ShipAddress.Addr1.SetValue(qBVendor.ShippingAddress.Addr1);
                vendor.ShipAddress.Addr2.SetValue(qBVendor.ShippingAddress.Addr2);
                vendor.ShipAddress.Addr3.SetValue(qBVendor.ShippingAddress.Addr3);
                vendor.ShipAddress.Addr4.SetValue(qBVendor.ShippingAddress.Addr4);
                vendor.ShipAddress.Addr5.SetValue(qBVendor.ShippingAddress.Addr5);
                vendor.ShipAddress.City.SetValue(qBVendor.ShippingAddress.City);
                vendor.ShipAddress.State.SetValue(qBVendor.ShippingAddress.State);
                vendor.ShipAddress.PostalCode.SetValue(qBVendor.ShippingAddress.PostalCode);
                vendor.ShipAddress.Country.SetValue(qBVendor.ShippingAddress.Country);
                vendor.ShipAddress.Note.SetValue(string.Empty);
            }

            vendor.Phone.SetValue(qBVendor.Phone);
            vendor.AltPhone.SetValue(qBVendor.AltPhone);
            vendor.Fax.SetValue(qBVendor.Fax);
            vendor.Email.SetValue(qBVendor.Email);
            vendor.TaxRegistrationNumber.SetValue(qBVendor.TaxRegistrationNumber);

            return;
        }

        /// <summary>
        /// Builds a VendorMod request. QuickBooks identifies the vendor by ListID and accepts the
        /// change only if EditSequence matches the value it currently holds, so both must come from
        /// a recent query.
        /// </summary>
        private void BuildVendorUpdateRq(IMsgSetRequest requestMsgSet, QBVendor provider)
        {
            // The request is added before the check below; if the check throws, the exception
            // leaves UpdateVendor before DoRequests, so the message set is never sent.
            var vendor = requestMsgSet.AppendVendorModRq();

            if (string.IsNullOrWhiteSpace(provider.EditSequence) || string.IsNullOrWhiteSpace(provider.ListID))
            {
                throw new Exception("Unable to update vendor with no Quickbooks Id");
            }

            vendor.ListID.SetValue(provider.ListID);
            // Name comes from FullName here as well, so changing FullName renames the vendor.
            vendor.Name.SetValue(provider.FullName);
            vendor.EditSequence.SetValue(provider.EditSequence);
            // Updates write the model's IsActive value.
            vendor.IsActive.SetValue(provider.IsActive);
            vendor.CompanyName.SetValue(provider.CompanyName);
            vendor.Salutation.SetValue(provider.Salutation);
            vendor.FirstName.SetValue(provider.FirstName);
            vendor.MiddleName.SetValue(provider.MiddleName);
            vendor.LastName.SetValue(provider.LastName);
            vendor.JobTitle.SetValue(provider.JobTitle);

            // The address blocks follow the same null rules as BuildVendorAddRq.
            if (provider.VendorAddress != null)
            {
                vendor.VendorAddress.Addr1.SetValue(provider.VendorAddress.Addr1);
                vendor.VendorAddress.Addr2.SetValue(provider.VendorAddress.Addr2);
                vendor.VendorAddress.Addr3.SetValue(provider.VendorAddress.Addr3);
                vendor.VendorAddress.Addr4.SetValue(provider.VendorAddress.Addr4);
                vendor.VendorAddress.Addr5.SetValue(provider.VendorAddress.Addr5);
                vendor.VendorAddress.City.SetValue(provider.VendorAddress.City);
                vendor.VendorAddress.State.SetValue(provider.VendorAddress.State);
                vendor.VendorAddress.PostalCode.SetValue(provider.VendorAddress.PostalCode);
                vendor.VendorAddress.Country.SetValue(provider.VendorAddress.Country);
                vendor.VendorAddress.Note.SetValue(string.Empty);
            }

            if (provider.ShippingAddress != null)
            {
                vendor.ShipAddress.Addr1.SetValue(provider.ShippingAddress.Addr1);
                vendor.ShipAddress.Addr2.SetValue(provider.ShippingAddress.Addr2);
                vendor.ShipAddress.Addr3.SetValue(provider.ShippingAddress.Addr3);
                vendor.ShipAddress.Addr4.SetValue(provider.ShippingAddress.Addr4);
                vendor.ShipAddress.Addr5.SetValue(provider.ShippingAddress.Addr5);
                vendor.ShipAddress.City.SetValue(provider.ShippingAddress.City);
                vendor.ShipAddress.State.SetValue(provider.ShippingAddress.State);
                vendor.ShipAddress.PostalCode.SetValue(provider.ShippingAddress.PostalCode);
                vendor.ShipAddress.Country.SetValue(provider.ShippingAddress.Country);
                vendor.ShipAddress.Note.SetValue(string.Empty);
            }

            vendor.Phone.SetValue(provider.Phone);
            vendor.AltPhone.SetValue(provider.AltPhone);
            vendor.Fax.SetValue(provider.Fax);
            vendor.Email.SetValue(provider.Email);
            vendor.TaxRegistrationNumber.SetValue(provider.TaxRegistrationNumber);
            return;
        }

        /// <summary>
        /// Returns an empty list when the response set or its list is null. Otherwise it checks
        /// each response in order.
        /// </summary>
        private List<QBVendor> ProcessVendorResponse(IMsgSetResponse responseMsgSet)
        {
            List<QBVendor> vendors = new List<QBVendor>();
            if (responseMsgSet == null) return vendors;
            IResponseList responseList = responseMsgSet.ResponseList;
            if (responseList == null) return vendors;

            //if we sent only one request, there is only one response, we'll walk the list for this sample
            for (int i = 0; i < responseList.Count; i++)
            {
                // Only a response with the OK status and a non-null Detail is mapped. Any other
                // status, including warnings, or a null Detail goes to HandleErrorResponse.
                IResponse response = responseList.GetAt(i);
                //check the status code of the response, 0=ok, >0 is warning
                if (response.StatusCode == SelteTia.Common.StatusCodeOK && response.Detail != null)
                {
                    // Type holds an integer, which is cast to the enum to pick how Detail is read.
                    ENResponseType responseType = (ENResponseType)response.Type.GetValue();
                    switch (responseType)
                    {
                        // Add and modify responses carry a single vendor record, so each adds one
                        // item.
                        case ENResponseType.rtVendorAddRs:
                        case ENResponseType.rtVendorModRs:
                            {
                                IVendorRet vendorRet = (IVendorRet)response.Detail;
                                vendors.Add(MapVendorResponseToVendor(vendorRet));

                                break;
                            }
                        case ENResponseType.rtVendorQueryRs:
                            {
                                //expected response from our request

                                IVendorRetList vendorRetList = (IVendorRetList)response.Detail;

                                // A query with zero matches adds nothing, so the caller gets an
                                // empty list.
                                for (int j = 0; j < vendorRetList.Count; j++)
                                {
                                    vendors.Add(MapVendorResponseToVendor(vendorRetList.GetAt(j)));
                                }

                                break;
                            }
                        // Any other response type, such as one from a request not built in this
                        // class, stops processing with an exception.
                        default:
                            throw new Exception("Unexpected response type when processing vendor responses from QuickBooks");
                    }
                }
                else
                {
                    // Passes the entity label "Vendor" and QuickBooks' status message with the
                    // response.
                    HandleErrorResponse(response, "Vendor", response.StatusMessage);
                }

            }
            return vendors;
        }

        #endregion
    }
}
