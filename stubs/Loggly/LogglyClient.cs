// Stand-in for the Loggly client: sends each event as JSON to the configured endpoint.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Loggly.Config;
using Newtonsoft.Json;

namespace Loggly
{
    public interface ILogglyClient
    {
        Task Log(LogglyEvent logglyEvent);
    }

    /// <summary>
    /// One log entry; its data is sent as a JSON object.
    /// </summary>
    public class LogglyEvent
    {
        public EventData Data { get; } = new EventData();
    }

    public class EventData : Dictionary<string, object>
    {
        /// <summary>
        /// Keeps the first value given for a key.
        /// </summary>
        public void AddIfAbsent(string key, object value)
        {
            if (!ContainsKey(key))
            {
                Add(key, value);
            }
        }
    }

    /// <summary>
    /// Reads the shared configuration when Log is called; nothing is sent while it is disabled.
    /// Https posts over HTTP (HTTPS on port 443); the syslog transports send one JSON line.
    /// </summary>
    public class LogglyClient : ILogglyClient
    {
        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
            { ReferenceLoopHandling = ReferenceLoopHandling.Ignore };

        public Task Log(LogglyEvent logglyEvent)
        {
            var config = LogglyConfig.Instance;
            if (!config.IsEnabled)
            {
                return Task.CompletedTask;
            }

            var host = config.Transport.EndpointHostname;
            var port = config.Transport.EndpointPort;
            var transport = config.Transport.LogTransport.Name;
            var token = config.CustomerToken;
            return Task.Run(() => Send(JsonConvert.SerializeObject(logglyEvent.Data, SerializerSettings), host, port, transport, token));
        }

        private static async Task Send(string json, string host, int port, string transport, string token)
        {
            var line = Encoding.UTF8.GetBytes(json + "\n");
            switch (transport)
            {
                case "SyslogUdp":
                    using (var udp = new UdpClient())
                    {
                        await udp.SendAsync(line, line.Length, host, port);
                    }
                    break;
                case "SyslogTcp":
                case "SyslogSecure":
                    using (var tcp = new TcpClient())
                    {
                        await tcp.ConnectAsync(host, port);
                        Stream stream = tcp.GetStream();
                        if (transport == "SyslogSecure")
                        {
                            var ssl = new SslStream(stream);
                            await ssl.AuthenticateAsClientAsync(host);
                            stream = ssl;
                        }
                        await stream.WriteAsync(line, 0, line.Length);
                        await stream.FlushAsync();
                    }
                    break;
                default:
                    using (var http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
                    {
                        var scheme = port == 443 ? "https" : "http";
                        var response = await http.PostAsync($"{scheme}://{host}:{port}/inputs/{token}",
                            new StringContent(json, Encoding.UTF8, "application/json"));
                        response.EnsureSuccessStatusCode();
                    }
                    break;
            }
        }
    }
}
