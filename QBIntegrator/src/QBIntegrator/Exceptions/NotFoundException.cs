/*
 * Plain exception whose only constructor passes its message to the base class.
 */
using System;

namespace QBIntegrator.Exceptions
{
    public class NotFoundException : Exception
    {
        public NotFoundException(string message) : base(message)
        {
        }
    }
}
