/*
 * Sends log entries to Loggly through its client library, filtered by a level and an enabled flag
 * from an injected configuration. Each Error, Info and Debug call first copies the configuration's
 * current values into the shared LogglyConfig singleton and rebuilds the fixed fields, then checks
 * CanLog, then builds a message dictionary for InternalLog. InternalLog merges the level, the
 * fixed fields and the message data into one event. The exception and message Error overloads pass
 * their dictionary to the dictionary overload, so they refresh and check twice.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AS.Core.Logging;
using Loggly;
using Loggly.Config;

namespace Needles.Logging.Loggers
{
    /// <summary>
    /// Supplies the settings read on every log call, so changes take effect on the next entry;
    /// GetFixedLoggingDetails contributes extra fields attached to each event.
    /// </summary>
    public interface ILoggelyConfiguration
    {
        bool IsEnabled();
        string GetApplicationName();
        string GetCustomerToken();
        string GetLoggingHostName();
        int GetLoggingPort();
        LogTransportProtocol GetLoggingTransportProtocol();
        Task<Dictionary<string, string>> GetFixedLoggingDetails();
        string GetEnvironment();
        LogLevel GetLogLevel();
    }

    public class Loggely : ILogger
    {
        /// <summary>
        /// Null until the first refresh; replaced as a whole on each refresh and read by
        /// InternalLog.
        /// </summary>
        private Dictionary<string, string> _fixedInfo;
        private readonly ILoggelyConfiguration _loggingConfiguration;

        public Loggely(ILoggelyConfiguration loggingConfiguration)
        {
            _loggingConfiguration = loggingConfiguration;
        }

        /// <summary>
        /// Writes into the process-wide LogglyConfig.Instance, so other users of that singleton see
        /// these values too. Only differing values are assigned, and each getter is read again when
        /// it is.
        /// </summary>
        private async Task RefreshConfiguration()
        {
            var configuration = LogglyConfig.Instance;
            if (configuration.IsEnabled != _loggingConfiguration.IsEnabled())
            {
                configuration.IsEnabled = _loggingConfiguration.IsEnabled();
            }
            if (configuration.ApplicationName != _loggingConfiguration.GetApplicationName())
            {
                configuration.ApplicationName = _loggingConfiguration.GetApplicationName();
            }
            if (configuration.CustomerToken != _loggingConfiguration.GetCustomerToken())
            {
                configuration.CustomerToken = _loggingConfiguration.GetCustomerToken();
            }
            if (configuration.Transport.EndpointHostname != _loggingConfiguration.GetLoggingHostName())
            {
                configuration.Transport.EndpointHostname = _loggingConfiguration.GetLoggingHostName();
            }
            if (configuration.Transport.EndpointPort != _loggingConfiguration.GetLoggingPort())
            {
                configuration.Transport.EndpointPort = _loggingConfiguration.GetLoggingPort();
            }
            if (configuration.Transport.LogTransport != _loggingConfiguration.GetLoggingTransportProtocol())
            {
                configuration.Transport.LogTransport = _loggingConfiguration.GetLoggingTransportProtocol();
            }
            // Application is read back from the singleton after the update above, so it matches
            // GetApplicationName.
            var fixedInfo = new Dictionary<string, string>
            {
                {"Application" , configuration.ApplicationName},
                {"Machine" , Environment.MachineName},
                {"OSVersion" , Environment.OSVersion.VersionString},
                {"NetVersion" , Environment.Version.ToString()},
                {"Environment" , _loggingConfiguration.GetEnvironment()}
            };
            var fixedInformation = await _loggingConfiguration.GetFixedLoggingDetails();
            foreach (var fixedDetails in fixedInformation)
            {
                // Add throws if the supplied details repeat a built-in key such as "Machine". That
                // exception reaches the caller of the log method before anything is sent.
                fixedInfo.Add(fixedDetails.Key, fixedDetails.Value);
            }
            // Assigned only after the dictionary is fully built, so a failed refresh keeps the
            // previous fields.
            _fixedInfo = fixedInfo;
        }

        public async Task Error(IDictionary<string, object> data)
        {
            await RefreshConfiguration();
            if (!CanLog(LogLevel.Error)) return;
            InternalLog("ERROR", data);
        }

        public async Task Error(Exception ex)
        {
            await RefreshConfiguration();
            if (!CanLog(LogLevel.Error)) return;
            // Goes through the dictionary overload, which refreshes and checks CanLog again before
            // logging.
            await Error(new Dictionary<string, object>
            {
                {"Message", ex.Message},
                {"Exception", ex},
            });
        }

        public async Task Error(string message, object obj = null)
        {
            await RefreshConfiguration();
            if (!CanLog(LogLevel.Error)) return;
            var data = new Dictionary<string, object>
            {
                {"Message", message},
            };
            if (obj != null)
            {
                // The key is the runtime type name: passing a string gives the key "String". An
                // object whose type is named Message would collide with the existing key, and Add
                // would throw.
                data.Add(obj.GetType().Name, obj);
            }
            await Error(data);
        }

        public async Task Error(string message, Exception ex)
        {
            await RefreshConfiguration();
            if (!CanLog(LogLevel.Error)) return;
            await Error(new Dictionary<string, object>
            {
                {"Message", message},
                {"Exception", ex},
            });
        }

        public async Task Info(string info, object obj = null)
        {
            await RefreshConfiguration();
            if (!CanLog(LogLevel.Info)) return;

            var data = new Dictionary<string, object>
            {
                {"Message", info},
            };
            if (obj != null)
            {
                data.Add(obj.GetType().Name, obj);
            }
            InternalLog("INFO", data);
        }

        public async Task Debug(string info, object obj = null)
        {
            await RefreshConfiguration();
            if (!CanLog(LogLevel.Debug)) return;

            var data = new Dictionary<string, object>
            {
                {"Message", info},
            };
            if (obj != null)
            {
                data.Add(obj.GetType().Name, obj);
            }
            InternalLog("DEBUG", data);
        }

        /// <summary>
        /// Creates a new client for each entry. Level is added first, then the fixed fields, then
        /// the caller's data, all with AddIfAbsent, so earlier keys win. A caller key "Application"
        /// is dropped in favour of the fixed value.
        /// </summary>
        private void InternalLog(string level, IDictionary<string, object> data)
        {
            ILogglyClient client = new LogglyClient();
            var @event = new LogglyEvent();
            @event.Data.Add("Level", level);

            foreach (var info in _fixedInfo)
            {
                @event.Data.AddIfAbsent(info.Key, info.Value);
            }
            foreach (var info in data)
            {
                @event.Data.AddIfAbsent(info.Key, info.Value);
            }
            client.Log(@event);
        }

        /// <summary>
        /// Treats the configured level as a threshold. Debug passes only when the setting is Debug,
        /// and Info passes when it is Info or Debug. Error always passes, and any other level never
        /// does. For example, with the setting Info, a Debug request returns false.
        /// </summary>
        public bool CanLog(LogLevel requestLogLevel)
        {
            var canLog = false;
            var appSettingsLogLevel = _loggingConfiguration.GetLogLevel();

            switch (requestLogLevel)
            {
                case LogLevel.Debug:
                    if (appSettingsLogLevel == LogLevel.Debug)
                    {
                        canLog = true;
                    }
                    break;
                case LogLevel.Info:
                    if (appSettingsLogLevel == LogLevel.Info || appSettingsLogLevel == LogLevel.Debug)
                    {
                        canLog = true;
                    }
                    break;
                case LogLevel.Error:
                    canLog = true;
                    break;
                default:
                    break;
            }
            // The disabled flag overrides every level, including Error.
            if (!_loggingConfiguration.IsEnabled())
            {
                canLog = false;
            }
            return canLog;
        }
    }
}
