/*
 * Extends ILogger with debug, info and error overloads. An error can be logged as a message with
 * an optional object, a message with an exception, an exception alone, or a dictionary of data.
 */
using AS.Core.Logging;
using System;
using System.Collections.Generic;

namespace SelteTia.Logging
{
    public interface IGlobalLogger : ILogger
    {
        void Debug(String info, Object obj = null);

        void Error(IDictionary<String, Object> data);

        void Error(String message, Object obj = null);

        void Error(String message, Exception ex);

        void Error(Exception ex);

        void Info(String info, Object obj = null);
    }
}
