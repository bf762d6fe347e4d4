/*
 * Looks up a QuickBooks entity by list ID and maps each returned customer or vendor record into a
 * QBEntity. FindEntityByID sends one entity query in its own request set, WalkEntityQueryRs picks
 * out the entity query responses, WalkOR goes through the returned records, and ProcessEntityRet
 * fills in the customer part, the vendor part or both, using mapping methods of the base class.
 */
using Interop.QBFC15;
using QBIntegrator.ClientHelpers.QuickBooks.Connection;
using QBIntegrator.Models.Interfaces.Repositories;
using SelteTia.Logging;
using SelteTia.Models.Quickbooks;
using System.Collections.Generic;

namespace QBIntegrator.ClientHelpers.QuickBooks
{
    public class QBEntityRepository : QBRepositoryBase, IEntityRepository
    {
        private IQuickBooksConnection _qBConnection;
        private ICustomerRepository _customerRepository;
        private IVendorRepository _vendorRepository;

        public QBEntityRepository(IQuickBooksConnection qBConnection, ICustomerRepository customerRepository, IVendorRepository vendorRepository, IGlobalLogger globalLogger) : base(globalLogger)
        {
            _qBConnection = qBConnection;
            _customerRepository = customerRepository;
            _vendorRepository = vendorRepository;
        }
        /// <summary>
        /// Get entity using list ID
        /// </summary>
        /// <param name="entityId"></param>
        /// <returns></returns>
        public List<SelteTia.Models.Quickbooks.QBEntity> FindEntityByID(string entityId)
        {
            var manager = _qBConnection.GetSession();
            var oRequestMessage = manager.CreateMsgSetRequest();
            IEntityQuery entityQuery = oRequestMessage.AppendEntityQueryRq();
            entityQuery.ORListQuery.ListIDList.Add(entityId);

            var oResponseFromManager = manager.DoRequests(oRequestMessage);
            var lstResults = WalkEntityQueryRs(oResponseFromManager);
            return lstResults;
        }


        #region Walk Entity Query Responses

        /// <summary>
        /// Walk through the Msg Set Response after sending a request to query entity
        /// </summary>
        /// <param name="responseMsgSet"></param>
        /// <returns></returns>
        private List<SelteTia.Models.Quickbooks.QBEntity> WalkEntityQueryRs(IMsgSetResponse responseMsgSet)
        {
            List<SelteTia.Models.Quickbooks.QBEntity> lstResults = new();

            if (responseMsgSet == null)
                return lstResults;

            IResponseList responseList = responseMsgSet.ResponseList;
            if (responseList == null)
                return lstResults;

            for (int i = 0; i < responseList.Count; i++)
            {
                var thisResponse = responseList.GetAt(i);
                // Any status code of zero or above with detail is read, not only zero; other
                // responses are skipped without logging.
                if (thisResponse.StatusCode >= 0 && thisResponse.Detail != null)
                {
                    if (thisResponse.Type.GetValue() == (int)ENResponseType.rtEntityQueryRs)
                    {
                        IOREntityRetList oOREntityRetList = (IOREntityRetList)thisResponse.Detail;
                        // Each matching response replaces the list rather than adding to it, so
                        // when several responses match, only the last one's entities are returned.
                        lstResults = WalkOR(oOREntityRetList);
                    }
                }
            }

            return lstResults;
        }//end of WalkEntityQueryRs

        /// <summary>
        /// Walk through the EntityQueryRs response that is sent for both or either Vendor and Customer
        /// </summary>
        /// <param name="OR"></param>
        /// <returns></returns>
        private List<SelteTia.Models.Quickbooks.QBEntity> WalkOR(IOREntityRetList OR)
        {
            List<SelteTia.Models.Quickbooks.QBEntity> lstOROR = new();

            // A null record list gives an empty list, and null records inside it are skipped.
            if (OR == null)
                return lstOROR;

            for (int i = 0; i < OR.Count; i++)
            {
                var hOR = OR.GetAt(i);
                if (hOR == null)
                    continue;
                lstOROR.Add(ProcessEntityRet(hOR));
            }

            return lstOROR;
        }//End of WalkOR

        /// <summary>
        /// Processes the Customer and Vendor responses
        /// </summary>
        /// <param name="OR"></param>
        /// <returns></returns>
        private SelteTia.Models.Quickbooks.QBEntity ProcessEntityRet(IOREntityRet OR)
        {
            // A record may carry a customer, a vendor or both; a part that is absent stays at the
            // model's default.
            var entity = new SelteTia.Models.Quickbooks.QBEntity();

            if (OR.CustomerRet != null)
            {
                entity.QBCustomer = MapCustomerResponseToCustomer(OR.CustomerRet);
            }

            if (OR.VendorRet != null)
            {
                entity.ACVendor = MapVendorResponseToVendor(OR.VendorRet);
            }

            return entity;
        }//End of ProcessEntityRet

        #endregion Walk Entity Query Responses

    }//End of class QBEntityRepository
}//End of namespace QuickBooks
