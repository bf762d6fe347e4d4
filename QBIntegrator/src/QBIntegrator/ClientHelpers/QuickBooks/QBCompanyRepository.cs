/*
 * Reads the company record from QuickBooks. GetCompanyInfo takes a session from the injected
 * connection, sends one company query, and hands the response to ProcessCompanyResponse. That
 * method picks out the company reply and passes it to ProcessCompany, which copies its fields into
 * a QBCompany. When no usable reply comes back, the caller gets an empty QBCompany rather than
 * null.
 */
using System;

using QBIntegrator.ClientHelpers.QuickBooks.Connection;
using QBIntegrator.Models.Interfaces.Repositories;
using SelteTia.Logging;
using SelteTia.Models.Quickbooks;
using Interop.QBFC15;

namespace QBIntegrator.ClientHelpers.QuickBooks
{
    public class QBCompanyRepository : QBRepositoryBase , ICompanyRepository
    {
        private IQuickBooksConnection _QBConnection;

        public QBCompanyRepository(IQuickBooksConnection qbConnection, IGlobalLogger globalLogger) : base(globalLogger)
        {
            _QBConnection = qbConnection; ;
        }

        public QBCompany GetCompanyInfo()
        {
            var session = _QBConnection.GetSession();

            IMsgSetRequest requestMsgSet = session.CreateMsgSetRequest();
            
            // The company query is the only request in the set, so the loop in
            // ProcessCompanyResponse normally sees one response.
            requestMsgSet.AppendCompanyQueryRq();

            IMsgSetResponse responseMsgSet = session.DoRequests(requestMsgSet);

            return ProcessCompanyResponse(responseMsgSet);

        }

        private QBCompany ProcessCompanyResponse(IMsgSetResponse responseMsgSet)
        {
            // Starts as an empty company, so a null response, a null list or skipped responses
            // still yield a non-null result.
            QBCompany party = new QBCompany();

            if (responseMsgSet == null) return party;
            IResponseList responseList = responseMsgSet.ResponseList;

            if (responseList == null) return party;

            for (int i = 0; i < responseList.Count; i++)
            {
                IResponse response = responseList.GetAt(i);

                // Responses with a negative status code or no detail are skipped without error.
                // Any other response type that passes this check throws.
                if (response.StatusCode >= 0 && response.Detail != null)
                {
                    switch((ENResponseType)response.Type.GetValue())
                    {
                        // If several company replies appear, each overwrites the one before, so
                        // the last one wins.
                        case ENResponseType.rtCompanyQueryRs:
                            ICompanyRet compRet = (ICompanyRet)response.Detail;
                            if (compRet != null)
                                party = ProcessCompany(compRet);
                            break;
                        default:
                            throw new Exception("Unexpected response type when processing account responses from QuickBooks");

                    }
                }
            }
            return party;

        }

        private QBCompany ProcessCompany(ICompanyRet companyRet)
        {
            // Each field is copied only when QuickBooks sent it, leaving the rest at QBCompany's
            // defaults. The address is converted by the shared base helper.
            QBCompany company = new QBCompany();
            if (companyRet.CompanyName != null) company.CompanyName =  companyRet.CompanyName?.GetValue();
            if (companyRet.LegalCompanyName != null) company.LegalCompanyName = companyRet.LegalCompanyName?.GetValue();
            if (companyRet.Phone != null) company.Phone = companyRet.Phone?.GetValue();
            if (companyRet.CompanyType != null) company.CompanyType =  companyRet.CompanyType?.GetValue();
            if (companyRet.Email != null) company.Email =  companyRet.Email.GetValue();
            if (companyRet.Address != null) company.Address =  QBRepositoryBase.GetAddress(companyRet.Address);
            return company;
        }
    }
}
