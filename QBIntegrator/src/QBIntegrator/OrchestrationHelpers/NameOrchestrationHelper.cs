/*
 * Exposes the shared name and account handling of BaseOrchestrationHelper through
 * INameOrchestrationHelper without adding members of its own. The class exists so that this base
 * behaviour can be resolved through its own interface.
 */
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Orchestration.Interfaces;
using SelteTia.Logging;

namespace QBIntegrator.OrchestrationHelpers
{
    public class NameOrchestrationHelper : BaseOrchestrationHelper, INameOrchestrationHelper
    {
        /// <summary>
        /// Each of the seven dependencies goes straight to the base constructor; nothing is stored
        /// here.
        /// </summary>
        public NameOrchestrationHelper(IApplicationCache applicationCache,
                                       ICustomerRepository customerRepository,
                                       IVendorRepository vendorRepository,
                                       IAccountRepository accountRepository,
                                       INameHelper nameHelper,
                                       IGlobalLogger globalLogger,
                                       ITimesAndValuesHelper timesAndValuesHelper) : base(applicationCache, customerRepository, vendorRepository, accountRepository, nameHelper, globalLogger, timesAndValuesHelper)
        {
        }
    }
}
