/*
 * Returned by the exception handler: the generated error ID plus the data dictionary that was
 * logged.
 */
using System.Collections.Generic;

namespace AS.Core.Logging.Web
{
    public class LoggedError
    {
        public string ErrorId { get; set; }
        public Dictionary<string, object> LoggedException { get; set; }
    }
}
