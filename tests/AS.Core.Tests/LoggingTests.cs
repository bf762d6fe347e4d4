/*
 * Runs ValravikLogglyLogger and Loggely against a TestServer, pointing both at it through one
 * mutable TestLogConfiguration. The delivery tests loop over both loggers: each logs, and the test
 * inspects the single JSON event the server received. The level test compares CanLog with the
 * configured level for every pair of levels.
 */
using System;
using System.Threading.Tasks;
using AS.Core.Logging;
using Needles.Logging.Loggers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AS.Core.Tests
{
    /// <summary>
    /// Both Loggly loggers delivering to a local HTTP server. They share one Loggly configuration,
    /// so these tests stay in one class and run one after another.
    /// </summary>
    public class LoggingTests : IDisposable
    {
        private readonly TestServer _server = new();
        private readonly TestLogConfiguration _configuration = new();

        public LoggingTests()
        {
            // Only the port varies; the customer token stays token-1, so events arrive at
            // /inputs/token-1.
            _configuration.Port = _server.Port;
        }

        public void Dispose() => _server.Dispose();

        /// <summary>
        /// Fresh instances on each call, both reading _configuration, so a setting changed in a
        /// loop pass applies to whichever logger runs next.
        /// </summary>
        private ILogger[] Loggers() => new ILogger[] { new ValravikLogglyLogger(_configuration), new Loggely(_configuration) };

        [Fact]
        public async Task LoggersDeliverEventsWithTheirFixedDetails()
        {
            foreach (var logger in Loggers())
            {
                // The object argument is serialised into the event, so Version's Minor shows up as
                // a nested field.
                await logger.Info("saved", new Version(1, 2));

                var request = Assert.Single(_server.Received(300));
                var data = JObject.Parse(request.Body);
                Assert.Equal("/inputs/token-1", request.PathAndQuery);
                // Tenant is not passed to the call; it comes from GetFixedLoggingDetails.
                Assert.Equal(("INFO", "saved", "TestApp", "Test", "t1"),
                    ((string)data["Level"], (string)data["Message"], (string)data["Application"], (string)data["Environment"], (string)data["Tenant"]));
                Assert.Equal(2, (int)data["Version"]["Minor"]);
            }
        }

        [Fact]
        public async Task LoggersSendNothingBelowTheirLevelOrWhenDisabled()
        {
            foreach (var logger in Loggers())
            {
                _configuration.Level = LogLevel.Error;
                // Re-enabled at the top of each pass because the previous pass ends with logging
                // turned off.
                _configuration.Enabled = true;
                await logger.Debug("hidden");
                await logger.Info("hidden");
                await logger.Error("shown", new InvalidOperationException("bad"));
                _configuration.Enabled = false;
                // Disabled logging must drop even an error.
                await logger.Error(new Exception("disabled"));

                // The longer quiet window gives any event sent by mistake time to arrive and break
                // Assert.Single.
                var request = Assert.Single(_server.Received(1000));
                var data = JObject.Parse(request.Body);
                Assert.Equal(("ERROR", "shown"), ((string)data["Level"], (string)data["Message"]));
                Assert.Equal("bad", (string)data["Exception"]["Message"]);
            }
        }

        [Fact]
        public void LevelsPassWhenTheConfiguredLevelIsAtLeastTheRequestedOne()
        {
            var logglyLogger = new ValravikLogglyLogger(_configuration);
            var loggely = new Loggely(_configuration);
            foreach (var configured in new[] { LogLevel.Error, LogLevel.Info, LogLevel.Debug })
            {
                foreach (var requested in new[] { LogLevel.Error, LogLevel.Info, LogLevel.Debug })
                {
                    _configuration.Level = configured;
                    // CanLog must follow the enum order, passing exactly when the configured level
                    // compares at least as high as the requested one.
                    Assert.Equal(configured >= requested, logglyLogger.CanLog(requested));
                    Assert.Equal(configured >= requested, loggely.CanLog(requested));
                }
            }
        }
    }
}
