/*
 * Adds a payment method to QuickBooks through QBFC and turns the reply into a QBPaymentMethod.
 * AddPaymentMethod takes a session from the injected connection and creates a message set, then
 * lets BuildPaymentMethodAddRq append and fill the add request. It sends the set with DoRequests
 * and hands the response set to ProcessPaymentMethodResponse. That method walks every response,
 * dispatches on its type, and relies on ProcessPaymentMethods and ProcessPaymentMethod to copy
 * QBFC return objects into plain models.
 */
using Interop.QBFC15;
using SelteTia.Models;
using SelteTia.QuickBooks.Connection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelteTia.QuickBooks
{
    public class QBPaymentRepository : QBRepositoryBase, IPaymentRepository
    {
        /// <summary>
        /// Kept from the constructor and asked for a session on every call.
        /// </summary>
        private IQuickBooksConnection _QBConnection;

        public QBPaymentRepository(IQuickBooksConnection qbConnection)
        {
            _QBConnection = qbConnection;
        }

        public QBPaymentMethod AddPaymentMethod(QBPaymentMethod qBPaymentMethod)
        {
            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest requestMsgSet = session.CreateMsgSetRequest();

            BuildPaymentMethodAddRq(requestMsgSet, qBPaymentMethod);

            IMsgSetResponse responseMsgSet = session.DoRequests(requestMsgSet);
            // FirstOrDefault returns null when QuickBooks reported an error or sent no return
            // record, so callers must handle a null result.
            return ProcessPaymentMethodResponse(responseMsgSet).FirstOrDefault();
        }

        private void BuildPaymentMethodAddRq(IMsgSetRequest requestMsgSet, QBPaymentMethod qBPaymentMethod)
        {
            IPaymentMethodAdd qbPaymentMethodAddRq = requestMsgSet.AppendPaymentMethodAddRq();

            // A blank Name is left unset rather than sent empty.
            if (!string.IsNullOrWhiteSpace(qBPaymentMethod.Name))
            {
                qbPaymentMethodAddRq.Name.SetValue(qBPaymentMethod.Name);
            }

            // IsActive is always sent, so a model left at its default sends that default.
            qbPaymentMethodAddRq.IsActive.SetValue(qBPaymentMethod.IsActive);

            if (!string.IsNullOrWhiteSpace(qBPaymentMethod.PaymentMethodType))
            {
                // The text must equal an ENPaymentMethodType member name, ignoring case; anything
                // else makes Enum.Parse throw ArgumentException before the request is sent.
                qbPaymentMethodAddRq.PaymentMethodType.SetValue((ENPaymentMethodType)Enum.Parse(typeof(ENPaymentMethodType), qBPaymentMethod.PaymentMethodType, true));
            }
        }

        private List<QBPaymentMethod> ProcessPaymentMethodResponse(IMsgSetResponse responseMsgSet)
        {
            List<QBPaymentMethod> qbPaymentMethods = new List<QBPaymentMethod>();

            DUtils.TraceIn();

            // A missing response set or response list gives an empty list.
            if (responseMsgSet == null) { return qbPaymentMethods; }

            IResponseList responseList = responseMsgSet.ResponseList;

            if (responseList == null) { return qbPaymentMethods; }

            for (int i = 0; i < responseList.Count; i++)
            {
                IResponse response = responseList.GetAt(i);

                // Responses with a negative status are skipped without an error, and so are
                // successful ones with no Detail, so failures surface only as a missing result.
                if (response.StatusCode >= 0)
                {
                    if (response.Detail != null)
                    {
                        ENResponseType type = (ENResponseType)response.Type.GetValue();

                        switch (type)
                        {
                            case ENResponseType.rtCustomerQueryRs:
                                IPaymentMethodRetList paymentMethodRetList = (IPaymentMethodRetList)response.Detail;

                                if (paymentMethodRetList != null)
                                {
                                    qbPaymentMethods.AddRange(ProcessPaymentMethods(paymentMethodRetList));
                                }

                                break;
                            // An add reply carries a single IPaymentMethodRet, added as one item.
                            case ENResponseType.rtPaymentMethodAddRs:
                                IPaymentMethodRet paymentMethodRet = (IPaymentMethodRet)response.Detail;

                                if (paymentMethodRet != null)
                                {
                                    qbPaymentMethods.Add(ProcessPaymentMethod(paymentMethodRet));
                                }

                                break;
                            // Any other response type aborts the whole loop with an exception,
                            // discarding items gathered so far.
                            default:
                                throw new Exception("Unexpected response type when processing payment method responses from QuickBooks");
                        }
                    }
                }
            }

            DUtils.TraceOut();
            return qbPaymentMethods;
        }

        private List<QBPaymentMethod> ProcessPaymentMethods(IPaymentMethodRetList paymentMethodRetList)
        {
            List<QBPaymentMethod> qbPaymentMethods = new List<QBPaymentMethod>();

            for (int i = 0; i < paymentMethodRetList.Count; i++)
            {
                QBPaymentMethod qbPaymentMethod = ProcessPaymentMethod(paymentMethodRetList.GetAt(i));

                if (qbPaymentMethod != null)
                {
                    qbPaymentMethods.Add(qbPaymentMethod);
                }
            }

            return qbPaymentMethods;
        }

        private QBPaymentMethod ProcessPaymentMethod(IPaymentMethodRet paymentMethodRet)
        {
            QBPaymentMethod qbPaymentMethod = new QBPaymentMethod();

            // Each optional field is copied only when QuickBooks returned it, so absent ones stay
            // at the model's defaults.
            if (paymentMethodRet.ListID != null)
            {
                qbPaymentMethod.ListID = paymentMethodRet.ListID?.GetValue();
            }

            if (paymentMethodRet.Name != null)
            {
                qbPaymentMethod.Name = paymentMethodRet.Name?.GetValue();
            }

            if (paymentMethodRet.EditSequence != null)
            {
                qbPaymentMethod.EditSequence = paymentMethodRet.EditSequence?.GetValue();
            }

            // IsActive is read without a null check, so every returned record must include it.
            qbPaymentMethod.IsActive = paymentMethodRet.IsActive.GetValue();

            if (paymentMethodRet.TimeCreated != null)
            {
                qbPaymentMethod.TimeCreated = paymentMethodRet.TimeCreated.GetValue();
            }

            if (paymentMethodRet.TimeModified != null)
            {
                qbPaymentMethod.TimeModified = paymentMethodRet.TimeModified.GetValue();
            }

            if (paymentMethodRet.PaymentMethodType != null)
            {
                // The enum value is stored as its member name through ToString, the same form
                // BuildPaymentMethodAddRq parses back.
                qbPaymentMethod.PaymentMethodType = paymentMethodRet.PaymentMethodType.GetValue().ToString();
            }

            return qbPaymentMethod;
        }
    }
}
