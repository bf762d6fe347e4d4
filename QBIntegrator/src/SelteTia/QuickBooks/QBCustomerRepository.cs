/*
 * Sends customer add, modify and query requests to QuickBooks through QBFC message sets and maps
 * the responses back to QBCustomer objects. Each public method gets a session from the injected
 * connection and builds one request into a fresh message set. It runs that set with DoRequests and
 * hands the response set to WalkCustomerQueryRs, the one place where response status is
 * interpreted. The add and modify builders copy the same name, contact and address fields. Only
 * the modify path requires an edit sequence, and only the add path sets the job title and parent
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interop.QBFC15;
using SelteTia.AccountingClient;
using Common;
using SelteTia.Models;
namespace SelteTia.QuickBooks
{
    public class QBCustomerRepository : QBRepositoryBase, ICustomerRepository
    {
        /// <summary>
        /// Source of QBFC sessions; each call asks it for a session instead of this class holding
        /// one between calls.
        /// </summary>
        private Connection.IQuickBooksConnection _QBConnection;
        public QBCustomerRepository(Connection.IQuickBooksConnection qbConnection)
        {
            _QBConnection = qbConnection;
        }
        /// <summary>
        /// Returns the customer that QuickBooks reports after the modify. A rejection with a
        /// positive status code is only logged by WalkCustomerQueryRs, which then yields an empty
        /// list, so the caller gets null instead of an exception.
        /// </summary>
        public QBCustomer UpdateCustomer(QBCustomer party)
        {
            var session = _QBConnection.GetSession();
            var msgSet = session.CreateMsgSetRequest();

            // Throws before DoRequests when the edit sequence is blank, so nothing reaches
            // QuickBooks in that case.
            BuildCustomerUpdateRq(msgSet, party);

            var responseMsgSet = session.DoRequests(msgSet);

            return WalkCustomerQueryRs(responseMsgSet).FirstOrDefault();
        }

        /// <summary>
        /// Follows the same flow as UpdateCustomer with an add request; null comes back when
        /// QuickBooks reports a positive failure status.
        /// </summary>
        public QBCustomer AddCustomer(QBCustomer party)
        {
            var session = _QBConnection.GetSession();
            var msgSet = session.CreateMsgSetRequest();

            BuildCustomerAddRq(msgSet, party);

            var responseMsgSet = session.DoRequests(msgSet);

            return WalkCustomerQueryRs(responseMsgSet).FirstOrDefault();
        }
        /// <summary>
        /// Fills one CustomerMod request from the party. QuickBooks issues the edit sequence each
        /// time the record is read, so party has to come from a recent query; a blank one is
        /// refused here.
        /// </summary>
        private void BuildCustomerUpdateRq(IMsgSetRequest requestMsgSet, QBCustomer party)
        {
            //Set attributes
            var cctm = requestMsgSet.AppendCustomerModRq();
            cctm.Name.SetValue(party.FullName);
            if (String.IsNullOrWhiteSpace(party.EditSequence))
            {
                throw new Exception("Unable to update customer with no edit sequence");
            }
            cctm.EditSequence.SetValue(party.EditSequence);
            // Every update marks the customer active, so modifying an inactive customer
            // reactivates it.
            cctm.IsActive.SetValue(true);

            cctm.CompanyName.SetValue(party.CompanyName);
            cctm.Salutation.SetValue(party.Salutation);
            cctm.FirstName.SetValue(party.FirstName);
            cctm.MiddleName.SetValue(party.MiddleName);
            cctm.LastName.SetValue(party.LastName);

            //Building adress for responsible party
            if (party.BillingAddress != null)
            {
                // A null BillingAddress leaves every bill address field out of the request; the
                // same rule applies to ShippingAddress below.
                cctm.BillAddress.Addr1.SetValue(party.BillingAddress.Addr1);
                cctm.BillAddress.Addr2.SetValue(party.BillingAddress.Addr2);
                cctm.BillAddress.Addr3.SetValue(party.BillingAddress.Addr3);
                cctm.BillAddress.Addr4.SetValue(party.BillingAddress.Addr4);
                cctm.BillAddress.City.SetValue(party.BillingAddress.City);
                cctm.BillAddress.State.SetValue(party.BillingAddress.State);
                cctm.BillAddress.PostalCode.SetValue(party.BillingAddress.PostalCode);
                cctm.BillAddress.Country.SetValue(party.BillingAddress.Country);
            }
            if (party.ShippingAddress != null)
            {
                cctm.ShipAddress.Addr1.SetValue(party.ShippingAddress.Addr1);
                cctm.ShipAddress.Addr2.SetValue(party.ShippingAddress.Addr2);
                cctm.ShipAddress.Addr3.SetValue(party.ShippingAddress.Addr3);
                cctm.ShipAddress.Addr4.SetValue(party.ShippingAddress.Addr4);
                cctm.ShipAddress.City.SetValue(party.ShippingAddress.City);
                cctm.ShipAddress.State.SetValue(party.ShippingAddress.State);
                cctm.ShipAddress.PostalCode.SetValue(party.ShippingAddress.PostalCode);
                cctm.ShipAddress.Country.SetValue(party.ShippingAddress.Country);
            }

            // The contact fields are set on every request, unlike the addresses, which depend on
            // their objects being present.
            cctm.Phone.SetValue(party.Phone);
            cctm.AltPhone.SetValue(party.AltPhone);
            cctm.Fax.SetValue(party.Fax);
            cctm.Email.SetValue(party.Email);
        }

        /// <summary>
        /// Builds the CustomerAdd request with the same name, contact and address mapping as the
        /// update. It sends no edit sequence and adds two optional fields at the end.
        /// </summary>
        private void BuildCustomerAddRq(IMsgSetRequest requestMsgSet, QBCustomer party)
        {
            //Set attributes
            var cctm = requestMsgSet.AppendCustomerAddRq();
            cctm.Name.SetValue(party.FullName);
            cctm.IsActive.SetValue(true);

            cctm.CompanyName.SetValue(party.CompanyName);
            cctm.Salutation.SetValue(party.Salutation);
            cctm.FirstName.SetValue(party.FirstName);
            cctm.MiddleName.SetValue(party.MiddleName);
            cctm.LastName.SetValue(party.LastName);

            //Building adress for responsible party
            if (party.BillingAddress != null)
            {
                cctm.BillAddress.Addr1.SetValue(party.BillingAddress.Addr1);
                cctm.BillAddress.Addr2.SetValue(party.BillingAddress.Addr2);
                cctm.BillAddress.Addr3.SetValue(party.BillingAddress.Addr3);
                cctm.BillAddress.Addr4.SetValue(party.BillingAddress.Addr4);
                cctm.BillAddress.City.SetValue(party.BillingAddress.City);
                cctm.BillAddress.State.SetValue(party.BillingAddress.State);
                cctm.BillAddress.PostalCode.SetValue(party.BillingAddress.PostalCode);
                cctm.BillAddress.Country.SetValue(party.BillingAddress.Country);
            }
            if (party.ShippingAddress != null)
            {
                cctm.ShipAddress.Addr1.SetValue(party.ShippingAddress.Addr1);
                cctm.ShipAddress.Addr2.SetValue(party.ShippingAddress.Addr2);
                cctm.ShipAddress.Addr3.SetValue(party.ShippingAddress.Addr3);
                cctm.ShipAddress.Addr4.SetValue(party.ShippingAddress.Addr4);
                cctm.ShipAddress.City.SetValue(party.ShippingAddress.City);
                cctm.ShipAddress.State.SetValue(party.ShippingAddress.State);
                cctm.ShipAddress.PostalCode.SetValue(party.ShippingAddress.PostalCode);
                cctm.ShipAddress.Country.SetValue(party.ShippingAddress.Country);
            }
            cctm.Phone.SetValue(party.Phone);
            cctm.AltPhone.SetValue(party.AltPhone);
            cctm.Fax.SetValue(party.Fax);
            cctm.Email.SetValue(party.Email);
            if(!string.IsNullOrWhiteSpace(party.CaseNumber))
            {
                // The case number travels in the JobTitle field, and only when it is not blank.
                cctm.JobTitle.SetValue(party.CaseNumber);
            }  
            if (party.ParentRef != null && !string.IsNullOrWhiteSpace(party.ParentRef.FullName))
            {
                // The parent is set by full name only, and only when both the reference and its
                // name are present.
                cctm.ParentRef.FullName.SetValue(party.ParentRef.FullName);
            }
        }

        /// <summary>
        /// Despite the parameter name, the value goes into ListIDList, so this looks up by
        /// QuickBooks list identifier. A failing status is logged and yields an empty list.
        /// </summary>
        public List<QBCustomer> GetCustomerByNameId(string nameId)
        {
            var session = _QBConnection.GetSession();
            var msgSet = session.CreateMsgSetRequest();

            var request = msgSet.AppendCustomerQueryRq();
            // Asks QuickBooks to return metadata along with the customer records.
            request.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);
            request.ORCustomerListQuery.ListIDList.Add(nameId);

            var responseMsgSet = session.DoRequests(msgSet);

            return WalkCustomerQueryRs(responseMsgSet);
        }

        public List<QBCustomer> GetCustomerByName(string Name)
        {
            var session = _QBConnection.GetSession();
            var msgSet = session.CreateMsgSetRequest();

            var request = msgSet.AppendCustomerQueryRq();
            request.metaData.SetValue(ENmetaData.mdMetaDataAndResponseData);
            // A contains match means a fragment such as "son" returns every customer whose name
            // includes it, so callers may get several records and must choose among them.
            request.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
            request.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.Name.SetValue(Name);
            var responseMsgSet = session.DoRequests(msgSet);

            return WalkCustomerQueryRs(responseMsgSet);
        }

        /// <summary>
        /// Iterate through the returned Customers in the response, processing into a List of Customers
        /// </summary>
        /// <param name="responseMsgSet"></param>
        /// <returns></returns>
        private List<QBCustomer> WalkCustomerQueryRs(IMsgSetResponse responseMsgSet)
        {
            List<QBCustomer> result = new List<QBCustomer>();

            // A missing response set or response list gives null, while responses with nothing
            // usable give an empty list; callers can see either.
            if (responseMsgSet == null) return null;
            IResponseList responseList = responseMsgSet.ResponseList;
            if (responseList == null) return null;

            for (int i = 0; i < responseList.Count; i++)
            {
                IResponse response = responseList.GetAt(i);
                // Status 0 with detail is mapped. A positive status is logged and skipped, so the
                // other responses in the set still count. Status 0 without detail, or a negative
                // status, throws.
                if (response.StatusCode == 0 && response.Detail != null)
                {
                    ENResponseType responseType = (ENResponseType)response.Type.GetValue();

                    switch (responseType)
                    {
                        // A query returns a list of records; add and modify each return a single
                        // record, handled by the next case.
                        case ENResponseType.rtCustomerQueryRs:
                            var returnList = (ICustomerRetList)response.Detail;
                            for (int j = 0; j < returnList.Count; j++)
                            {
                                result.Add(MapCustomerResponseToCustomer(returnList.GetAt(j)));
                            }
                            break;
                        case ENResponseType.rtCustomerAddRs:
                        case ENResponseType.rtCustomerModRs:
                            var customerRet = (ICustomerRet)response.Detail;
                            result.Add(MapCustomerResponseToCustomer(customerRet));
                            break;
                        default:
                            // A response of any other type aborts the whole walk, discarding
                            // customers already mapped from earlier responses.
                            throw new Exception(
                                "Unexpected response type when processing customer responses from QuickBooks");
                    }
                }
                else if (response.StatusCode > 0)
                {
                    Log.Error($"CustomerRepository: StatusCode :{response.StatusCode}, Message : {response.StatusMessage}");
                }
                else
                {
                    throw new Exception("Error processing Customer");
                }
            }

            return result;
        }
    }
}
