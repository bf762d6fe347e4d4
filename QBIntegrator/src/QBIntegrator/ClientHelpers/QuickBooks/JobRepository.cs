using Interop.QBFC15;
using QBIntegrator.ClientHelpers.QuickBooks.Connection;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Models.Quickbooks;
using SelteTia.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QBIntegrator.ClientHelpers.QuickBooks
{
    /// <summary>
    /// Reads and adds QuickBooks jobs through the shared session; failed responses are logged, not
    /// thrown.
    /// </summary>
    public class JobRepository : IJobRepository
    {
        private readonly IQuickBooksConnection _QBConnection;
        private readonly IGlobalLogger _globalLogger;

        public JobRepository(IQuickBooksConnection QBConnection, IGlobalLogger globalLogger)
        {
            _QBConnection = QBConnection;
            _globalLogger = globalLogger;
        }

        /// <summary>
        /// Add job to quickbooks;
        /// </summary>
        /// <param name="job"></param>
        /// <returns></returns>
        public QBJob AddJob(QBJob job)
        {
            var manager = _QBConnection.GetSession();
            var requestMsgSet = BuildJobTypeAddRq(job);
            // The add request yields a single job on success; FirstOrDefault returns null when
            // QuickBooks rejects it and the error was only logged.
            var responseMsgSet = manager.DoRequests(requestMsgSet);
            var lstResults = ProcessJobResponse(responseMsgSet);
            return lstResults.FirstOrDefault();
        }

        /// <summary>
        /// Returns the Matched Quickbooks Job Entity
        /// </summary>
        /// <param name="name">Quickbook's JobFullName</param>
        /// <returns>
        /// A Quickbooks Job is an Entity
        /// Can be created from within QB with a FullName ->   ParentName:ChildName:GrandChildName...
        /// Valravik value codes create an AddRequest setting that FullName.
        /// A Job Created by Valravik * should* only ever have one CustomerRef so the first result is taken.
        /// </returns>
        public QBJob GetQbJob(string name)
        {
            var manager = _QBConnection.GetSession();
            var oRequestMessage = manager.CreateMsgSetRequest();
            // With roeContinue a failing request still returns a response whose status is checked
            // in ProcessJobResponse.
            oRequestMessage.Attributes.OnError = ENRqOnError.roeContinue;
            IJobTypeQuery jobTypeRequest = oRequestMessage.AppendJobTypeQueryRq();
            // Contains matching can return several jobs whose names include the text; only the
            // one whose full name equals it is returned.
            jobTypeRequest.ORListQuery.ListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
            jobTypeRequest.ORListQuery.ListFilter.ORNameFilter.NameFilter.Name.SetValue(name);
            var oResponseFromManager = manager.DoRequests(oRequestMessage);
            var lstResults = ProcessJobResponse(oResponseFromManager);

            // First throws when nothing matched or the query failed, unlike AddJob which returns
            // null.
            return lstResults.First(j => string.Equals(j.FullName, name, StringComparison.OrdinalIgnoreCase));
        }

        private IMsgSetRequest BuildJobTypeAddRq(QBJob job)
        {
            var manager = _QBConnection.GetSession();
            var requestMsgSet = manager.CreateMsgSetRequest();
            IJobTypeAdd JobAdd = requestMsgSet.AppendJobTypeAddRq();
            JobAdd.Name.SetValue(job.Name);
            JobAdd.IsActive.SetValue(job.Active);
            // A full name "Parent:Child" names the parent job type by the part before the last
            // colon; a job without one is added at the top. The new job has no ListId of its own.
            int parentEnd = job.FullName?.LastIndexOf(':') ?? -1;
            if (parentEnd > 0)
            {
                JobAdd.ParentRef.FullName.SetValue(job.FullName.Substring(0, parentEnd));
            }
            return requestMsgSet;
        }

        private List<QBJob> ProcessJobResponse(IMsgSetResponse responseMsgSet)
        {
            List<QBJob> lstResults = new();
            if (responseMsgSet == null)
            {
                return lstResults;
            }

            IResponseList responseList = responseMsgSet.ResponseList;
            if (responseList == null)
            {
                return lstResults;
            }

            for (int i = 0; i < responseList.Count; i++)
            {
                var thisResponse = responseList.GetAt(i);
                // Status 0 with a detail is success; a positive code is a warning or error and
                // only logged; anything else, such as a negative code or status 0 without detail,
                // throws.
                if (thisResponse.StatusCode == SelteTia.Common.StatusCodeOK && thisResponse.Detail != null)
                {
                    ENResponseType type = (ENResponseType)thisResponse.Type.GetValue();
                    if (type == ENResponseType.rtJobTypeRet)
                    {
                        var oJobTypeRet = (IJobTypeRet)thisResponse.Detail;
                        if (oJobTypeRet == null)
                        {
                            continue;
                        }
                        lstResults.Add(WalkJobTypeRet(oJobTypeRet));
                    }
                    else if (type == ENResponseType.rtJobTypeRetList)
                    {
                        var oJobTypeRetList = (IJobTypeRetList)thisResponse.Detail;
                        for (int j = 0; j < oJobTypeRetList.Count; j++)
                        {
                            lstResults.Add(WalkJobTypeRet(oJobTypeRetList.GetAt(j)));
                        }
                    }
                    else
                    {
                        throw new Exception("Unexpected response type whiel processing jobs");
                    }

                }
                else if (thisResponse.StatusCode > 0)
                {
                    _globalLogger.Error($"statusCode : {thisResponse.StatusCode}, statusMessage : {thisResponse.StatusMessage}", null);
                }
                else
                {
                    throw new Exception("Unexpected response type whiel processing jobs");
                }
            }

            return lstResults;
        }//end of ProcessJobResponse

        /// <summary>
        /// Fields absent from the response stay at their QBJob defaults.
        /// </summary>
        public static QBJob WalkJobTypeRet(IJobTypeRet JobTypeRet)
        {
            var job = new QBJob();
            if (JobTypeRet.Name != null)
            {
                job.Name = JobTypeRet.Name.GetValue();
            }
            if (JobTypeRet.ListID != null)
            {
                job.ListId = JobTypeRet.ListID.GetValue();
            }
            if (JobTypeRet.FullName != null)
            {
                job.FullName = JobTypeRet.FullName.GetValue();
            }
            if (JobTypeRet.IsActive != null)
            {
                job.Active = JobTypeRet.IsActive.GetValue();
            }

            return job;
        }//End of WalkJobTypeRet
    }//End of class JobRepository
}//End of namespace QBIntegrator.ClientHelpers.QuickBooks
