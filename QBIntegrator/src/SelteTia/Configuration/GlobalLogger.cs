/*
 * Exposes the ValravikLoggly logger through IGlobalLogger, passing its ILogglyConfiguration
 * straight to the base constructor.
 */
using AS.Core.Interfaces;
using AS.Core.Loggers;

namespace SelteTia.Configuration
{
    public class GlobalLogger : ValravikLoggly, IGlobalLogger
    {
        public GlobalLogger(ILogglyConfiguration configuration) : base(configuration) // dependency resolution
        { }
    }
}
