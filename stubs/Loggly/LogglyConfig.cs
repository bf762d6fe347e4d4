// Stand-in for the Loggly client: the process-wide settings the loggers write before each call.
using System;

namespace Loggly.Config
{
    /// <summary>
    /// One shared configuration; every client reads it when it sends.
    /// </summary>
    public class LogglyConfig
    {
        public static LogglyConfig Instance { get; } = new LogglyConfig();

        public bool IsEnabled { get; set; }

        public string ApplicationName { get; set; }

        public string CustomerToken { get; set; }

        public TransportConfiguration Transport { get; } = new TransportConfiguration();
    }

    /// <summary>
    /// Where and how events are sent.
    /// </summary>
    public class TransportConfiguration
    {
        public string EndpointHostname { get; set; }

        public int EndpointPort { get; set; }

        public TransportProtocol LogTransport { get; set; }
    }

    /// <summary>
    /// A transport named after a member of any enum (Https, SyslogSecure, SyslogUdp, SyslogTcp), so
    /// a caller's own enum converts to it.
    /// </summary>
    public readonly struct TransportProtocol
    {
        public string Name { get; }

        private TransportProtocol(string name)
        {
            Name = name;
        }

        public static implicit operator TransportProtocol(Enum value) => new TransportProtocol(value?.ToString());

        public static bool operator ==(TransportProtocol left, TransportProtocol right) => left.Name == right.Name;

        public static bool operator !=(TransportProtocol left, TransportProtocol right) => left.Name != right.Name;

        public override bool Equals(object obj) => obj is TransportProtocol other && other.Name == Name;

        public override int GetHashCode() => Name?.GetHashCode() ?? 0;
    }
}
