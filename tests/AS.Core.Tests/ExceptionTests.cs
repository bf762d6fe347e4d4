/*
 * Checks how publishable errors turn into HttpResponseMessages and how SharedExceptionHandler
 * routes a logged exception. The first two tests build errors from GenericError, GenericException
 * and UnauthorizedError and read the JSON back through Body. The last two drive the handler with a
 * TestExceptionContext whose Resolve delegate supplies, or fails to supply, the tenant logger.
 * They then inspect what GlobalLog and TenantLog recorded.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using AS.Core.Exceptions;
using AS.Core.Logging.Web;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AS.Core.Tests
{
    /// <summary>
    /// Publishable exceptions turned into HTTP error bodies, and the shared web exception handler.
    /// </summary>
    public class ExceptionTests
    {
        /// <summary>
        /// Blocks on Result to read the whole content and parse it as a JSON object; content that
        /// is not a JSON object throws.
        /// </summary>
        private static JObject Body(System.Net.Http.HttpResponseMessage response)
            => JObject.Parse(response.Content.ReadAsStringAsync().Result);

        [Fact]
        public void PublishedExceptionsBecomeErrorResponses()
        {
            var responses = new System.Collections.Generic.List<System.Net.Http.HttpResponseMessage>();
            // Each exception is really thrown so that the catch filter runs; one not implementing
            // IPublishableException<IError> would escape the catch and fail the test.
            foreach (var thrown in new Exception[]
                     {
                         GenericError.FromMessage("Bad input").ToException(),
                         PublishableException<UnauthorizedError, UnauthorizedException>.FromError(new UnauthorizedError())
                     })
            {
                try
                {
                    throw thrown;
                }
                catch (Exception ex) when (ex is IPublishableException<IError> publishable)
                {
                    responses.Add(publishable.ToError().AsHttpResponse());
                }
            }

            Assert.Equal(HttpStatusCode.InternalServerError, responses[0].StatusCode);
            Assert.Equal("Bad input", (string)Body(responses[0])["DisplayMessage"]);
            // ErrorId must have the shape of Guid.ToString("N"): 32 lowercase hex digits.
            Assert.Matches("^[0-9a-f]{32}$", (string)Body(responses[0])["ErrorId"]);
            Assert.Equal(HttpStatusCode.Unauthorized, responses[1].StatusCode);
            // The unauthorized error must give status 401 and a fixed display message.
            Assert.Equal("Unauthorized", (string)Body(responses[1])["DisplayMessage"]);
            Assert.Equal("application/json", responses[1].Content.Headers.ContentType.MediaType);
        }

        [Fact]
        public void ErrorsComeFromTheExceptionOrTheGivenValues()
        {
            Assert.Equal("boom", new GenericException("boom").ToError().DisplayMessage);
            // A given error id is kept as is, while passing null makes the error generate one.
            Assert.Equal("given-id", GenericError.FromMessage("m", new Exception(), "given-id").ErrorId);
            Assert.NotNull(GenericError.FromMessage("m", new Exception(), null).ErrorId);
            // UnauthorizedError.FromMessage discards its message in favour of the fixed text.
            Assert.Equal("Unauthorized", UnauthorizedError.FromMessage("ignored").DisplayMessage);

            // This overload takes an explicit status and extra data, and the extra data must
            // appear in the body under LoggedException.
            var response = GenericError.FromMessage("m").AsHttpResponse(HttpStatusCode.BadRequest,
                new System.Collections.Generic.Dictionary<string, object> { { "Source", "test" } });
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Equal("test", (string)Body(response)["LoggedException"]["Source"]);
        }

        [Fact]
        public async Task HandlerLogsToTheTenantWithAReadableErrorId()
        {
            var global = new GlobalLog();
            var tenant = new TenantLog();
            // Only the global logger is passed in; the tenant logger must come through the
            // context's ResolveDependency, which calls Resolve.
            var handler = new SharedExceptionHandler<GlobalLog, TenantLog>(global);

            var logged = await handler.LogException(new TestExceptionContext
                { Exception = new InvalidOperationException("failed"), IsAuthenticated = true, Resolve = () => tenant });

            // A 16-character id built from capital letters and digits, without I, L, O, 0 or 1.
            Assert.Matches("^[ABCDEFGHJKMNPQRSTUVWXYZ23456789]{16}$", logged.ErrorId);
            // Assert.Same demands the very dictionary handed to the tenant logger, which must also
            // carry the message and the same ErrorId.
            Assert.Same(logged.LoggedException, Assert.Single(tenant.Errors));
            Assert.Equal("failed", logged.LoggedException["Message"]);
            Assert.Equal(logged.ErrorId, logged.LoggedException["ErrorId"]);
            Assert.Empty(global.Errors);
        }

        [Fact]
        public async Task HandlerFallsBackToTheGlobalLogger()
        {
            var global = new GlobalLog();
            var handler = new SharedExceptionHandler<GlobalLog, TenantLog>(global);

            // When unauthenticated, the global logger is used and the entry is tagged Tenant =
            // Unauthenticated, even though Resolve would succeed.
            await handler.LogException(new TestExceptionContext
                { Exception = new Exception("anonymous"), IsAuthenticated = false, Resolve = () => new TenantLog() });
            // When authenticated but Resolve throws, the handler must absorb that failure and log
            // globally, with no Tenant key.
            await handler.LogException(new TestExceptionContext
                { Exception = new Exception("unresolved"), IsAuthenticated = true, Resolve = () => throw new InvalidOperationException() });

            Assert.Equal(2, global.Errors.Count);
            Assert.Equal("Unauthenticated", global.Errors[0]["Tenant"]);
            Assert.Equal("unresolved", global.Errors[1]["Message"]);
            Assert.False(global.Errors[1].ContainsKey("Tenant"));
        }
    }
}
