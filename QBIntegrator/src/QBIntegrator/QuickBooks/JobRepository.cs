/*
 * Reads and creates QuickBooks job types through the QBFC SDK and maps each one to a QBJob. AddJob
 * and GetQbJob each take a session from the shared connection, build a message set request, send
 * it with DoRequests, and pass the response to ProcessJobResponse. ProcessJobResponse turns every
 * successful JobType return into a QBJob through WalkJobTypeRet. Responses that fail with a
 * positive status code are logged and skipped, so callers get fewer results instead of an
 * exception; other unexpected responses throw.
 */
using System;
using Interop.QBFC15;
using QBIntegrator.AccountingClient;
using QBIntegrator.Models;
using SelteTia.Common;
using SelteTia.QuickBooks.Connection;
using System.Collections.Generic;
using System.Linq;

namespace QBIntegrator.QuickBooks
{
    public class JobRepository : IJobRepository
    {
        /// <summary>
        /// The only state the repository keeps; a session is requested from it on every call rather
        /// than stored.
        /// </summary>
        private readonly IQuickBooksConnection _QBConnection;

        public JobRepository(IQuickBooksConnection QBConnection)
        {
            _QBConnection = QBConnection;
        }

        /// <summary>
        /// Sends one JobTypeAdd request and returns the job as QuickBooks stored it, including its
        /// new ListId. Returns null when the add fails with a positive status code, because that
        /// error is only logged.
        /// </summary>
        public QBJob AddJob(QBJob job)
        {
            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest request = BuildJobTypeAddRq(job);
            IMsgSetResponse response = session.DoRequests(request);

            return ProcessJobResponse(response).FirstOrDefault();
        }

        public QBJob GetQbJob(string name)
        {
            IQuickBooksSessionManager session = _QBConnection.GetSession();
            IMsgSetRequest request = session.CreateMsgSetRequest();
            // Lets QuickBooks keep processing the message set after an error instead of stopping
            // at it.
            request.Attributes.OnError = ENRqOnError.roeContinue;
            IJobTypeQuery query = request.AppendJobTypeQueryRq();
            // A contains match: "Install" also matches "Reinstall", so only a record whose name
            // equals the requested one is taken.
            query.ORListQuery.ListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
            query.ORListQuery.ListFilter.ORNameFilter.NameFilter.Name.SetValue(name);
            IMsgSetResponse response = session.DoRequests(request);

            // Throws InvalidOperationException when no returned job matches the name ignoring
            // case, including when the query failed and its error was only logged.
            return ProcessJobResponse(response).First(j => string.Equals(j.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        private IMsgSetRequest BuildJobTypeAddRq(QBJob job)
        {
            IMsgSetRequest request = _QBConnection.GetSession().CreateMsgSetRequest();
            IJobTypeAdd JobTypeAdd = request.AppendJobTypeAddRq();
            JobTypeAdd.Name.SetValue(job.Name);
            JobTypeAdd.IsActive.SetValue(job.Active);
            // A full name "Parent:Child" names the parent job type by the part before the last
            // colon; a job without one is added at the top. The new job has no ListId of its own.
            int parentEnd = job.FullName?.LastIndexOf(':') ?? -1;
            if (parentEnd > 0)
            {
                JobTypeAdd.ParentRef.FullName.SetValue(job.FullName.Substring(0, parentEnd));
            }
            return request;
        }

        private List<QBJob> ProcessJobResponse(IMsgSetResponse responseMsgSet)
        {
            List<QBJob> ret = new List<QBJob>();

            if (responseMsgSet == null)
                return ret;

            IResponseList responseList = responseMsgSet.ResponseList;

            if (responseList == null)
                return ret;

            for (int i = 0; i < responseList.Count; i++)
            {
                IResponse response = responseList.GetAt(i);
                // A zero status with a detail counts as success. Positive codes are logged and
                // skipped below, and anything else (a negative code, or a success without a
                // detail) throws.
                if (response.StatusCode == 0 && response.Detail != null)

                {
                    ENResponseType responseType = (ENResponseType)response.Type.GetValue();
                    switch (responseType)
                    {
                        case ENResponseType.rtJobTypeRetList:
                            IJobTypeRetList _JobTypeRetList = (IJobTypeRetList)response.Detail;

                            for (int j = 0; j < _JobTypeRetList.Count; j++)
                            {
                                var JobRet = _JobTypeRetList.GetAt(j);
                                ret.Add(WalkJobTypeRet(JobRet));
                            }
                            break;

                        case ENResponseType.rtJobTypeRet:
                            IJobTypeRet _JobTypeRet = (IJobTypeRet)response.Detail;
                            // continue moves on to the next response in the outer loop, not just
                            // out of the switch.
                            if (_JobTypeRet == null)
                                continue;
                            ret.Add(WalkJobTypeRet(_JobTypeRet));
                            break;

                        default:
                            throw new Exception("Unexpected response type whiel processing jobs");
                    }
                }
                else if (response.StatusCode > 0)
                {
                    Log.Error(string.Format("statusCode : {0}, statusMessage : {1}", response.StatusCode, response.StatusMessage));
                }
                else
                {
                    throw new Exception("Unexpected response type whiel processing jobs");
                }
            }

            return ret;
        }

        /// <summary>
        /// Copies Name, ListID and FullName unconditionally. Active is set only when QuickBooks
        /// returned IsActive; otherwise it keeps QBJob's own default.
        /// </summary>
        public QBJob WalkJobTypeRet(IJobTypeRet JobTypeRet)
        {
            QBJob t = new QBJob();
            t.Name = JobTypeRet.Name.GetValue();
            t.ListId = JobTypeRet.ListID.GetValue();
            t.FullName = JobTypeRet.FullName.GetValue();
            if(JobTypeRet.IsActive != null)
            {
                t.Active = JobTypeRet.IsActive.GetValue();
            }
            
            return t;
        }
    }
}
