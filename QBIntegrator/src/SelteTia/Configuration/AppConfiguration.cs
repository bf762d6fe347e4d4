/*
 * Holds the application's configuration, drawn from three sources. Values read from the app.config
 * AppSettings fall back to ApplicationDefaults, and they are reread on each call with no caching.
 * The Valravik host and the QuickBooks version are held in memory for the life of the object. All
 * persisted user settings are forwarded to an injected IJsonFileSettings. Because the class
 * implements the app, JSON, QuickBooks and logging interfaces, one instance can serve all of those
 * consumers at once.
 */
using SelteTia.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Threading.Tasks;
using QBIntegrator.Configuration;
using AS.Core.Logging;
using QBIntegrator.ClientHelpers.QuickBooks.Connection;

namespace SelteTia.Configuration
{
    public class AppConfiguration : IAppConfiguration, IJsonFileSettings, IQuickBooksConfiguration, ILogglyConfiguration
    {
        /// <summary>
        /// Read only in GetFixedLoggingDetails, at call time, so logged details reflect the user's
        /// properties at that moment rather than at construction.
        /// </summary>
        private readonly IApplicationUser _applicationUser;
        /// <summary>
        /// Target of every JSON settings getter and setter below; this class adds no logic of its
        /// own to those calls.
        /// </summary>
        private readonly IJsonFileSettings _jsonFileSettings;

        /// <summary>
        /// Starts as a freshly constructed QuickBooksVersion and is replaced only through
        /// SetQuickBooksVersion.
        /// </summary>
        private QuickBooksVersion quickBooksVersion;
        private string _valravikHostURI;

        public AppConfiguration(IApplicationUser applicationUser, IJsonFileSettings jsonFileSettings)
        {
            _applicationUser = applicationUser;
            quickBooksVersion = new QuickBooksVersion();
            _jsonFileSettings = jsonFileSettings;
        }

        /// <summary>
        /// An AppSettings entry overrides the default whenever the key exists, even when its value
        /// is blank; only a missing key yields the default.
        /// </summary>
        public string GetApplicationId()
        {
            var applicationID = ApplicationDefaults.ApplicationID;
            if (ConfigurationManager.AppSettings["ApplicationID"] != null) applicationID = ConfigurationManager.AppSettings["ApplicationID"];
            return applicationID;
        }

