/*
 * Read-only settings for a log sink: whether it is enabled, the application name, customer token,
 * host, port, transport, environment and level, plus fixed detail pairs that are fetched
 * asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AS.Core.Logging
{
    public interface ILogglyConfiguration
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
}
