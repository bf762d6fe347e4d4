/*
 * Creates, updates and looks up QuickBooks customers through QBFC message sets. Each public method
 * takes a session from the injected connection, appends one customer request (add, modify or
 * query) to a new request set, runs it with DoRequests, and passes the response to one of two
 * walkers. WalkCustomerQueryRs turns add, modify and query replies into a flat list.
 * WalkCustomerQueryRsWithToken serves the paged modified-date query and also returns the iterator
 * id for the next page. Both map each customer with MapCustomerResponseToCustomer and send failed
 * responses to the base HandleErrorResponse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using QBIntegrator.ClientHelpers.QuickBooks.Connection;
using QBIntegrator.Models.Enums;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Models.Valravik;
using SelteTia.Logging;
using SelteTia.Models.Quickbooks;
using Interop.QBFC15;

namespace QBIntegrator.ClientHelpers.QuickBooks
{
    public class QBCustomerRepository : QBRepositoryBase, ICustomerRepository
    {
        /// <summary>
        /// A session is requested from this connection at the start of every public call; the
        /// repository keeps no session field of its own.
        /// </summary>
        private readonly IQuickBooksConnection _QBConnection;

        /// <summary>
        /// Kept here as well as passed to the base, so the walkers and lookups can log ids, status
        /// codes, response types and counts.
        /// </summary>
        private readonly IGlobalLogger _globalLogger;

        public QBCustomerRepository(IQuickBooksConnection qbConnection, IGlobalLogger globalLogger) : base(globalLogger)
        {
            _QBConnection = qbConnection;
            _globalLogger = globalLogger;
        }

        /// <summary>
        /// Sends a customer modify request and returns the customer QuickBooks sends back, taken as
        /// the first entry that WalkCustomerQueryRs produces.
        /// </summary>
        public QBCustomer UpdateCustomer(QBCustomer party)
        {
            var session = _QBConnection.GetSession();

            IMsgSetRequest requestMsgSet = session.CreateMsgSetRequest();

            BuildCustomerUpdateRq(requestMsgSet, party);

            IMsgSetResponse responseMsgSet = session.DoRequests(requestMsgSet);

            return WalkCustomerQueryRs(responseMsgSet).FirstOrDefault();
        }

        public QBCustomer AddCustomer(QBCustomer party)
        {
            IQuickBooksSessionManager session = _QBConnection.GetSession();

            IMsgSetRequest requestMsgSet = session.CreateMsgSetRequest();

            BuildCustomerAddRq(requestMsgSet, party);

            IMsgSetResponse responseMsgSet = session.DoRequests(requestMsgSet);

            return WalkCustomerQueryRs(responseMsgSet).FirstOrDefault();
        }

        private void BuildCustomerUpdateRq(IMsgSetRequest requestMsgSet, QBCustomer party)
        {
            var customerMod = requestMsgSet.AppendCustomerModRq();

            // Both the ListID and the EditSequence must be present. If either is blank, the method
            // throws a ValidationException before DoRequests is ever called.
            if (string.IsNullOrWhiteSpace(party.EditSequence) || string.IsNullOrWhiteSpace(party.ListID))
                throw new ValidationException("Unable to update customer with Quickbooks Id");

            customerMod.ListID.SetValue(party.ListID);
            customerMod.EditSequence.SetValue(party.EditSequence);
            customerMod.Name.SetValue(party.FullName);
            // Every update marks the customer active, so updating an inactive customer also
            // reactivates it.
            customerMod.IsActive.SetValue(true);
            customerMod.CompanyName.SetValue(party.CompanyName);
            customerMod.Salutation.SetValue(party.Salutation);
            customerMod.FirstName.SetValue(party.FirstName);
            customerMod.MiddleName.SetValue(party.MiddleName);
            customerMod.LastName.SetValue(party.LastName);

            // Address blocks are written only when the model has them; a null address leaves that
            // block out of the modify request.
            if (party.BillingAddress != null)
            {
                customerMod.BillAddress.Addr1.SetValue(party.BillingAddress.Addr1);
                customerMod.BillAddress.Addr2.SetValue(party.BillingAddress.Addr2);
                customerMod.BillAddress.Addr3.SetValue(party.BillingAddress.Addr3);
                customerMod.BillAddress.Addr4.SetValue(party.BillingAddress.Addr4);
                customerMod.BillAddress.City.SetValue(party.BillingAddress.City);
                customerMod.BillAddress.State.SetValue(party.BillingAddress.State);
                customerMod.BillAddress.PostalCode.SetValue(party.BillingAddress.PostalCode);
                customerMod.BillAddress.Country.SetValue(party.BillingAddress.Country);
            }

            if (party.ShippingAddress != null)
            {
                customerMod.ShipAddress.Addr1.SetValue(party.ShippingAddress.Addr1);
                customerMod.ShipAddress.Addr2.SetValue(party.ShippingAddress.Addr2);
                customerMod.ShipAddress.Addr3.SetValue(party.ShippingAddress.Addr3);
                customerMod.ShipAddress.Addr4.SetValue(party.ShippingAddress.Addr4);
                customerMod.ShipAddress.City.SetValue(party.ShippingAddress.City);
                customerMod.ShipAddress.State.SetValue(party.ShippingAddress.State);
                customerMod.ShipAddress.PostalCode.SetValue(party.ShippingAddress.PostalCode);
                customerMod.ShipAddress.Country.SetValue(party.ShippingAddress.Country);
            }
            
            // Contact fields are set unconditionally, unlike the two address blocks above.
            customerMod.Phone.SetValue(party.Phone);
            customerMod.AltPhone.SetValue(party.AltPhone);
            customerMod.Fax.SetValue(party.Fax);
            customerMod.Email.SetValue(party.Email);

        }

        /// <summary>
        /// Builds a customer add request. Unlike the modify request, it sets no ListID or
        /// EditSequence and needs no validation before building.
        /// </summary>
        private void BuildCustomerAddRq(IMsgSetRequest requestMsgSet, QBCustomer party)
        {
            var customerAdd = requestMsgSet.AppendCustomerAddRq();

            customerAdd.Name.SetValue(party.FullName);
            customerAdd.IsActive.SetValue(true);
            customerAdd.CompanyName.SetValue(party.CompanyName);
            customerAdd.Salutation.SetValue(party.Salutation);
            customerAdd.FirstName.SetValue(party.FirstName);
            customerAdd.MiddleName.SetValue(party.MiddleName);
            customerAdd.LastName.SetValue(party.LastName);

            if (party.BillingAddress != null)
            {
                customerAdd.BillAddress.Addr1.SetValue(party.BillingAddress.Addr1);
                customerAdd.BillAddress.Addr2.SetValue(party.BillingAddress.Addr2);
                customerAdd.BillAddress.Addr3.SetValue(party.BillingAddress.Addr3);
                customerAdd.BillAddress.Addr4.SetValue(party.BillingAddress.Addr4);
                customerAdd.BillAddress.City.SetValue(party.BillingAddress.City);
                customerAdd.BillAddress.State.SetValue(party.BillingAddress.State);
                customerAdd.BillAddress.PostalCode.SetValue(party.BillingAddress.PostalCode);
                customerAdd.BillAddress.Country.SetValue(party.BillingAddress.Country);
            }

            if (party.ShippingAddress != null)
            {
                customerAdd.ShipAddress.Addr1.SetValue(party.ShippingAddress.Addr1);
                customerAdd.ShipAddress.Addr2.SetValue(party.ShippingAddress.Addr2);
                customerAdd.ShipAddress.Addr3.SetValue(party.ShippingAddress.Addr3);
                customerAdd.ShipAddress.Addr4.SetValue(party.ShippingAddress.Addr4);
                customerAdd.ShipAddress.City.SetValue(party.ShippingAddress.City);
                customerAdd.ShipAddress.State.SetValue(party.ShippingAddress.State);
                customerAdd.ShipAddress.PostalCode.SetValue(party.ShippingAddress.PostalCode);
                customerAdd.ShipAddress.Country.SetValue(party.ShippingAddress.Country);
            }


            customerAdd.Phone.SetValue(party.Phone);
            customerAdd.AltPhone.SetValue(party.AltPhone);
            customerAdd.Fax.SetValue(party.Fax);
            customerAdd.Email.SetValue(party.Email);

            // A non-blank case number is stored in the JobTitle field of the new customer.
            if (!string.IsNullOrWhiteSpace(party.CaseNumber))
                customerAdd.JobTitle.SetValue(party.CaseNumber);

            // A parent is set only when the reference exists and names a parent, and it is matched
            // by full name rather than by ListID.
            if (party.ParentRef != null && !string.IsNullOrWhiteSpace(party.ParentRef.FullName))
                customerAdd.ParentRef.FullName.SetValue(party.ParentRef.FullName);
        }

        /// <summary>
        /// Queries by one ListID and logs that id first. It returns a list because it shares
        /// WalkCustomerQueryRs with the other queries.
        /// </summary>
        public List<QBCustomer> GetCustomerByListId(string listId)
        {
            _globalLogger.Info("GetCustomerByListId : " + listId);

            IQuickBooksSessionManager sessionManager = _QBConnection.GetSession();
            IMsgSetRequest requestMsgSet = sessionManager.CreateMsgSetRequest();

            var customerListRequest = requestMsgSet.AppendCustomerQueryRq();
            
            // Asks for metadata together with the customer data in the reply.
            customerListRequest.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);

            customerListRequest.ORCustomerListQuery.ListIDList.Add(listId);

            IMsgSetResponse responseMsgSet = sessionManager.DoRequests(requestMsgSet);

            return (WalkCustomerQueryRs(responseMsgSet));
        }

        /// <summary>
        /// Works like GetCustomerByListId but puts every id into a single query, so all matching
        /// customers come back in one response.
        /// </summary>
        public List<QBCustomer> GetCustomerByListIds(List<string> listIds)
        {
            IQuickBooksSessionManager sessionManager = _QBConnection.GetSession();
            IMsgSetRequest requestMsgSet = sessionManager.CreateMsgSetRequest();

            var customerListRequest = requestMsgSet.AppendCustomerQueryRq();

            customerListRequest.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);

            foreach (string listId in listIds)
            {
                customerListRequest.ORCustomerListQuery.ListIDList.Add(listId);
            }

            IMsgSetResponse responseMsgSet = sessionManager.DoRequests(requestMsgSet);

            return (WalkCustomerQueryRs(responseMsgSet));
        }

        public List<QBCustomer> GetCustomerByName(string Name)
        {
            _globalLogger.Info("GetCustomerByName - " + Name);

            IQuickBooksSessionManager sessionManager = _QBConnection.GetSession();
            IMsgSetRequest requestMsgSet = sessionManager.CreateMsgSetRequest();

            var customerListRequest = requestMsgSet.AppendCustomerQueryRq();
            
            customerListRequest.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData); 
            // mcContains matches the text anywhere in the name, so one call can return several
            // customers; for example, "Smith" matches both "Ann Smith" and "Smithers Ltd".
            customerListRequest.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
            customerListRequest.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.Name.SetValue(Name);

            IMsgSetResponse responseMsgSet = sessionManager.DoRequests(requestMsgSet);

            return WalkCustomerQueryRs(responseMsgSet);
        }

        /// <summary>
        /// Fetches one page of up to 50 customers, active and inactive alike, filtered from
        /// LastModifiedDate. Pass a null or blank iteratorId to start a new iteration, or pass the
        /// token from the previous page to continue it.
        /// </summary>
        public ListContinuationTokenModel<QBCustomer> GetCustomesByModifiedDate(
            DateTime LastModifiedDate, string iteratorId)
        {
            _globalLogger.Info(string.Format("GetCustomesByModifiedDate - {0}",LastModifiedDate));
            var session = _QBConnection.GetSession();

            IMsgSetRequest requestMsgSet = session.CreateMsgSetRequest();

            var customerQueryRq = requestMsgSet.AppendCustomerQueryRq();

            // Defaults to starting a new iterator; a supplied id switches the request to continue
            // that iterator instead.
            customerQueryRq.iterator.SetValue(ENiterator.itStart);
            if (!string.IsNullOrWhiteSpace(iteratorId))
            {
                customerQueryRq.iteratorID.SetValue(iteratorId);
                customerQueryRq.iterator.SetValue(ENiterator.itContinue);
            }
            customerQueryRq.ORCustomerListQuery.CustomerListFilter.MaxReturned.SetValue(50);
            customerQueryRq.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);
            customerQueryRq.ORCustomerListQuery.CustomerListFilter.FromModifiedDate.SetValue(LastModifiedDate, false);
            customerQueryRq.ORCustomerListQuery.CustomerListFilter.ActiveStatus.SetValue(ENActiveStatus.asAll);

            IMsgSetResponse responseMsgSet = session.DoRequests(requestMsgSet);

            return WalkCustomerQueryRsWithToken(responseMsgSet);
        }

        /// <summary>
        /// Unlike WalkCustomerQueryRs, this reads only customer query replies. Other successful
        /// response types are passed over rather than thrown.
        /// </summary>
        private ListContinuationTokenModel<QBCustomer> WalkCustomerQueryRsWithToken(IMsgSetResponse responseMsgSet)
        {
            ListContinuationTokenModel<QBCustomer> queryResult = new ListContinuationTokenModel<QBCustomer>();

            // A missing response or response list yields null, not an empty page, so callers must
            // check for null before reading Results.
            if (responseMsgSet == null) return (null);
            IResponseList responseList = responseMsgSet.ResponseList;
            if (responseList == null) return (null);

            for (int i = 0; i < responseList.Count; i++)
            {
                IResponse response = responseList.GetAt(i);
                _globalLogger.Info(string.Format("Customer Query Response Status Code : {0}", response.StatusCode));

                if (response.StatusCode == SelteTia.Common.StatusCodeOK && response.Detail != null)
                    {
                        ENResponseType responseType = (ENResponseType)response.Type.GetValue();
                        _globalLogger.Info("Customer Query Response Type: " + responseType.ToString());

                        if (responseType == ENResponseType.rtCustomerQueryRs)
                        {
                        // The iterator id becomes the token only while records remain. For
                        // example, 120 matching customers come back in pages of 50, 50 and 20 with
                        // remaining counts 70, 20 and 0, so the third page returns an empty token
                        // to mark the end.
                        queryResult.ContinuationToken = !string.IsNullOrWhiteSpace(response.iteratorID) && response.iteratorRemainingCount != 0 ? response.iteratorID : string.Empty;
                            ICustomerRetList CustomerRetList = (ICustomerRetList)response.Detail;

                            for (int j = 0; j < CustomerRetList.Count; j++)
                            {
                                queryResult.Results.Add(MapCustomerResponseToCustomer(CustomerRetList.GetAt(j)));
                            }
                    }
                }
                else
                {
                    //we want to check if it's a quickbooks error (for response to check it's up to date)
                    //instead of letting it blow up as a server error (in the object repo)
                    this.HandleErrorResponse(response,"Customer",response.StatusMessage);
                }

            }
            return queryResult;
        }

        /// <summary>
        /// Collects customers from every response, in order, into one list. A missing response or
        /// response list gives null instead of an empty list.
        /// </summary>
        private List<QBCustomer> WalkCustomerQueryRs(IMsgSetResponse responseMsgSet)
        {
            List <QBCustomer> queryResult = new List<QBCustomer>();

            if (responseMsgSet == null) return (null);
            IResponseList responseList = responseMsgSet.ResponseList;
            if (responseList == null) return (null);

            for (int i = 0; i < responseList.Count; i++)
            {
                IResponse response = responseList.GetAt(i);
                _globalLogger.Info(string.Format("Customer Query Response Status Code : {0}",response.StatusCode));

                // Only an OK status with a detail is mapped; any other response goes to
                // HandleErrorResponse along with its status message.
                if (response.StatusCode == SelteTia.Common.StatusCodeOK && response.Detail != null)
                {
                    ENResponseType responseType = (ENResponseType)response.Type.GetValue();
                    _globalLogger.Info("Customer Query Response Type: " + responseType.ToString());
                    switch (responseType)
                    {
                        case ENResponseType.rtCustomerQueryRs:
                            //upcast to more specific type here, this is safe because we checked with response type
                            ICustomerRetList CustomerRetList = (ICustomerRetList)response.Detail;
                            _globalLogger.Info(string.Format("Customer Query Customer Ret List returned : {0} Customers",CustomerRetList.Count));
                            for (int j = 0; j < CustomerRetList.Count; j++)
                            {
                                queryResult.Add(MapCustomerResponseToCustomer(CustomerRetList.GetAt(j)));
                            }
                            break;
                        // Add and modify replies carry a single customer rather than a list, so
                        // each such response adds exactly one entry.
                        case ENResponseType.rtCustomerAddRs:
                        case ENResponseType.rtCustomerModRs:
                            ICustomerRet customerRet = (ICustomerRet)response.Detail;
                            queryResult.Add(MapCustomerResponseToCustomer(customerRet));
                            break;
                        // Any other successful response type stops processing with an exception,
                        // discarding the customers collected so far.
                        default:
                            throw new Exception("Unexpected response type when processing customer responses from QuickBooks");
                    }

                    
                }
                else
                {
                    //we want to check if it's a quickbooks error (for response to check it's up to date)
                    //instead of letting it blow up as a server error (in the object repo)
                    this.HandleErrorResponse(response,"Customer",response.StatusMessage);
                }

            }

            return queryResult;
        }
    }
}
