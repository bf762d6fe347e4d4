/*
 * Supplies test implementations of the core library's interfaces: a shared Redis connection, queue
 * naming and settings, a local HTTP server that records requests, and an HttpClient helper. It
 * also provides a proxy and token reader with fixed answers, a Loggly configuration, recording
 * loggers, an exception context and a cache configuration. TestServer is the hub: TestProxyHelper
 * and TestLogConfiguration point the code under test at it, and TestHttpClientHelper carries the
 * requests. Tests then read what arrived through Received. Public mutable fields let a test change
 * behaviour between calls or count calls afterwards.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AS.Core.Caching.Interfaces;
using AS.Core.Interfaces;
using AS.Core.Logging;
using AS.Core.Logging.Web;
using AS.Core.Models;
using AS.Core.Queueing;
using AS.Core.Queueing.Interfaces;
using AS.Core.Redis;
using AS.Core.Tokens;
using Needles.Logging.Loggers;
using Newtonsoft.Json;
using StackExchange.Redis;

namespace AS.Core.Tests
{
    /// <summary>
    /// One connection to the local Redis for all tests; its address comes from REDIS_CONNECTION.
    /// </summary>
    public sealed class TestRedis : IRedisConnectionFactory
    {
        private static readonly Lazy<ConnectionMultiplexer> Shared = new(() => ConnectionMultiplexer.Connect(
            (Environment.GetEnvironmentVariable("REDIS_CONNECTION") ?? "127.0.0.1:6379") + ",connectTimeout=3000,syncTimeout=3000,asyncTimeout=3000"));

        public static ConnectionMultiplexer Connection => Shared.Value;

        public ConnectionMultiplexer GetConnection() => Connection;

        /// <summary>
        /// Left empty so that disposing one factory never closes the connection the other tests
        /// share.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Keeps each test's queues apart and counts how often a queue name is asked for.
    /// </summary>
    public class TestQueueNaming : IQueueNamingHelper
    {
        /// <summary>
        /// Each instance gets its own 32-hex-digit prefix, so keys from different tests on the same
        /// Redis never collide.
        /// </summary>
        public readonly string Prefix = "test:" + Guid.NewGuid().ToString("N") + ":";
        public int NameRequests;

        public string GetRedisQueueName(string queueName)
        {
            // Interlocked keeps the count exact if names are requested from several threads at
            // once; GetSubscriberChannel is not counted.
            Interlocked.Increment(ref NameRequests);
            return Prefix + queueName;
        }

        public string GetSubscriberChannel(string queueName) => Prefix + "channel:" + queueName;
    }

    public class TestQueueConfiguration : IRedisQueueConfiguration
    {
        public string RedisConnectionString => null;
        public short RedisDBNumber => 0;
        public short RetryCount { get; set; } = 1;
        public short RetryPause => 10;
        public string ChannelPrefix => null;
    }

    /// <summary>
    /// An HTTP server on a free local port that records each request and answers with Reply.
    /// </summary>
    public sealed class TestServer : IDisposable
    {
        private readonly HttpListener _listener = new();

        public TestServer()
        {
            // Binding to port 0 lets the operating system choose a free port. The probe is then
            // stopped so HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = $"http://127.0.0.1:{Port}/";
            // HttpListener prefixes must end with '/', which BaseUrl does.
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            // The accept loop runs in the background for the server's whole lifetime.
            Task.Run(Serve);
        }

        public int Port { get; }

        public string BaseUrl { get; }

        public BlockingCollection<(string PathAndQuery, string Body)> Requests { get; } = new();

        public Func<string, string> Reply { get; set; } = _ => "{}";

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // After Dispose closes the listener, GetContextAsync throws, and the loop ends
                    // quietly.
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                // Reply is given the path and query, so a test can answer by route; the default
                // "{}" serves any route.
                var reply = Encoding.UTF8.GetBytes(Reply(context.Request.Url.PathAndQuery));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
                // The request is recorded only after the response is closed. The client may
                // therefore see its answer before Requests holds the request, which the timed wait
                // in Received allows for.
                Requests.Add((context.Request.Url.PathAndQuery, body));
            }
        }

        /// <summary>
        /// Waits up to five seconds for a first request, then collects more while each comes within
        /// the given quiet time.
        /// </summary>
        public List<(string PathAndQuery, string Body)> Received(int quietMilliseconds)
        {
            var list = new List<(string, string)>();
            var wait = 5000;
            while (Requests.TryTake(out var request, wait))
            {
                list.Add(request);
                // After the first request, only the quiet window is allowed: with Received(300)
                // and requests at 100 ms and 250 ms, both are returned, at about 550 ms.
                wait = quietMilliseconds;
            }
            return list;
        }

        public void Dispose() => _listener.Close();
    }

    /// <summary>
    /// Posts JSON with HttpClient, as a caller of the library would hand in.
    /// </summary>
    public class TestHttpClientHelper : IHttpClientHelper, IHttpClientHelperFactory
    {
        /// <summary>
        /// One static client with a ten-second timeout serves all tests.
        /// </summary>
        private static readonly HttpClient Client = new() { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>
        /// Ignores the token and returns itself, so no authorization header is ever sent.
        /// </summary>
        public Task<IHttpClientHelper> GetHelper(string accessToken, string tokenType = null) => Task.FromResult<IHttpClientHelper>(this);

        /// <summary>
        /// Sends the content as UTF-8 JSON and ignores additionalHeaders.
        /// </summary>
        public Task<HttpResponseMessage> PostDataAsync<T>(string url, T content, Dictionary<string, string> additionalHeaders = null)
            => Client.PostAsync(url, new StringContent(JsonConvert.SerializeObject(content), Encoding.UTF8, "application/json"));

        public async Task<T> ProcessResponse<T>(HttpResponseMessage response)
        {
            // A non-success status throws HttpRequestException before any deserialising.
            response.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// The calls the tests never need throw NotSupportedException, so an unexpected use fails
        /// loudly.
        /// </summary>
        public Task<HttpResponseMessage> GetDataAsync(string url, Dictionary<string, string> additionalHeaders = null) => throw new NotSupportedException();
        public Task<HttpResponseMessage> PutDataAsync<T>(string url, T content, Dictionary<string, string> additionalHeaders = null) => throw new NotSupportedException();
        public Task<HttpResponseMessage> DeleteDataAsync(string url, Dictionary<string, string> additionalHeaders = null) => throw new NotSupportedException();
        public Task<HttpResponseMessage> DeleteDataAsync<T>(string url, T content, Dictionary<string, string> additionalHeaders = null) => throw new NotSupportedException();
        public Task<HttpResponseMessage> PatchDataAsync<T>(string url, T content, Dictionary<string, string> additionalHeaders = null) => throw new NotSupportedException();
        public Task<byte[]> GetByteArrayAsync(string downloadUrl) => throw new NotSupportedException();
    }

    /// <summary>
    /// Gives one API address for every tenant and counts the look-ups.
    /// </summary>
    public class TestProxyHelper : IProxyHelper
    {
        public string ApiUrl;
        public int Lookups;

        public Task<string> GetValravikApiUrl(string tenantId)
        {
            // AccessTests reads this count to prove that URLs are cached.
            Lookups++;
            return Task.FromResult(ApiUrl);
        }

        /// <summary>
        /// Always null, whatever the tenant.
        /// </summary>
        public Task<string> GetReportsApiUrl(string tenantId) => Task.FromResult<string>(null);
        public Task<List<Integration>> GetIntegrations() => throw new NotSupportedException();
        public Task<List<string>> GetAllTenantIds() => throw new NotSupportedException();
    }

    /// <summary>
    /// Tokens starting with "expired" have expired; all others last an hour.
    /// </summary>
    public class TestTokenReader : ITokenReader, ITokenReaderFactory
    {
        private readonly string _token;

        public TestTokenReader(string token = null)
        {
            _token = token;
        }

        /// <summary>
        /// The factory instance holds no token; each reader it creates is bound to one access
        /// token.
        /// </summary>
        public ITokenReader GetTokenReader(string accessToken) => new TestTokenReader(accessToken);
        /// <summary>
        /// A token starting with "expired" reports an expiry one minute in the past; any other
        /// reports one hour ahead, measured from the moment of the call.
        /// </summary>
        public DateTime GetExpiration() => _token.StartsWith("expired") ? DateTime.UtcNow.AddMinutes(-1) : DateTime.UtcNow.AddHours(1);
        public Guid GetFirmId() => Guid.Parse("11111111-1111-1111-1111-111111111111");
        public Guid GetStaffId() => Guid.Parse("22222222-2222-2222-2222-222222222222");
        /// <summary>
        /// The firm GUID in lowercase "D" form, which matches the tenant string AccessTests uses.
        /// </summary>
        public string GetTenantId() => GetFirmId().ToString();
        public bool HasModuleFlag(string moduleName) => false;
        public string GetStaffTimeZone() => null;
    }

    /// <summary>
    /// Settings for both Loggly loggers.
    /// </summary>
    public class TestLogConfiguration : ILogglyConfiguration, ILoggelyConfiguration
    {
        /// <summary>
        /// Public fields so tests can turn logging off or raise the level between log calls.
        /// </summary>
        public bool Enabled = true;
        public LogLevel Level = LogLevel.Debug;
        public int Port;

        public bool IsEnabled() => Enabled;
        public string GetApplicationName() => "TestApp";
        public string GetCustomerToken() => "token-1";
        public string GetLoggingHostName() => "127.0.0.1";
        public int GetLoggingPort() => Port;
        public LogTransportProtocol GetLoggingTransportProtocol() => LogTransportProtocol.Https;
        /// <summary>
        /// Every event gets Tenant = t1 from here.
        /// </summary>
        public Task<Dictionary<string, string>> GetFixedLoggingDetails() => Task.FromResult(new Dictionary<string, string> { { "Tenant", "t1" } });
        public string GetEnvironment() => "Test";
        public LogLevel GetLogLevel() => Level;
    }

    public class RecordingLogger : ILogger
    {
        /// <summary>
        /// Only the dictionary overload records; the handler tests find their entries here, and
        /// every other overload throws.
        /// </summary>
        public readonly List<IDictionary<string, object>> Errors = new();

        public Task Error(IDictionary<string, object> data)
        {
            Errors.Add(data);
            return Task.CompletedTask;
        }

        public Task Error(string message, object obj = null) => throw new NotSupportedException();
        public Task Error(string message, Exception ex) => throw new NotSupportedException();
        public Task Error(Exception ex) => throw new NotSupportedException();
        public Task Info(string info, object obj = null) => throw new NotSupportedException();
        public Task Debug(string info, object obj = null) => throw new NotSupportedException();
    }

    /// <summary>
    /// Two separate subclasses give SharedExceptionHandler distinct global and tenant logger types,
    /// so a test can see which one received an entry.
    /// </summary>
    public class GlobalLog : RecordingLogger
    {
    }

    public class TenantLog : RecordingLogger
    {
    }

    public class TestExceptionContext : IExceptionContext
    {
        /// <summary>
        /// ResolveDependency casts whatever this returns to the requested type. A delegate that
        /// throws makes resolution fail, and a wrong type gives InvalidCastException.
        /// </summary>
        public Func<object> Resolve;

        public Exception Exception { get; set; }
        public bool IsAuthenticated { get; set; }
        /// <summary>
        /// Fixed request details; the headers and action arguments are null.
        /// </summary>
        public IEnumerable<KeyValuePair<string, IEnumerable<string>>> RequestHeaders => null;
        public string RequestMethod => "GET";
        public string RouteTemplate => "api/items/{id}";
        public string ControllerName => "Items";
        public string ActionName => "Get";
        public IDictionary<string, object> ActionArguments => null;
        public string RequestUri => "http://localhost/api/items/1";
        public IEnumerable<KeyValuePair<string, IEnumerable<string>>> ContentHeaders => null;
        public string Source => "Tests";
        public T ResolveDependency<T>() where T : class => (T)Resolve();
    }

    public class TestMemoryConfig : IInMemoryCachingConfigResolver, IAppInsightsLogger
    {
        /// <summary>
        /// Settable, so a test can change the cache capacity; the other settings are fixed.
        /// </summary>
        public long CacheMaximumUnits { get; set; } = 100;
        public int CacheExpirationScanFrequencyMinutes => 1;
        public int CacheTTLMinutes => 5;
        public long CacheUnitWeight => 1;
        /// <summary>
        /// A BlockingCollection, so a test can wait with a timeout for events logged from other
        /// threads.
        /// </summary>
        public readonly BlockingCollection<string> Events = new();

        public void LogEvent(string message) => Events.Add(message);
    }
}
