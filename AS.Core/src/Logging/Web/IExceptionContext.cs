/*
 * Carries a failed web request's details for logging: the exception, the request method, URI and
 * headers, the content headers, the route template, controller and action names, the action
 * arguments, whether the caller was authenticated, and a source string. ResolveDependency looks up
 * a service by type and accepts class types only.
 */
using System;
using System.Collections.Generic;

namespace AS.Core.Logging.Web
{
    public interface IExceptionContext
    {
        Exception Exception { get; }
        IEnumerable<KeyValuePair<string, IEnumerable<string>>> RequestHeaders { get; }
        string RequestMethod { get; }
        string RouteTemplate { get; }
        string ControllerName { get; }
        string ActionName { get; }
        IDictionary<string, object> ActionArguments { get; }
        bool IsAuthenticated { get; }
        string RequestUri { get; }
        IEnumerable<KeyValuePair<string, IEnumerable<string>>> ContentHeaders { get; }
        string Source { get; }
        T ResolveDependency<T>() where T : class;
    }
}
