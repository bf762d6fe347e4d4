/*
 * Plain exception that only forwards a message to the base Exception.
 */
using System;

namespace QBIntegrator.Exceptions
{
    public class QBGeneralErrorException : Exception
    {
        public QBGeneralErrorException(string message) : base(message)
        {
        }
    }
}