        public string GetApplicationName()
        {
            var applicationName = ApplicationDefaults.ApplicationName;
            if (ConfigurationManager.AppSettings["ApplicationName"] != null) applicationName = ConfigurationManager.AppSettings["ApplicationName"];
            return applicationName;
        }
        public string GetApplicationVersionShort()
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            return $"{version.Major}.{version.Minor}.{version.Build}";
        }
        public string GetApplicationVersionLong()
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            return $"{version.Major}.{version.Minor}.{version.Build}.{version.Revision}";
        }
        public void SetValravikAPI(string host, bool isHttps)
        {

            if (isHttps)
            {
                _valravikHostURI = "https://" + host + "/";
            }

            else
            {
                _valravikHostURI = "http://" + host + "/";
            }
        }

        /// <summary>
        /// Returns null until SetValravikAPI has been called.
        /// </summary>
        public string GetValravikAPI()
        {
            return _valravikHostURI;
        }

        public QuickBooksVersion GetQuickBooksVersion()
        {
            return quickBooksVersion;
        }

        /// <summary>
        /// The reference is stored as given. GetFixedLoggingDetails calls ToString on it, so
        /// setting null would make that method throw.
        /// </summary>
        public void SetQuickBooksVersion(QuickBooksVersion version)
        {
            quickBooksVersion = version;
        }

        public string GetQuickBooksXMLEncoding()
        {
            var quickbooksXMLEncoding = ApplicationDefaults.QuickBooksXMLEncoding;
            if (ConfigurationManager.AppSettings["QuickBooksXMLEncoding"] != null) quickbooksXMLEncoding = ConfigurationManager.AppSettings["QuickBooksXMLEncoding"];
            return quickbooksXMLEncoding;
        }

        /// <summary>
        /// Convert.ToInt16 throws FormatException for non-numeric text and OverflowException for
        /// values outside the short range, such as "40000"; the default is used only when the key
        /// is absent.
        /// </summary>
        public short GetQuickBooksXMLMajorVersion()
        {
            short quickBooksXmlMajorVersion = ApplicationDefaults.QuickBooksXMLMajorVersion;
            if (ConfigurationManager.AppSettings["QuickBooksXMLMajorVersion"] != null) quickBooksXmlMajorVersion = Convert.ToInt16(ConfigurationManager.AppSettings["QuickBooksXMLMajorVersion"]);
            return quickBooksXmlMajorVersion;
        }

        public short GetQuickBooksXMLMinorVersion()
        {
            short quickBooksXmlMinorVersion = ApplicationDefaults.QuickBooksXMLMinorVersion;
            if (ConfigurationManager.AppSettings["QuickBooksXMLMinorVersion"] != null) quickBooksXmlMinorVersion = Convert.ToInt16(ConfigurationManager.AppSettings["QuickBooksXMLMinorVersion"]);
            return quickBooksXmlMinorVersion;
        }

        public string GetCustomerToken()
        {
            var customerToken = ApplicationDefaults.LogglyCustomerToken;
            if (ConfigurationManager.AppSettings["CustomerToken"] != null) customerToken = ConfigurationManager.AppSettings["CustomerToken"];
            return customerToken;
        }

        public string GetEnvironment()
        {
            var environment = ApplicationDefaults.Environment;
            if (ConfigurationManager.AppSettings["Environment"] != null) environment = ConfigurationManager.AppSettings["Environment"];
            return environment;
        }

        /// <summary>
        /// Has no await, so it runs synchronously and returns a completed task; it is virtual so
        /// subclasses can override it. A new dictionary is built on each call. The keys are
        /// distinct literals, so Add cannot hit a duplicate, and null user properties are stored as
        /// null values.
        /// </summary>
        public virtual async Task<Dictionary<string, string>> GetFixedLoggingDetails()
        {
            var idDetails = new Dictionary<string, string>();

            idDetails.Add("Firm", _applicationUser.FirmId);
            idDetails.Add("CompanyID", _applicationUser.CompanyId);
            idDetails.Add("Staff", _applicationUser.UserName);
            idDetails.Add("UserId", _applicationUser.UserId);
            idDetails.Add("IntegratorVersion", GetApplicationVersionLong());
            idDetails.Add("QuickBooksXMLMajorVersion", GetQuickBooksXMLMajorVersion().ToString());
            idDetails.Add("QuickBooksXMLMinorVersion", GetQuickBooksXMLMinorVersion().ToString());
            idDetails.Add("QuickBooksXMLEncoding", GetQuickBooksXMLEncoding());
            idDetails.Add("QuickBooksVersion", quickBooksVersion.ToString());

            return idDetails;
        }

        public string GetLoggingHostName()
        {
            var loggingHostName = ApplicationDefaults.LogglyHostName;
            if (ConfigurationManager.AppSettings["LoggingHostName"] != null) loggingHostName = ConfigurationManager.AppSettings["LoggingHostName"];
            return loggingHostName;
        }

        /// <summary>
        /// Like the XML version getters, a non-numeric or out-of-range value throws from
        /// Convert.ToInt32 rather than falling back to the default.
        /// </summary>
        public int GetLoggingPort()
        {
            int port = ApplicationDefaults.LogglyPort;
            if (ConfigurationManager.AppSettings["LoggingPort"] != null) port = Convert.ToInt32(ConfigurationManager.AppSettings["LoggingPort"]);
            return port;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "https" or any unlisted name throws
        /// ArgumentOutOfRangeException without a message. Only the four listed names produce a
        /// protocol.
        /// </summary>
        public LogTransportProtocol GetLoggingTransportProtocol()
        {
            var logTransportProtocol = ApplicationDefaults.LogglyTransportProtocol;
            if (ConfigurationManager.AppSettings["LogTransportProtocol"] != null) logTransportProtocol = ConfigurationManager.AppSettings["LogTransportProtocol"];
            LogTransportProtocol protocol;
            switch (logTransportProtocol)
            {
                case "Https":
                    protocol = LogTransportProtocol.Https;
                    break;
                case "SyslogSecure":
                    protocol = LogTransportProtocol.SyslogSecure;
                    break;
                case "SyslogUdp":
                    protocol = LogTransportProtocol.SyslogUdp;
                    break;
                case "SyslogTcp":
                    protocol = LogTransportProtocol.SyslogTcp;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return protocol;
        }

        /// <summary>
        /// Accepts only "Error", "Info" and "Debug", matched case-sensitively. Any other value,
        /// such as "Warn", throws.
        /// </summary>
        public LogLevel GetLogLevel()
        {
            var logLevel = ApplicationDefaults.LogglyLogLevel;
            if (ConfigurationManager.AppSettings["LogLevel"] != null) logLevel = ConfigurationManager.AppSettings["LogLevel"];
            LogLevel loggingLevel;
            switch (logLevel)
            {
                case "Error":
                    loggingLevel = LogLevel.Error;
                    break;
                case "Info":
                    loggingLevel = LogLevel.Info;
                    break;
                case "Debug":
                    loggingLevel = LogLevel.Debug;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return loggingLevel;
        }

        /// <summary>
        /// Convert.ToBoolean accepts "true" or "false" in any letter case and throws
        /// FormatException for other text, such as "yes" or "1".
        /// </summary>
        public bool IsEnabled()
        {
            var loggingEnabled = ApplicationDefaults.LoggingEnabled;
            if (ConfigurationManager.AppSettings["LoggingEnabled"] != null) loggingEnabled = Convert.ToBoolean(ConfigurationManager.AppSettings["LoggingEnabled"]);
            return loggingEnabled;
        }

        /// <summary>
        /// This and every JSON settings member that follows forward directly to _jsonFileSettings,
        /// so validation and saving depend entirely on that implementation.
        /// </summary>
        public int GetSyncTimeInterval()
        {
            return _jsonFileSettings.GetSyncTimeInterval();
        }

        public string GetQuickBooksFile()
        {
            return _jsonFileSettings.GetQuickBooksFile();
        }
        public string GetQBCompanyName()
        {
            return _jsonFileSettings.GetQBCompanyName();
        }
        public bool GetQBSetupWizard()
        {
            return _jsonFileSettings.GetQBSetupWizard();
        }
        public string GetVALRAVIKCompanyId()
        {
            return _jsonFileSettings.GetVALRAVIKCompanyId();
        }
        public bool GetAutuSyncChecks()
        {
            return _jsonFileSettings.GetAutuSyncChecks();
        }
        public bool GetAutoSyncDeposit()
        {
            return _jsonFileSettings.GetAutoSyncDeposit();
        }
        public bool GetAutoSyncNames()
        {
            return _jsonFileSettings.GetAutoSyncNames();
        }
        public bool GetQBTransactionCombinePayee()
        {
            return _jsonFileSettings.GetQBTransactionCombinePayee();
        }
        public DateTime GetLastCheckSync()
        {
            return _jsonFileSettings.GetLastCheckSync();
        }
        public DateTime GetLastNameSync()
        {
            return _jsonFileSettings.GetLastNameSync();
        }
        public List<MdlAccount> GetAccountLinks()
        {
            return _jsonFileSettings.GetAccountLinks();
        }
        public int GetPageSize()
        {
            return _jsonFileSettings.GetPageSize();
        }
        public string GetClientKey()
        {
            return _jsonFileSettings.GetClientKey();
        }
        public void SetSyncTimeInterval(int syncTimeInterval)
        {
            _jsonFileSettings.SetSyncTimeInterval(syncTimeInterval);
        }
        public void SetQuickBooksFile(string quickBooksFile)
        {
            _jsonFileSettings.SetQuickBooksFile(quickBooksFile);
        }
        public void SetQBCompanyName(string qBCompanyName)
        {
            _jsonFileSettings.SetQBCompanyName(qBCompanyName);
        }
        public void SetQBSetupWizard(bool qBSetupWizard)
        {
            _jsonFileSettings.SetQBSetupWizard(qBSetupWizard);
        }
        public void SetVALRAVIKCompanyId(string valraVikCompanyId)
        {
            _jsonFileSettings.SetVALRAVIKCompanyId(valraVikCompanyId);
        }
        public void SetAutuSyncChecks(bool autuSyncChecks)
        {
            _jsonFileSettings.SetAutuSyncChecks(autuSyncChecks);
        }
        public void SetAutoSyncDeposit(bool autoSyncDeposit)
        {
            _jsonFileSettings.SetAutoSyncDeposit(autoSyncDeposit);
        }
        public void SetAutoSyncNames(bool autoSyncNames)
        {
            _jsonFileSettings.SetAutoSyncNames(autoSyncNames);
        }
        public void SetQBTransactionCombinePayee(bool qBTransactionCombinePayee)
        {
            _jsonFileSettings.SetQBTransactionCombinePayee(qBTransactionCombinePayee);
        }
        public void SetLastCheckSync(DateTime lastCheckSync)
        {
            _jsonFileSettings.SetLastCheckSync(lastCheckSync);
        }
        public void SetLastNameSync(DateTime lastNameSync)
        {
            _jsonFileSettings.SetLastNameSync(lastNameSync);
        }
        public void SetAccountLinks(List<MdlAccount> accountLinks)
        {
            _jsonFileSettings.SetAccountLinks(accountLinks);
        }
        public void SetPageSize(int pageSize)
        {
            _jsonFileSettings.SetPageSize(pageSize);
        }
        public void SetClientKey(string clientKey)
        {
            _jsonFileSettings.SetClientKey(clientKey);
        }
    }
}
