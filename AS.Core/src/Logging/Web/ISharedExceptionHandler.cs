/*
 * Logs the exception described by an IExceptionContext asynchronously and returns the resulting
 * LoggedError.
 */
using System.Threading.Tasks;

namespace AS.Core.Logging.Web
{
    public interface ISharedExceptionHandler
    {
        Task<LoggedError> LogException(IExceptionContext context);
    }
}
