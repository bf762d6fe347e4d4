/*
 * Logs an unhandled exception from a request context and returns an error ID with the logged data.
 * Authenticated requests go to a tenant logger resolved from the context; other requests and any
 * failure fall back to the global logger. Subclasses can suppress logging while still getting an
 * ID back.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AS.Core.Logging.Web
{
    public class SharedExceptionHandler<TGlobalLogger, TTenantLogger> : ISharedExceptionHandler
        where TGlobalLogger : class, ILogger
        where TTenantLogger : class, ILogger
    {
        private readonly TGlobalLogger _globalLogger;

        /// <summary>
        /// Override to skip logging for some exceptions; the error ID and data are still built and
        /// returned.
        /// </summary>
        protected virtual bool ShouldLogException(IExceptionContext context)
        {
            return true;
        }

        public SharedExceptionHandler(TGlobalLogger globalLogger)
        {
            _globalLogger = globalLogger;
        }

        public async Task<LoggedError> LogException(IExceptionContext context)
        {
            // 16 characters drawn from an alphabet without look-alikes such as 0/O and 1/I.
            var errorId = Helpers.StringGeneratorHelper.GenerateHumanReadableUniqueString(16);

            var loggedData = new Dictionary<string, object>
            {
                { "Message", context.Exception.Message },
                { "Exception", context.Exception },
                { "Request", new { context.RequestHeaders, context.RequestMethod, context.RequestUri, context.ContentHeaders, context.ActionArguments } },
                { "Controller", new { context.RouteTemplate, context.ControllerName, context.ActionName } },
                { "Source", context.Source },
                { "ErrorId", errorId }
            };
            // Computed before the try so the catch block uses the same decision.
            var shouldLog = ShouldLogException(context);

            try
            {
                var tenantLogger = context.ResolveDependency<TTenantLogger>();

                if (context.IsAuthenticated && tenantLogger != null)
                {
                    if (shouldLog)
                    {
                        await tenantLogger.Error(loggedData);
                    }
                }
                else
                {
                    // Added before logging, so the tag also appears in the returned LoggedError.
                    loggedData.Add("Tenant", "Unauthenticated");
                    if (shouldLog)
                    {
                        await _globalLogger.Error(loggedData);
                    }
                }
            }
            catch (Exception)
            {
                // If resolving or using the tenant logger throws, the entry goes to the global
                // logger instead and the exception is not rethrown.
                if (shouldLog)
                {
                    await _globalLogger.Error(loggedData);
                }
            }
            return new LoggedError { LoggedException = loggedData, ErrorId = errorId };
        }
    }
}
