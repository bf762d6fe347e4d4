/*
 * Logger for tests that discards every call: the public void methods have empty bodies, and the
 * ILogger members return an already completed task, so plain and awaited logging calls both finish
 * at once with no output.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AS.Core.Logging;
using SelteTia.Logging;

namespace QBIntegrator.Tests.QuickBooks
{
    /// <summary>
    /// Test-only logger that drops every entry.
    /// </summary>
    public class TestLogger : IGlobalLogger
    {
        public void Debug(string info, object obj = null) { }
        public void Error(IDictionary<string, object> data) { }
        public void Error(string message, object obj = null) { }
        public void Error(string message, Exception ex) { }
        public void Error(Exception ex) { }
        public void Info(string info, object obj = null) { }

        /// <summary>
        /// These are implemented explicitly because ILogger's members return Task, so only callers
        /// that use the ILogger type reach them.
        /// </summary>
        Task ILogger.Error(IDictionary<string, object> data) => Task.CompletedTask;
        Task ILogger.Error(string message, object obj) => Task.CompletedTask;
        Task ILogger.Error(string message, Exception ex) => Task.CompletedTask;
        Task ILogger.Error(Exception ex) => Task.CompletedTask;
        Task ILogger.Info(string info, object obj) => Task.CompletedTask;
        Task ILogger.Debug(string info, object obj) => Task.CompletedTask;
    }
}
