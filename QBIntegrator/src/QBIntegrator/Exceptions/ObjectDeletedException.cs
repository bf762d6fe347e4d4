/*
 * Exception that carries settable Identifier and Type strings and has no custom constructor.
 */
using System;

namespace QBIntegrator.Exceptions
{
    public class ObjectDeletedException : Exception
    {
        public string Identifier { get; set; }
        public string Type { get; set; }
    }
}
