/*
 * Sends log entries to Loggly through the library's process-wide LogglyConfig singleton, reloading
 * that singleton from the injected configuration at the start of every public logging method
 * before checking the level. Each entry combines a level tag, fixed machine and application
 * details built during that refresh, and the caller's data. Error overloads that take an exception
 * or a message build a data dictionary and hand it to the dictionary overload, which refreshes
 * again and does the actual send; Info and Debug send directly.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Loggly;
using Loggly.Config;

namespace AS.Core.Logging
{
    public class ValravikLogglyLogger : ILogger
    {
        private const string ApplicationNameKey = "Application";
        private const string MachineKey = "Machine";
        private const string OsVersionKey = "OSVersion";
        private const string NetVersionKey = "NetVersion";
        private const string EnvironmentKey = "Environment";
        private const string LevelKey = "Level";

        /// <summary>
        /// Rebuilt on each refresh and read by InternalLog; it stays null until the first refresh,
        /// so InternalLog must only run after RefreshConfiguration.
        /// </summary>
        private Dictionary<string, string> _fixedInfo;
        private readonly ILogglyConfiguration _logglyConfiguration;

        public ValravikLogglyLogger(ILogglyConfiguration logglyConfiguration)
        {
            _logglyConfiguration = logglyConfiguration;
        }

        /// <summary>
        /// This method should be called at the beginning of all public methods to reset the LogglyConfig.
        /// This workaround is needed for ReliableWebJobs and other Background Jobs to log on multiple tenants.
        /// Otherwise LogglyConfig.Instance will retain the config of the first tenant that hits it.
        /// </summary>
        private async Task RefreshConfiguration()
        {
            // The singleton is shared by the whole process, so values written here by another
            // instance remain until the next refresh overwrites them.
            var logConfig = LogglyConfig.Instance;

            logConfig.IsEnabled = _logglyConfiguration.IsEnabled();
            logConfig.ApplicationName = _logglyConfiguration.GetApplicationName();
            logConfig.CustomerToken = _logglyConfiguration.GetCustomerToken();

            logConfig.Transport.EndpointHostname = _logglyConfiguration.GetLoggingHostName();
            logConfig.Transport.EndpointPort = _logglyConfiguration.GetLoggingPort();
            logConfig.Transport.LogTransport = _logglyConfiguration.GetLoggingTransportProtocol();

            // Standard details sent with every entry; the application name is read back from the
            // config just set.
            var fixedInfo = new Dictionary<string, string>
                     {
                     { ApplicationNameKey, logConfig.ApplicationName },
                     { MachineKey, Environment.MachineName },
                     { OsVersionKey, Environment.OSVersion.VersionString },
                     { NetVersionKey, Environment.Version.ToString() },
                     { EnvironmentKey, _logglyConfiguration.GetEnvironment() }
                     };

            var loggingDetails = await _logglyConfiguration.GetFixedLoggingDetails();

            foreach (var logDetails in loggingDetails)
            {
                // Dictionary.Add throws if a tenant detail key repeats one already present, for
                // example another "Machine" entry; keys here are compared case-sensitively.
                fixedInfo.Add(logDetails.Key, logDetails.Value);
            }
            _fixedInfo = fixedInfo;
        }

        public async Task Error(IDictionary<string, object> data)
        {
            await RefreshConfiguration();
            if (!CanLog(LogLevel.Error))
            {
                return;
            }
            InternalLog("ERROR", data);
        }

        public async Task Error(Exception ex)
        {
            await RefreshConfiguration();
            if (!CanLog(LogLevel.Error))
            {
                return;
            }
            // The dictionary overload repeats the refresh and level check before sending.
            await Error(new Dictionary<string, object> { { "Message", ex.Message }, { "Exception", ex } });
        }

        public async Task Error(string message, object obj = null)
        {
            await RefreshConfiguration();
            if (!CanLog(LogLevel.Error))
            {
                return;
            }
            var data = new Dictionary<string, object> { { "Message", message } };
            if (obj != null)
            {
                AddObjectToDictionary(obj, data);
            }

            await Error(data);
        }
        public async Task Error(string message, Exception ex)
        {
            await RefreshConfiguration();
            if (!CanLog(LogLevel.Error))
            {
                return;
            }
            await Error(new Dictionary<string, object> { { "Message", message }, { "Exception", ex } });
        }

        public async Task Info(string info, object obj = null)
        {
            await RefreshConfiguration();
            if (!CanLog(LogLevel.Info))
            {
                return;
            }
            var data = new Dictionary<string, object> { { "Message", info } };
            if (obj != null)
            {
                AddObjectToDictionary(obj, data);
            }
            InternalLog("INFO", data);
        }
        /// <summary>
        /// Stores the object under its runtime type name, e.g. an Order instance under "Order"; if
        /// that key is already taken the object is dropped.
        /// </summary>
        private static void AddObjectToDictionary(object obj, Dictionary<string, object> data)
        {
            var name = obj.GetType().Name;
            if (!data.ContainsKey(name))
            {
                data.Add(name, obj);
            }
        }
        public async Task Debug(string info, object obj = null)
        {
            await RefreshConfiguration();
            if (!CanLog(LogLevel.Debug))
            {
                return;
            }
            var data = new Dictionary<string, object> { { "Message", info } };
            if (obj != null)
            {
                AddObjectToDictionary(obj, data);
            }
            InternalLog("DEBUG", data);
        }

        #region helpers

        /// <summary>
        /// Keys are added in priority order: Level, then the fixed details, then caller data, and
        /// AddIfAbsent skips keys already present, so callers cannot replace Level or the fixed
        /// details.
        /// </summary>
        private void InternalLog(string level, IDictionary<string, object> data)
        {
#pragma warning disable 612
            // A new client is created for each entry and relies on the LogglyConfig.Instance
            // values set by the latest refresh.
            ILogglyClient loggly = new LogglyClient();
#pragma warning restore 612

            var customData = new LogglyEvent();

            customData.Data.Add(LevelKey, level);

            foreach (var item in _fixedInfo)
            {
                customData.Data.AddIfAbsent(item.Key, item.Value);
            }

            foreach (var item in data)
            {
                customData.Data.AddIfAbsent(item.Key, item.Value);
            }

            loggly.Log(customData);
        }

        public bool CanLog(LogLevel requestLogLevel)
        {
            // Passes when the configured level is at or above the requested one in the LogLevel
            // enum's ordering and logging is enabled; it does not refresh, reading the injected
            // configuration directly.
            return _logglyConfiguration.GetLogLevel() >= requestLogLevel && _logglyConfiguration.IsEnabled();
        }

        #endregion helpers
    }
}
