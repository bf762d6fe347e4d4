/*
 * Sets up the Ninject container for the integrator: configuration, logging, HTTP, QuickBooks
 * repositories, the Valravik API service, helpers and the forms. Load runs in order. It first
 * registers the application user and the JSON settings as singletons, and resolves them at once to
 * build one AppConfiguration. That single object is then bound as a constant to the configuration
 * interfaces, so every consumer reads and writes the same state. Bindings without an explicit
 * scope use Ninject's default transient scope, which gives a new instance on each resolution.
 */
using AS.Core.Logging;
using Interop.QBFC15;
using Ninject;
using Ninject.Modules;
using QBIntegrator.ClientHelpers;
using QBIntegrator.ClientHelpers.ApiService;
using QBIntegrator.ClientHelpers.Valravik;
using QBIntegrator.ClientHelpers.QuickBooks;
using QBIntegrator.ClientHelpers.QuickBooks.Connection;
using QBIntegrator.Configuration;
using QBIntegrator.HttpClient;
using QBIntegrator.Models;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Interfaces.OrchestrationHelpers;
using QBIntegrator.Models.Interfaces.Repositories;
using QBIntegrator.Needles;
using QBIntegrator.Needles.Helpers;
using QBIntegrator.Orchestration.Helpers;
using QBIntegrator.Orchestration.Interfaces;
using QBIntegrator.OrchestrationHelpers;
using QBIntegrator.UserInterface;
using SelteTia.Configuration;
using SelteTia.Logging;
using SelteTia.Models;
using SelteTia.Needles;
using SelteTia.UserInterface;
using System.Net.Http;

namespace QBIntegrator
{
    public class NinjectBindings : NinjectModule
    {
        public override void Load()
        {

            // These two singleton bindings must come before the Kernel.Get calls below, or the
            // kernel would have nothing to resolve them from.
            Bind<IApplicationUser>().To<ApplicationUser>().InSingletonScope();
            Bind<IJsonFileSettings>().To<JsonFileSettings>().InSingletonScope();

            // Resolving here creates the singleton instances now, so the AppConfiguration built
            // below holds the same user and settings objects that later injections receive.
            IApplicationUser applicationUser = Kernel.Get<IApplicationUser>();
            IJsonFileSettings jsonFileSettings = Kernel.Get<IJsonFileSettings>();

            // AppConfiguration also implements IJsonFileSettings, but that interface stays bound
            // to JsonFileSettings, and config forwards its JSON settings calls to that instance.
            AppConfiguration config = new AppConfiguration(applicationUser, jsonFileSettings);
            Bind<IAppConfiguration>().ToConstant(config);
            Bind<ILogglyConfiguration>().ToConstant(config);

            // GlobalLogger is bound after the logging configuration constant, although Ninject
            // resolves bindings lazily, so only their presence at resolution time matters.
            Bind<IGlobalLogger>().To<GlobalLogger>().InSingletonScope();
            Bind<IQuickBooksConfiguration>().ToConstant(config);

            // One HttpClient is created when the module loads and is passed to the constructor
            // parameter named "client" of the singleton factory, so every request shares that
            // client; Ninject matches this argument by name.
            Bind<IHttpClientFactory>().To<HttpClientFactory>().InSingletonScope().WithConstructorArgument("client", new System.Net.Http.HttpClient()); ;
            Bind<IHttpClientHelperFactory>().To<HttpClientHelperFactory>().InSingletonScope();
            Bind<IApplicationCache>().To<ApplicationCache>().InSingletonScope();

            // Connection and repository bindings are transient, so each consumer gets its own
            // instance.
            Bind<IQuickBooksConnection>().To<QuickBooksConnection>();
            Bind<IVendorRepository>().To<QBVendorRepository>();
            Bind<ICustomerRepository>().To<QBCustomerRepository>();
            Bind<IAccountRepository>().To<QBAccountRepository>();
            // ToConstant shares one QBFC session manager COM object across every resolution, while
            // the QuickBooksSessionManager wrappers bound next are created fresh each time.
            Bind<IQBSessionManager>().ToConstant(new QBSessionManagerClass());
            Bind<IQuickBooksSessionManager>().To<QuickBooksSessionManager>();

            Bind<ICheckRepository>().To<QBCheckRepository>();
            Bind<IDepositRepository>().To<QBDepositRepository>();

            Bind<IValravikLogin>().To<ValravikLogin>();
            Bind<IValravikApiNameTransaction>().To<ValravikApiNameTransaction>();
            Bind<IValravikAPIService>().To<ValravikAPIService>();

            Bind<IJobRepository>().To<JobRepository>();
            Bind<IQBBillRepository>().To<QBBillRepository>();
            Bind<ICheckHelper>().To<CheckHelper>();
            Bind<IValueHelper>().To<ValueHelper>();
            Bind<IDepositstHelper>().To<DepositstHelper>();
            Bind<INameHelper>().To<NameHelper>();
            Bind<IDirectoryHelper>().To<DirectoryHelper>();
            Bind<IAccountHelper>().To<AccountHelper>();
            Bind<IIntegrationHelper>().To<IntegrationHelper>();
            Bind<IValuePaymentHelper>().To<ValuePaymentHelper>();
            Bind<ITransactionRepository>().To<QBTransactionRepository>();

            Bind<IFirmPreferencesHelper>().To<FirmPreferencesHelper>();
            Bind<ITimesAndValuesHelper>().To<TimesAndValuesHelper>();
            Bind<ICaseExpensesHelper>().To<CaseExpensesHelper>();

            Bind<IExpenseOrchestrationHelper>().To<ExpenseOrchestrationHelper>();
            Bind<ISettlementOrchestrationHelper>().To<SettlementOrchestrationHelper>();
            Bind<IBaseOrchestrationHelper>().To<BaseOrchestrationHelper>();
            Bind<ICheckOrchestrationHelper>().To<CheckOrchestrationHelper>();
            Bind<IDepositOrchestrationHelper>().To<DepositOrchestrationHelper>();
            Bind<INameOrchestrationHelper>().To<NameOrchestrationHelper>();

            // FormFactory is a singleton, while each form below is bound to itself as transient,
            // so every request builds a new window with its constructor dependencies injected.
            _ = Bind<IFormFactory>().To<FormFactory>().InSingletonScope();
            Bind<FrmSplash>().ToSelf();
            Bind<FrmLogin>().ToSelf();
            Bind<FrmTwoFactorAuthentication>().ToSelf();
            Bind<FrmCompanyId>().ToSelf();
            Bind<FrmPendingTransaction>().ToSelf();
            Bind<FrmSetupWizard>().ToSelf();
            Bind<FrmSettings>().ToSelf();
            Bind<FrmNameLinking>().ToSelf();
            Bind<FrmNameLinkDetail>().ToSelf();
            Bind<FrmNameCreateDetail>().ToSelf();
            Bind<FrmQBEntityLookup>().ToSelf();
            Bind<FrmQBPostConfirm>().ToSelf();

        }
    }
}
