using AS.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AS.Core.Logging
{
    /// <summary>
    /// Base class for logging providers.
    /// <see cref="ILogglyConfiguration"/>
    /// <see cref="LogglyBaseConfiguration"/>
    /// </summary>
    public abstract class LogglyBaseConfiguration : ILogglyConfiguration
    {
        /// <summary>
        /// Every value reported by this class is read live from here, so changes show up on the
        /// next call.
        /// </summary>
        protected readonly IEnvironmentVariables _environmentVariables;

        /// <summary>
        /// Each concrete configuration supplies its own application name.
        /// </summary>
        public abstract string GetApplicationName();

        protected LogglyBaseConfiguration(IEnvironmentVariables environmentVariables)
        {
            _environmentVariables = environmentVariables;
        }

        /// <summary>
        /// Overridable so a tenant can switch logging on or off independently of the environment
        /// setting.
        /// </summary>
        public virtual bool IsEnabled()
        {
            return _environmentVariables.EnableLog;
        }

        public virtual string GetCustomerToken()
        {
            return _environmentVariables.LogglyCustomerToken;
        }

        public string GetLoggingHostName()
        {
            return _environmentVariables.LogglyHostName;
        }

        public int GetLoggingPort()
        {
            return _environmentVariables.LogglyPort;
        }

        public LogTransportProtocol GetLoggingTransportProtocol()
        {
            return _environmentVariables.LogglyTransportProtocol;
        }

        /// <summary>
        /// Additional fixed details that are added to every log entry.
        /// This method has to be overridden if any of the tenants has to supply its own details.
        /// </summary>
        /// <returns></returns>
        public virtual async Task<Dictionary<string, string>> GetFixedLoggingDetails()
        {
            // Case-insensitive so overrides can look up keys regardless of casing; the base adds
            // no details.
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public string GetEnvironment()
        {
            return _environmentVariables.ServiceEnvironment.ToString();
        }


        /// <summary>
        /// Compared against the requested level in CanLog; a higher configured level lets more
        /// levels through.
        /// </summary>
        public virtual LogLevel GetLogLevel()
        {
            return _environmentVariables.LogglyLogLevel;
        }
    }
}
