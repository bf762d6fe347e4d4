using System;

namespace QBIntegrator.Exceptions
{
    /// <summary>
    /// Exception class return when an exception occurs while attempting
    /// to interact with the Quickbooks.
    /// </summary>
    class QBCriticalException : Exception
    {
        /// <summary>
        /// Carries only the message; no inner exception is kept.
        /// </summary>
        public QBCriticalException(string message) : base(message) { }
    }
}
