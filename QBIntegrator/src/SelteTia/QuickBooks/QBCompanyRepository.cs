/*
 * Fetches the QuickBooks company record with a single company query and maps its name, legal name,
 * phone, type, email and address into a QBCompany. GetCompanyInfo sends the request on a session
 * from the injected connection, and ProcessCompanyResponse turns the reply into the model.
 */
using System;
using System.Linq;
using Common;
using Interop.QBFC15;
using SelteTia.Models;
using SelteTia.QuickBooks.Connection;

namespace SelteTia.QuickBooks
{
    public class QBCompanyRepository : QBRepositoryBase, AccountingClient.ICompanyRepository
    {
        private IQuickBooksConnection _QBConnection;

        public QBCompanyRepository(IQuickBooksConnection qbConnection)
        {
            _QBConnection = qbConnection;
        }

        /// <summary>
        /// Returns an empty QBCompany, never null, when the reply set or its list is missing or no
        /// reply has a Detail.
        /// </summary>
        public QBCompany GetCompanyInfo()
        {
            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest qbRequest = session.CreateMsgSetRequest();

            qbRequest.AppendCompanyQueryRq();

            IMsgSetResponse qbResponse = session.DoRequests(qbRequest);

            return ProcessCompanyResponse(qbResponse);
        }

        private QBCompany ProcessCompanyResponse(IMsgSetResponse responseMsgSet)
        {
            var response = new QBCompany();
            if (responseMsgSet == null)
                return response;

            IResponseList qbResponseList = responseMsgSet.ResponseList;
            if (qbResponseList == null)
                return response;

            //if we sent only one request, there is only one response, we'll walk the list for this sample
            for (int count = 0; count < qbResponseList.Count; count++)
            {
                IResponse qbResponse = qbResponseList.GetAt(count);
                // Any non-negative status with a Detail is mapped; a company reply replaces the
                // model built so far, and any other reply type throws.
                if (qbResponse.StatusCode >= 0 && qbResponse.Detail != null)
                {
                    switch (qbResponse.Type.GetValue())
                    {
                        case (int)ENResponseType.rtCompanyQueryRs:
                            ICompanyRet company = (ICompanyRet)qbResponse.Detail;
                            if (company != null)
                            {
                                response = ProcessCompany(company);
                            }
                            break;

                        default:
                            throw new Exception("Unexpected response type when processing account responses from QuickBooks");

                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Each field is copied only when the reply carries it; the address goes through
        /// GetAddress, the same helper the check mapping uses.
        /// </summary>
        private QBCompany ProcessCompany(ICompanyRet companyRet)
        {
            var qbCompany = new QBCompany();
            if (companyRet.CompanyName != null)
            {
                qbCompany.CompanyName = companyRet.CompanyName?.GetValue();
            }
            if (companyRet.LegalCompanyName != null)
            {
                qbCompany.LegalCompanyName = companyRet.LegalCompanyName?.GetValue();
            }
            if (companyRet.Phone != null)
            {
                qbCompany.Phone = companyRet.Phone?.GetValue();
            }
            if (companyRet.CompanyType != null)
            {
                qbCompany.CompanyType = companyRet.CompanyType?.GetValue();
            }
            if (companyRet.Email != null)
            {
                qbCompany.Email = companyRet.Email.GetValue();
            }
            if (companyRet.Address != null)
            {
                qbCompany.Address = GetAddress(companyRet.Address);
            }

            return qbCompany;
        }
    }
}
