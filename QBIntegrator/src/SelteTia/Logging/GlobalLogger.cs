/*
 * Sends each entry to the inherited remote logger first and waits for it to finish, then writes a
 * matching line to a local log4net logger. In Debug and Error, a remote failure goes straight to
 * the caller before the local line is written. Info alone absorbs one known failure, a
 * duplicate-key error, and logs locally instead.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AS.Core.Logging;

namespace SelteTia.Logging
{
    public class GlobalLogger : ValravikLogglyLogger, IGlobalLogger, ILogger
    {
        public GlobalLogger(ILogglyConfiguration configuration) : base(configuration)
        {
        }

        public void Debug(string info, object obj)
        {
            // Task.Run runs the awaited base call on the thread pool, away from the caller's
            // synchronization context, and GetResult blocks, then rethrows the first exception
            // unwrapped.
            Task.Run(async () => await base.Debug(info, obj)).GetAwaiter().GetResult();

            GetLocalLoger().Debug($"{info} : {obj}");
        }

        public void Error(IDictionary<string, object> data)
        {
            Task.Run(async () => await base.Error(data)).GetAwaiter().GetResult();

            GetLocalLoger().Error(data.ToString());
        }

        public void Error(string message, object obj)
        {
            Task.Run(async () => await base.Error(message, obj)).GetAwaiter().GetResult();

            GetLocalLoger().Error($"{message} : {obj}");
        }

        public void Error(string message, Exception ex)
        {
            Task.Run(async () => await base.Error(message, ex)).GetAwaiter().GetResult();
            // Only the exception message is written locally, without its stack trace or inner
            // exceptions.
            GetLocalLoger().Error($"{message} : {ex.Message}");
        }

        public void Error(Exception ex)
        {
            Task.Run(async () => await base.Error(ex)).GetAwaiter().GetResult();

            GetLocalLoger().Error(ex.Message);
        }

        public void Info(string info, object obj)
        {
            try
            {
                // GetResult unwraps the exception, so a duplicate-key ArgumentException reaches
                // the first filter directly, and the second filter catches any exception carrying
                // it inside; any other failure propagates.
                Task.Run(async () => await base.Info(info, obj)).GetAwaiter().GetResult();
            }
            catch (ArgumentException ex) when (ex.Message.Contains("An item with the same key has already been added"))
            {
                // Skip remote logging when duplicate key issue occurs, but still log locally
                GetLocalLoger().Warn("Skipping remote logging due to duplicate key issue. Message: " + info);
                if (obj != null)
                {
                    GetLocalLoger().Info($"{info} : {obj}");
                }
                else
                {
                    GetLocalLoger().Info(info);
                }
                return;
            }
            catch (Exception ex) when (ex.InnerException?.Message?.Contains("An item with the same key has already been added") == true)
            {
                // Skip remote logging when duplicate key issue occurs in inner exception, but still log locally
                GetLocalLoger().Warn("Skipping remote logging due to duplicate key issue (nested). Message: " + info);
                if (obj != null)
                {
                    GetLocalLoger().Info($"{info} : {obj}");
                }
                else
                {
                    GetLocalLoger().Info(info);
                }
                return;
            }

            // With a null obj only the text is logged, so no trailing separator appears.
            if (obj != null)
                GetLocalLoger().Info($"{info} : {obj}");
            else
                GetLocalLoger().Info(info);
        }

        /// <summary>
        /// Each call looks up the log4net logger named after GlobalLogger, the type that declares
        /// this method.
        /// </summary>
        static log4net.ILog GetLocalLoger() => log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
