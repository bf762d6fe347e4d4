/*
 * Defines async logging with four Error overloads (a data dictionary, a message with an optional
 * object, a message with an exception, or a bare exception) plus Info and Debug. LogLevel fixes
 * Error at 0, Info at 1 and Debug at 2, and LogTransportProtocol lists four transports.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AS.Core.Logging
{
    public interface ILogger
    {
        Task Error(IDictionary<string, object> data);
        Task Error(string message, object obj = null);

        Task Error(string message, Exception ex);

        Task Error(Exception ex);

        Task Info(string info, object obj = null);

        Task Debug(string info, object obj = null);
    }

    public enum LogLevel
    {
        Error = 0,

        Info = 1,

        Debug = 2,
    }

    public enum LogTransportProtocol
    {
        Https = 0,

        SyslogSecure = 1,

        SyslogUdp = 2,

        SyslogTcp = 3
    }
}
